using UnityEngine;

/// <summary>
/// Survives scene loads as a single instance and, each frame, applies the saved "Mouse" sound
/// setting to the AudioSource on the object named "Rifle".
/// </summary>
public class EnemyDieSoundSelf : MonoBehaviour
{
    public static EnemyDieSoundSelf instance = null;
    void Awake()
    {
        if (instance)
        {
            /* 폐기해야할 인스턴스가 존재하면 해당 인스턴스를 폐기 한다. */
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);  //Scene 전환시 사라지지 않게 한다.
            instance = this;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // A missing "Mouse" key reads as 0, so the sound stays on. Values other than 0 or 1 leave
        // the AudioSource as it is.
        if (GameObject.Find("Rifle"))
        {               
            //점발소리
            if (PlayerPrefs.GetInt("Mouse") == 0)
            {
                GameObject.Find("Rifle").GetComponent<AudioSource>().enabled = true;
            }
            if (PlayerPrefs.GetInt("Mouse") == 1)
            {
                GameObject.Find("Rifle").GetComponent<AudioSource>().enabled = false;
            }          
        }
    }
}
