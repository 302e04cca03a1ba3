/*
 * Shows and applies the saved "Mouse" sound switch, where 0 means on and 1 means off. Start reads
 * the value to pick the MouseOn or MouseOff image and to enable or disable the AudioSource on the
 * "SoundManger" object. OnClickMouseBtn does the same and stores the new value.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainSoundControll : MonoBehaviour
{  //점발 이미지
    public GameObject Music;
    public GameObject MouseOn;
    public GameObject MouseOff;
    // Start is called before the first frame update
    void Start()
    {
        Music = GameObject.Find("SoundControll").gameObject;
        // A missing key reads as 0, so a first launch starts with sound on.
        if (PlayerPrefs.GetInt("Mouse") == 0)
        {
            MouseOn.SetActive(true);
            MouseOff.SetActive(false);
            GameObject.Find("SoundManger").GetComponent<AudioSource>().enabled = true;
        }
        if (PlayerPrefs.GetInt("Mouse") == 1)
        {
            MouseOn.SetActive(false);
            MouseOff.SetActive(true);
            GameObject.Find("SoundManger").GetComponent<AudioSource>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// EnemyDieSoundSelf reads the stored value every frame to switch the "Rifle" sound.
    /// </summary>
    public void OnClickMouseBtn(int i)
    {
        if (i == 1)
        {
            MouseOn.SetActive(false);
            MouseOff.SetActive(true);
            PlayerPrefs.SetInt("Mouse", i);
            GameObject.Find("SoundManger").GetComponent<AudioSource>().enabled = false;
        }
        if (i == 0)
        {
            MouseOn.SetActive(true);
            MouseOff.SetActive(false);
            GameObject.Find("SoundManger").GetComponent<AudioSource>().enabled = true;
            PlayerPrefs.SetInt("Mouse", 0);
        }
    }
}
