using UnityEngine;

public class EnemyFightSoundSelf : MonoBehaviour
{
    public static EnemyFightSoundSelf instance = null;
    void Awake()
    {
        // Only the first instance survives scene loads. A later copy, such as one from reloading
        // its scene, destroys its own GameObject.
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
