// Stand-in for the Android ad bridge. There is no ad network: an interstitial "shows" at once,
// running the before-show action, printing a line, then the after-show action (the ad closed).
using System;

public class AdapterListener
{
    public Action beforeShowAd;
    public Action afterShowAd;
    public Action rewardComplete;
    public Action rewardDismissed;

    public AdapterListener setBeforeShowAd(Action action)
    {
        beforeShowAd = action;
        return this;
    }

    public AdapterListener setAfterShowAd(Action action)
    {
        afterShowAd = action;
        return this;
    }

    public AdapterListener setRewardComplete(Action action)
    {
        rewardComplete = action;
        return this;
    }

    public AdapterListener setewardDismissed(Action action)
    {
        rewardDismissed = action;
        return this;
    }
}

public class AndroidAdapter
{
    public static AndroidAdapter instance = new AndroidAdapter();

    public virtual void showInterstitial(AdapterListener listener)
    {
        listener.beforeShowAd();
        Console.WriteLine("[ad] interstitial shown");
        listener.afterShowAd();
    }

    public virtual void jumpLeisureSubject()
    {
        Console.WriteLine("[ad] more-games page asked for");
    }
}
