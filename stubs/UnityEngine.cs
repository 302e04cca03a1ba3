// Stand-in for the parts of the UnityEngine API that the game's scripts call. It is not Unity:
// objects live in Engine's list, and Engine (Engine.cs) runs their frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // False once destroyed, as in Unity.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static void DestroyImmediate(GameObject obj)
        {
            Engine.Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj)
        {
            obj.kept = true;
        }

        // The components of the asked type on active objects, in an array of that type.
        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            Object[] result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class GameObject : Object
    {
        public Transform transform;
        public List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here, unlike Unity, where activating or deactivating also
            // sends OnEnable or OnDisable to the object's scripts.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Awake runs as the component is added.
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even when the object or a parent is inactive, unlike Unity, which
            // delays Awake until the object becomes active in the hierarchy.
            Engine.Call(component, "Awake");
            return component;
        }

        // Active objects only.
        public static GameObject Find(string name)
        {
            // Only an exact name matches here, unlike Unity, which also accepts a slash-separated
            // hierarchy path.
            return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Here the routine starts even on an inactive object and the call returns nothing,
            // unlike Unity, which refuses and logs an error for an inactive GameObject and returns
            // a Coroutine.
            Engine.StartCoroutine(this, routine);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public class Sprite : Object
    {
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    // Waits in scaled time: it does not advance while timeScale is 0.
    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        L
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.key == key;
        }
    }

    public static class Application
    {
        // Saves PlayerPrefs, as Unity does on quitting; the host stops when Engine.quit is set.
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
        }

        public static void LoadLevel(int index)
        {
            SceneManagement.SceneManager.LoadScene(index);
        }
    }

    // Kept in a plain text file, one key=value a line, read at first use and written by Save.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        public static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                }
                return values;
            }
        }

        // The next use reads the file again, as a new launch does.
        internal static void Unload()
        {
            values = null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pending = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
