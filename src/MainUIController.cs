/*
 * Runs a start menu that may open behind an interstitial ad and is gated by a one-time privacy
 * agreement stored as "IsOnce". Start first handles the ad when GameDateManager asks for one,
 * disabling active Buttons until an ad callback re-enables them. It then either shows the privacy
 * panel with time stopped or goes straight to ShowMenu, which puts a two-second mask before
 * PlayBtn once per session. InLevels switches to the level panel behind a second ad that also
 * mutes sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainUIController : MonoBehaviour
{
    public GameObject StartGame;
    public GameObject Levels;
    /// <summary>
    /// Static, so the count survives reloads of this scene; coming back shows PlayBtn at once
    /// instead of the mask.
    /// </summary>
    public static int maskShowCount = 0;
    public GameObject mask;
    public GameObject PlayBtn;
    public GameObject CloseBtn;
    public GameObject yinsi;
    public GameObject Agree;
    /// <summary>
    /// Buttons kept hidden while the mask or the yinsi panel is up, and shown again once the menu
    /// is usable.
    /// </summary>
    public GameObject[] YinsiBtn;

 
    private void Start()
    {
        if (GameDateManager.instance.isShowHomeAd)
        {
            // 展示广告,禁用所有的button防止下面代码允许时无法获取按钮正常逻辑执行
            Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
            // FindObjectsOfType returns only objects on active GameObjects, so buttons under
            // inactive panels are not disabled here.
            foreach (Button button in buttons)
            {
                button.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener().
                setBeforeShowAd(new System.Action(() =>
                {
                    // Stops scaled time while the ad covers the screen. This also stalls the
                    // HideMaskAfterTwoSeconds wait.
                    Time.timeScale = 0;
                })).
                setAfterShowAd(new System.Action(() =>
                {
                    Time.timeScale = 1;
                    Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                    foreach (Button button in buttons)
                    {
                        button.enabled = true;
                    }
                    GameDateManager.instance.isShowHomeAd = false;
                })).
                setRewardComplete(new System.Action(() =>
                {
                    // The reward outcomes only re-enable buttons; they leave the time scale and
                    // isShowHomeAd as they are, since only the after-show callback clears the
                    // flag.
                    Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                    foreach (Button button in buttons)
                    {
                        button.enabled = true;
                    }
                })).
                setewardDismissed(new System.Action(() =>
                {
                    Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                    foreach (Button button in buttons)
                    {
                        button.enabled = true;
                    }
                })));
            // Runs as soon as showInterstitial returns, not when the ad closes; if the before-show
            // callback already ran by then, this cancels its pause.
            Time.timeScale = 1;
        }

        // Creating the key as 0 sends a fresh install into the privacy branch below.
        if (!PlayerPrefs.HasKey("IsOnce"))
        {
            PlayerPrefs.SetInt("IsOnce", 0);
        }
        if (PlayerPrefs.GetInt("IsOnce") == 0)
        {           
            // Stopping time also freezes scaled waits; AgreeThis sets it back to 1 before calling
            // ShowMenu, so the mask coroutine can finish.
            Time.timeScale = 0;
            yinsi.SetActive(true);
            Agree.SetActive(true);
            mask.SetActive(false);
            // CloseBtn is hidden on this first showing; yinsiShow shows it when the panel is
            // opened later for reading.
            CloseBtn.SetActive(false);
            for (int i = 0; i < YinsiBtn.Length; i++)
            {
                YinsiBtn[i].SetActive(false);
            }
        }
        else
        {
            yinsi.SetActive(false);
            Agree.SetActive(false);
            mask.SetActive(true);
            CloseBtn.SetActive(true);
            for (int i = 0; i < YinsiBtn.Length; i++)
            {
                YinsiBtn[i].SetActive(true);
            }
            Time.timeScale = 1;
            ShowMenu();
        }
    }

    private void ShowMenu()
    {
        // HideMaskAfterTwoSeconds increments maskShowCount, so the mask appears only on the first
        // ShowMenu per session.
        if (maskShowCount == 0)
        {
            // Example: on a first launch IsOnce is 0, so Start skips ShowMenu; AgreeThis then
            // calls it with maskShowCount at 0, so the mask shows, and a later reload of this
            // scene finds 1 and shows PlayBtn directly.
            mask.SetActive(true);
            PlayBtn.SetActive(false);
            StartCoroutine(HideMaskAfterTwoSeconds());
            for (int i = 0; i < YinsiBtn.Length; i++)
            {
                YinsiBtn[i].SetActive(false);
            }
        }
        else
        {            
            PlayBtn.gameObject.SetActive(true);
            mask.SetActive(false);
            for (int i = 0; i < YinsiBtn.Length; i++)
            {
                YinsiBtn[i].SetActive(true);
            }
        }

    }
    IEnumerator HideMaskAfterTwoSeconds()
    {
        // Counting before the wait means a ShowMenu call within these two seconds takes the else
        // branch and shows PlayBtn early.
        maskShowCount++;
        yield return new WaitForSeconds(2);
        mask.SetActive(false);
        PlayBtn.gameObject.SetActive(true);
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(true);
        }

    }
    /// <summary>
    /// Opens the yinsi panel for reading only: Agree stays hidden and CloseBtn is offered instead.
    /// </summary>
    public void yinsiShow()
    {
        yinsi.SetActive(true);
        Agree.SetActive(false);
        CloseBtn.SetActive(true);
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(false);
        }

    }
    public void AgreeThis()
    {
        Time.timeScale = 1;
        // Stored as 1, so later starts of this scene skip the panel and go straight to ShowMenu.
        PlayerPrefs.SetInt("IsOnce", 1);
        yinsi.SetActive(false);
        Agree.SetActive(false);
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(true);
        }
        ShowMenu();
    }

    public void NoAgreeThis()
    {
        Application.Quit();
    }
    
    /// <summary>
    /// Only restores YinsiBtn; the yinsi panel itself is left as it is by this method.
    /// </summary>
    public void YinsiClose()
    {
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void MoreGame()
    {
        AndroidAdapter.instance.jumpLeisureSubject();
    }

    /// <summary>
    /// i is a build index; isShowNextAd is set on GameDateManager before the scene changes.
    /// </summary>
    public void InGame(int i)
    {
        GameDateManager.instance.isShowNextAd = true;
        Application.LoadLevel(i);

    }
    public void ReturnHome()
    {
        Levels.SetActive(false);
        StartGame.SetActive(true);
    }
    public void InLevels()
    {
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(false);
        }
        Levels.SetActive(true);
        StartGame.SetActive(false);
        // 展示广告,禁用所有的button防止下面代码允许时无法获取按钮正常逻辑执行
        Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
        foreach (Button button in buttons)
        {
            button.enabled = false;
        }
        // Unlike the home ad in Start, this one also mutes every active AudioSource while it shows
        // and does not touch isShowHomeAd.
        AndroidAdapter.instance.showInterstitial(new AdapterListener().
            setBeforeShowAd(new System.Action(() =>
            {
                Time.timeScale = 0;
                AudioSource[] audios = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
                foreach (AudioSource item in audios)
                {
                    item.mute = true;
                }
            })).
            setAfterShowAd(new System.Action(() =>
            {
                Time.timeScale = 1;
                AudioSource[] audios = (AudioSource[])GameObject.FindObjectsOfType(typeof(AudioSource));
                foreach (AudioSource item in audios)
                {
                    item.mute = false;
                }
                Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                foreach (Button button in buttons)
                {
                    button.enabled = true;
                }

            })).
            setRewardComplete(new System.Action(() =>
            {
                Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                foreach (Button button in buttons)
                {
                    button.enabled = true;
                }
            })).
            setewardDismissed(new System.Action(() =>
            {
                Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
                foreach (Button button in buttons)
                {
                    button.enabled = true;
                }
            })));

    }
}
