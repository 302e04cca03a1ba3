using UnityEngine;

public class SoundMangeSelf : MonoBehaviour
{
    public static SoundMangeSelf instance = null;
    void Awake()
    {
        // Only the first instance survives scene loads. A later copy destroys its own GameObject.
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
}
