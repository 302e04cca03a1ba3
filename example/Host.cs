// Unity's part for the start: launches a scene and runs the typed commands, each followed by one
// frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    // Loads the scene and runs the first frame.
    public static void Launch(int scene)
    {
        // Reset clears the objects and rereads PlayerPrefs, and Register fills the builders,
        // before the load is asked for; the Frame after it builds the scene.
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // A blank line gives [""], not an empty array, so words[0] always exists and the blank
        // reaches Click, which reports no such command.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).DefaultIfEmpty("").ToArray();
        switch (words[0])
        {
            case "wait":
                // Sixty frames per unit, with the bound recomputed each pass: "wait 2" runs 120
                // frames and "wait 0.51" runs 31; each frame adds timeScale/60 to engine time.
                for (int i = 0; i < float.Parse(words[1]) * 60; i++)
                {
                    Engine.Frame();
                }
                break;
            case "key":
                // Only the frame that ends this command sees the key, since Frame clears it.
                Engine.key = Enum.Parse<KeyCode>(words[1]);
                break;
            case "load":
                SceneManager.LoadScene(int.Parse(words[1]));
                break;
            case "show":
                Show();
                break;
            case "quit":
                Application.Quit();
                // Skips the closing frame that every other command gets.
                return;
            default:
                // Any other first word is a method name with integer arguments; a word that is not
                // an integer makes int.Parse throw.
                Click(words[0], words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
                break;
        }
        Engine.Frame();
    }

    // Calls a public method that one of the scene's scripts declares, as a Button's onClick does.
    static void Click(string name, object[] args)
    {
        // The first script, in object and then component order, whose own class declares a public
        // method of that name and argument count wins; inherited methods and argument types are
        // not checked.
        foreach (MonoBehaviour script in Engine.objects.SelectMany(g => g.components).OfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(script, args);
                return;
            }
        }
        Console.WriteLine("No such command here: " + name);
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene + ", timeScale " + Time.timeScale);
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Values.Select(p => p.Key + "=" + p.Value)));
        foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null))
        {
            Show(go.transform, "");
        }
    }

    static void Show(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
        Button button = go.GetComponent<Button>();
        AudioSource audio = go.GetComponent<AudioSource>();
        Image image = go.GetComponent<Image>();
        if (button)
        {
            line += " [Button enabled=" + button.enabled + " interactable=" + button.interactable + "]";
        }
        if (audio)
        {
            line += " [AudioSource enabled=" + audio.enabled + " mute=" + audio.mute + "]";
        }
        if (image)
        {
            line += " [Image sprite=" + image.sprite?.name + "]";
        }
        Console.WriteLine(line);
        // Children print in order, two spaces deeper per level.
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }
}
