using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelControll : MonoBehaviour
{
    public GameObject[] level;
    // Start is called before the first frame update
    void Start()
    {
        LoadLevels();
    }

    /// <summary>
    /// Locks the levels, then unlocks those up to the saved maximum. R_UIManager calls it after
    /// its ad.
    /// </summary>
    public void LoadLevels()
    {
        // Clamps saved progress to 27, the highest index the loops below use. The level array
        // needs at least 28 entries.
        if (PlayerPrefs.GetInt("LevelNumberMax", 1) >= 27)
        {
            PlayerPrefs.SetInt("LevelNumberMax", 27);
        }
        // Index 0 is never locked here.
        for (int i = 1; i < 28; i++)
        {
            level[i].GetComponent<Button>().interactable = false;
        }
        // Unlocks indices 0 through the saved maximum. For example, a maximum of 3 unlocks levels
        // 0 to 3.
        for (int i = 0; i <= PlayerPrefs.GetInt("LevelNumberMax", 0); i++)
        {
            level[i].GetComponent<Button>().interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            for (int i = 0; i <= 27; i++)
            {
                level[i].GetComponent<Button>().interactable = true;
            }
        }
    }
}
