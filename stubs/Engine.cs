// Stand-in for the Unity engine's own part: the objects of the loaded scene, frames of 1/60 s,
// Awake, Start and Update, coroutines and scene loading. The host registers a builder for each
// build index in scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        public static int scene = -1;
        public static KeyCode? key;
        public static bool quit;
        internal static int pending = -1;
        static double time;
        static List<(MonoBehaviour owner, IEnumerator routine, double until)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

        // A new launch: no objects, time running, PlayerPrefs read again from their file.
        public static void Reset()
        {
            Unload(true);
            routines.Clear();
            pending = scene = -1;
            time = 0;
            key = null;
            quit = false;
            Time.timeScale = 1;
            PlayerPrefs.Unload();
        }

        // A scene asked for between frames loads at the start of the next one.
        public static void Frame()
        {
            Load();
            time += Time.timeScale / 60.0;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Running())
            {
                if (b.started && Runs(b))
                {
                    Call(b, "Update");
                }
            }
            foreach (var r in routines.ToList())
            {
                if (!r.owner || time >= r.until)
                {
                    routines.Remove(r);
                    if (r.owner)
                    {
                        StartCoroutine(r.owner, r.routine);
                    }
                }
            }
            key = null;
            Load();
        }

        static List<MonoBehaviour> Running()
        {
            return objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        // Runs the routine to its next yield.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds)));
            }
        }

        static void Load()
        {
            if (pending < 0)
            {
                return;
            }
            if (!scenes.ContainsKey(pending))
            {
                Console.WriteLine("Scene " + pending + " is not in the build");
                pending = -1;
                return;
            }
            Unload(false);
            scene = pending;
            pending = -1;
            scenes[scene]();
        }

        static void Unload(bool all)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && (all || !g.kept)).ToList())
            {
                Destroy(g);
            }
        }

        internal static void Destroy(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            foreach (Transform child in g.transform.children)
            {
                Destroy(child.gameObject);
            }
        }

        // Calls a script's message method, public or not, declared on its class or a base class.
        internal static void Call(Component c, string method)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(c, null);
                    return;
                }
            }
        }
    }
}
