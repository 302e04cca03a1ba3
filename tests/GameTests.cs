/*
 * Plays the game's scenes through Host's text commands and checks the objects, PlayerPrefs and ad
 * calls that follow. Each test writes the PlayerPrefs file, then Relaunch clears the static flags
 * that outlive Engine.Reset and puts a fresh AdProbe in place of the ad bridge before launching.
 * Tests run one at a time because they share the engine's static state and one prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Records the screen while an interstitial shows, then closes it as the ad stand-in does.
class AdProbe : AndroidAdapter
{
    /// <summary>
    /// shown counts interstitials; lockedAfter counts the buttons left non-interactable just after
    /// the ad closes.
    /// </summary>
    public int shown, moreGames, lockedAfter;
    public float timeScale;
    public bool muted, buttonsEnabled;

    /// <summary>
    /// The snapshots sit between the two listener calls, so they see the screen as it is while the
    /// ad is up.
    /// </summary>
    public override void showInterstitial(AdapterListener listener)
    {
        shown++;
        listener.beforeShowAd();
        timeScale = Time.timeScale;
        // True when every AudioSource is muted, and also when there are none.
        muted = Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().All(a => a.mute);
        buttonsEnabled = Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Any(b => b.enabled);
        listener.afterShowAd();
        lockedAfter = Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Count(b => !b.interactable);
    }

    public override void jumpLeisureSubject()
    {
        moreGames++;
    }
}

// One test for each thing the game does, then the rules they rest on, through the start's scenes.
public class GameTests
{
    AdProbe ad;

    // A first launch with these PlayerPrefs lines.
    void Launch(int scene, string prefs = "")
    {
        File.WriteAllText(PlayerPrefs.path, prefs);
        Relaunch(scene);
    }

    // A new run of the program, PlayerPrefs kept.
    void Relaunch(int scene)
    {
        // These statics survive Engine.Reset, so clearing them here makes the launch act as a new
        // process.
        MainUIController.maskShowCount = 0;
        R_UIManager.maskShowCount = 0;
        PlayerPrefsManager.levelNumber = 0;
        GameDateManager.instance = new GameDateManager();
        AndroidAdapter.instance = ad = new AdProbe();
        Host.Launch(scene);
    }

    static GameObject Find(string name)
    {
        return Engine.objects.First(g => g.name == name);
    }

    static bool Active(string name)
    {
        return Find(name).activeInHierarchy;
    }

    static bool[] Levels()
    {
        return Enumerable.Range(0, 28).Select(i => Find("Level " + i).GetComponent<Button>().interactable).ToArray();
    }

    [Fact]
    public void ConsentOnFirstLaunch()
    {
        // With no prefs the consent panel shows and time stops; refusing quits, and since nothing
        // is saved the panel shows again, while once consent is given a later run starts without
        // it.
        Launch(0);
        Assert.True(Active("yinsi") && Active("Agree"));
        Assert.False(Active("mask") || Active("CloseBtn") || Active("YinsiBtn0") || Active("YinsiBtn1"));
        Assert.Equal(0, Time.timeScale);
        Host.Run("NoAgreeThis");
        Assert.True(Engine.quit);
        Relaunch(0);
        Assert.True(Active("Agree"));
        Host.Run("AgreeThis");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("mask") && !Active("yinsi"));
        Host.Run("quit");
        Relaunch(0);
        Assert.False(Active("yinsi"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void MaskForTwoSecondsOfScaledTimeOncePerSession()
    {
        Launch(0, "IsOnce=1");
        Assert.True(Active("mask") && !Active("PlayBtn") && !Active("YinsiBtn0"));
        // Each frame adds timeScale/60, so three seconds at scale 0 add no time and the mask
        // stays.
        Time.timeScale = 0;
        Host.Run("wait 3");
        Assert.True(Active("mask"));
        Time.timeScale = 1;
        // The 121 frames of "wait 2" at scale 1 add 121/60 s, just past two seconds.
        Host.Run("wait 2");
        Assert.True(!Active("mask") && Active("PlayBtn") && Active("YinsiBtn0"));
        // A second home in the same run skips the mask.
        Host.Run("load 0");
        Assert.True(!Active("mask") && Active("PlayBtn"));
    }

    [Fact]
    public void HomeAdOncePerRunInBothHomes()
    {
        foreach (int home in new[] { 0, 29 })
        {
            Launch(home, "IsOnce=1");
            Assert.Equal(1, ad.shown);
            Assert.False(ad.buttonsEnabled);
            Assert.False(GameDateManager.instance.isShowHomeAd);
            Assert.True(Find("PlayBtn").GetComponent<Button>().enabled);
            // Reloading the home in the same run leaves the count at one.
            Host.Run("load " + home);
            Assert.Equal(1, ad.shown);
        }
    }

    [Fact]
    public void PrivacyTextInBothHomes()
    {
        foreach (int home in new[] { 0, 29 })
        {
            Launch(home, "IsOnce=1");
            Host.Run("yinsiShow");
            Assert.True(Active("yinsi") && Active("CloseBtn") && !Active("Agree") && !Active("YinsiBtn1"));
            Host.Run("YinsiClose");
            Assert.True(Active("YinsiBtn0") && Active("YinsiBtn1"));
        }
    }

    [Fact]
    public void LevelSelectWithInterstitial()
    {
        Launch(0, "IsOnce=1");
        Host.Run("InLevels");
        Assert.True(Active("Levels") && !Active("StartGame") && !Active("YinsiBtn0"));
        // Two: the home ad at launch plus the one shown on entering the levels.
        Assert.Equal(2, ad.shown);
        Assert.Equal(0, ad.timeScale);
        Assert.True(ad.muted);
        Assert.False(ad.buttonsEnabled);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("SoundManger").GetComponent<AudioSource>().mute);
        Assert.True(Find("Level 0").GetComponent<Button>().enabled);
        Host.Run("ReturnHome");
        Assert.True(Active("StartGame") && !Active("Levels"));
    }

    [Fact]
    public void PlayALevel()
    {
        Launch(0, "IsOnce=1");
        Host.Run("InGame 3");
        Assert.True(GameDateManager.instance.isShowNextAd);
        // The load asked for by InGame happens in the frame that ends the command.
        Assert.Equal(3, Engine.scene);
        Assert.True(Active("Level 3") && Active("Rifle"));
    }

    [Fact]
    public void MoreGames()
    {
        Launch(0, "IsOnce=1");
        Host.Run("MoreGame");
        Assert.Equal(1, ad.moreGames);
    }

    [Fact]
    public void LevelUnlocksUpToTheSavedMaximumAndAllWithL()
    {
        // PlayerPrefs lines are split by newlines; with a maximum of 3, levels 0 to 3 unlock.
        Launch(0, "IsOnce=1\nLevelNumberMax=3");
        Host.Run("InLevels");
        Assert.Equal(Enumerable.Range(0, 28).Select(i => i <= 3), Levels());
        // L held for one frame unlocks all 28.
        Host.Run("key L");
        Assert.All(Levels(), Assert.True);
    }

    [Fact]
    public void SavedMaximumAbove27IsClamped()
    {
        Launch(0, "IsOnce=1\nLevelNumberMax=40");
        Host.Run("InLevels");
        // 40 is stored back as 27, the last index, so every level opens.
        Assert.Equal(27, PlayerPrefs.GetInt("LevelNumberMax"));
        Assert.All(Levels(), Assert.True);
    }

    [Fact]
    public void SoundSettingAtStartOnClickAndInLevels()
    {
        Launch(0, "IsOnce=1\nMouse=1");
        AudioSource sound = Find("SoundManger").GetComponent<AudioSource>();
        Assert.True(!sound.enabled && Active("MouseOff") && !Active("MouseOn"));
        // The argument 0 turns sound on and saves 0, 2 changes nothing, and 1 turns it off; the
        // off setting also reaches the level's Rifle.
        Host.Run("OnClickMouseBtn 0");
        Assert.True(sound.enabled && Active("MouseOn") && !Active("MouseOff"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mouse", -1));
        Host.Run("OnClickMouseBtn 2");
        Assert.True(sound.enabled && Active("MouseOn"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mouse", -1));
        Host.Run("OnClickMouseBtn 1");
        Assert.True(!sound.enabled && Active("MouseOff"));
        Host.Run("InGame 5");
        Assert.False(Find("Rifle").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void SoundObjectsLastAndReloadedCopiesGo()
    {
        Launch(0, "IsOnce=1");
        string[] names = { "SoundManger", "EnemyFightSound", "EnemyDieSound" };
        GameObject[] first = names.Select(Find).ToArray();
        Host.Run("InGame 2");
        Host.Run("load 0");
        foreach (string name in names)
        {
            // The kept objects survive both loads and the copies the reloaded home builds are
            // removed, so one of each remains and it is the first.
            Assert.Single(Engine.objects, g => g.name == name);
        }
        Assert.Equal(first, names.Select(Find));
    }

    [Fact]
    public void RHomeMenuMaskAndConsent()
    {
        Launch(29);
        Assert.True(Active("_mainPanel") && !Active("_levelPanel") && Active("mask") && !Active("PlayBtn"));
        // With no prefs this home still shows the mask and hides PlayBtn for two seconds.
        Host.Run("wait 2");
        Assert.True(!Active("mask") && Active("PlayBtn"));
        Host.Run("load 29");
        Assert.True(!Active("mask") && Active("PlayBtn"));
        Host.Run("AgreeThis");
        Assert.Equal(1, PlayerPrefs.GetInt("IsOnce"));
        Host.Run("NoAgreeThis");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void RHomeLevelPanelWithInterstitial()
    {
        Launch(29, "LevelNumberMax=2");
        Host.Run("StartBtn");
        Assert.True(Active("_levelPanel") && !Active("_mainPanel"));
        Assert.True(ad.timeScale == 0 && ad.muted);
        // 25 means levels 3 to 27 are locked by the time the ad closes; levels 0 to 2 stay open
        // under a maximum of 2.
        Assert.Equal(25, ad.lockedAfter);
        Assert.Equal(1, Time.timeScale);
        Assert.All(Enumerable.Range(0, 28), i => Assert.True(Find("Level " + i).GetComponent<Button>().enabled));
        Assert.Equal(Enumerable.Range(0, 28).Select(i => i <= 2), Levels());
        Host.Run("HomeBtn");
        Assert.True(Active("_mainPanel") && !Active("_levelPanel"));
    }

    [Fact]
    public void RHomeMusicToggle()
    {
        Launch(29);
        Image music = Find("MusicBtn").GetComponent<Image>();
        Host.Run("MusicPlay");
        Assert.Equal("off", music.sprite.name);
        // The toggle writes the file at once, and the file holds only this key.
        Assert.Equal("MyMusic=1", File.ReadAllText(PlayerPrefs.path).Trim());
        Host.Run("MusicPlay");
        Assert.Equal("on", music.sprite.name);
        PlayerPrefs.SetInt("MyMusic", 1);
        // The sprite follows the saved value on the next frame, not only on a click.
        Engine.Frame();
        Assert.Equal("off", music.sprite.name);
    }

    [Fact]
    public void LoaderContinuesAtTheSavedLevel()
    {
        // With no LevelNumber saved the loader continues at scene 1; a saved 5 goes to scene 5.
        Launch(30);
        Assert.Equal(1, Engine.scene);
        Launch(30, "LevelNumber=5");
        Assert.Equal(5, Engine.scene);
        // The loader is built without a frame, so its Start runs in the Frame below, after
        // deleteData and the in-memory 7 are set; the saved 2 wins.
        Engine.Reset();
        Scenes.Loader();
        PlayerPrefs.SetInt("LevelNumber", 2);
        PlayerPrefsManager.levelNumber = 7;
        Find("Loader").GetComponent<PlayerPrefsManager>().deleteData = true;
        Engine.Frame();
        Assert.Equal(2, PlayerPrefsManager.levelNumber);
    }
}
