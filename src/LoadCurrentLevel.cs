using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCurrentLevel : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // UpdateLevelNumber reloads levelNumber from the saved "LevelNumber"; with none saved, the 1
        // assigned here stays.
        if (PlayerPrefsManager.levelNumber == 0)
        {
            PlayerPrefsManager.levelNumber = 1;
            PlayerPrefsManager.UpdateLevelNumber();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Loads by build index. Because this runs from Update, the load is requested every frame
        // until the scene changes.
        SceneManager.LoadScene(PlayerPrefsManager.levelNumber);
    }
}
