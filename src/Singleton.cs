using UnityEngine;

/// <summary>
/// Gives T its one instance, set in Awake. Not kept across scene loads, since T holds its own
/// scene's objects.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    public static T instance = null;
    void Awake()
    {
        instance = (T)this;
    }
}
