/*
 * Drives a home screen with a main panel and a level panel. Start may first show an interstitial
 * with active Buttons disabled, and then always calls ShowMenu. Update mirrors the saved "MyMusic"
 * flag onto MusicBtn, and MusicPlay toggles that flag. StartBtn shows the level panel behind an
 * ad, then re-enables the Grid buttons and has LevelControll reapply the level locks. The privacy
 * handlers match MainUIController's, but Start here never checks "IsOnce".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class R_UIManager : Singleton<R_UIManager>
{
    public GameObject _mainPanel = null;
    public GameObject _levelPanel = null;

    public Sprite on;
    public Sprite off;
    public Image MusicBtn;
        public LevelControll level;
    /// <summary>
    /// Parent of the level buttons; each child must carry a Button, or the loops in StartBtn get
    /// null and throw.
    /// </summary>
    public GameObject Grid;
    /// <summary>
    /// Static and separate from MainUIController.maskShowCount, so each controller shows its mask
    /// once per session.
    /// </summary>
    public static int maskShowCount = 0;
    public GameObject mask;
    public GameObject PlayBtn;
    public GameObject CloseBtn;
    public GameObject yinsi;
    public GameObject Agree;
    public GameObject[] YinsiBtn;

    
    private void Start()
    {
        if (GameDateManager.instance.isShowHomeAd)
        {      
            // 展示广告,禁用所有的button防止下面代码允许时无法获取按钮正常逻辑执行
            Button[] buttons = (Button[])GameObject.FindObjectsOfType(typeof(Button));
            foreach (Button button in buttons)
            {
                button.enabled = false;
            }
            AndroidAdapter.instance.showInterstitial(new AdapterListener().
                setBeforeShowAd(new System.Action(() =>
                {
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
            // Runs when showInterstitial returns, so it can cancel the before-show pause if that
            // callback already ran.
            Time.timeScale = 1;
        }
        ShowMenu();
    }


    private void ShowMenu()
    {
        // ShowMenu always returns to the main panel, so calling it from AgreeThis also closes the
        // level panel.
        _mainPanel.SetActive(true);
        _levelPanel.SetActive(false);
        _mainPanel.SetActive(true);
       
        if (maskShowCount == 0)
        {
            mask.SetActive(true);
            PlayBtn.SetActive(false);
            StartCoroutine(HideMaskAfterTwoSeconds());
        }
        else
        {
            PlayBtn.gameObject.SetActive(true);
            mask.SetActive(false);
        }
    }

    /// <summary>
    /// maskShowCount rises before the wait, so a repeat ShowMenu, such as from AgreeThis, shows
    /// PlayBtn without a second mask.
    /// </summary>
    IEnumerator HideMaskAfterTwoSeconds()
    {
        maskShowCount++;
        yield return new WaitForSeconds(2);
        mask.SetActive(false);
        PlayBtn.gameObject.SetActive(true);

    }


    /// <summary>
    /// Opens the yinsi panel for reading, with Agree hidden and CloseBtn shown.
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
        // Sets the same "IsOnce" key that MainUIController checks in Start, so agreeing here also
        // skips that scene's privacy panel.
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
    /// Restores YinsiBtn only; the yinsi panel's own state is not changed here.
    /// </summary>
    public void YinsiClose()
    {
        for (int i = 0; i < YinsiBtn.Length; i++)
        {
            YinsiBtn[i].SetActive(true);
        }
    }

    private void Update()
    {
        // A missing key reads as 0 and shows the on sprite; values other than 0 or 1 leave the
        // sprite unchanged.
        if (PlayerPrefs.GetInt("MyMusic") == 0)
        {
            MusicBtn.sprite = on;
        }
        else if (PlayerPrefs.GetInt("MyMusic") == 1)
        {
            MusicBtn.sprite = off;
        }
    }

    public void StartBtn()
    {
        // Only the Grid children are disabled here, not every Button as in Start, so other buttons
        // stay enabled during the ad.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            Grid.transform.GetChild(i).gameObject.GetComponent<Button>().enabled = false;
        }
        // The panels switch before the ad request, so the level panel is already showing once the
        // ad closes.
        StartEvent();
        // Only the after-show callback restores time, sound and the grid; the two reward callbacks
        // do nothing.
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
                // Re-enabling the Button components leaves their interactable state to LoadLevels,
                // which locks levels past the saved maximum.
                for (int i = 0; i < Grid.transform.childCount; i++)
                {
                    Grid.transform.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
                }
                level.LoadLevels();
            })).
            setRewardComplete(new System.Action(() =>
            {
            })).
            setewardDismissed(new System.Action(() =>
            {
            })));

    }
    private void StartEvent()
    {
        _mainPanel.SetActive(false);
        _levelPanel.SetActive(true);
    }

    public void HomeBtn()
    {
        _mainPanel.SetActive(true);
        _levelPanel.SetActive(false);
    }

    public void MusicPlay()
    {
        // Example: a stored 0, or no key, becomes 1 with the off sprite; 1 becomes 0 with the on
        // sprite; any other value is left as is but still saved.
        if (PlayerPrefs.GetInt("MyMusic") == 0)
        {
            PlayerPrefs.SetInt("MyMusic", 1);
            MusicBtn.sprite = off;
        }
        else if (PlayerPrefs.GetInt("MyMusic") == 1)
        {
            PlayerPrefs.SetInt("MyMusic", 0);
            MusicBtn.sprite = on;
        }
        PlayerPrefs.Save();
    }
}
