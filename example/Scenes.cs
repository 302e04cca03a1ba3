// The game's scenes, built in code from its components, with their fields wired as Unity's
// inspector would and the objects named as the fields or as the names the scripts look up.
// The levels' content is not in this project: each level is a placeholder holding a Rifle.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.scenes[0] = Home;
        for (int i = 1; i <= 28; i++)
        {
            int n = i;
            Engine.scenes[n] = () => Level(n);
        }
        Engine.scenes[29] = RHome;
        Engine.scenes[30] = Loader;
    }

    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static GameObject MakeButton(string name, GameObject parent, bool active = true)
    {
        GameObject go = Make(name, parent, active);
        go.AddComponent<Button>();
        return go;
    }

    // What both homes hold: the main and level panels, mask, PlayBtn, two side buttons, the
    // privacy panel, and 28 level buttons in a Grid with their LevelControll.
    static T BuildHome<T>(string mainPanel, string levelPanel) where T : MonoBehaviour, new()
    {
        GameObject canvas = Make("Canvas", null);
        GameObject main = Make(mainPanel, canvas);
        GameObject levels = Make(levelPanel, canvas, false);
        GameObject grid = Make("Grid", levels);
        GameObject yinsi = Make("yinsi", canvas, false);
        LevelControll levelControll = levels.AddComponent<LevelControll>();
        levelControll.level = new GameObject[28];
        for (int i = 0; i < 28; i++)
        {
            levelControll.level[i] = MakeButton("Level " + i, grid);
        }
        T ui = canvas.AddComponent<T>();
        GameObject[] wired = { main, levels, grid, yinsi, Make("mask", main), MakeButton("PlayBtn", main, false),
            MakeButton("Agree", yinsi), MakeButton("CloseBtn", yinsi) };
        foreach (GameObject go in wired)
        {
            typeof(T).GetField(go.name)?.SetValue(ui, go);
        }
        typeof(T).GetField("YinsiBtn").SetValue(ui, new[] { MakeButton("YinsiBtn0", canvas), MakeButton("YinsiBtn1", canvas) });
        typeof(T).GetField("level")?.SetValue(ui, levelControll);
        return ui;
    }

    // Scene 0: the home of MainUIController, its sound setting and the sound objects that last.
    public static void Home()
    {
        BuildHome<MainUIController>("StartGame", "Levels");
        MainSoundControll sound = Make("SoundControll", null).AddComponent<MainSoundControll>();
        sound.MouseOn = MakeButton("MouseOn", sound.gameObject);
        sound.MouseOff = MakeButton("MouseOff", sound.gameObject);
        Make("SoundManger", null).AddComponent<AudioSource>().gameObject.AddComponent<SoundMangeSelf>();
        Make("EnemyFightSound", null).AddComponent<AudioSource>().gameObject.AddComponent<EnemyFightSoundSelf>();
        Make("EnemyDieSound", null).AddComponent<EnemyDieSoundSelf>();
    }

    // Scenes 1 to 28: placeholders.
    public static void Level(int n)
    {
        Make("Rifle", Make("Level " + n, null)).AddComponent<AudioSource>();
    }

    // Scene 29: the home of R_UIManager.
    public static void RHome()
    {
        R_UIManager ui = BuildHome<R_UIManager>("_mainPanel", "_levelPanel");
        ui.MusicBtn = MakeButton("MusicBtn", ui._mainPanel).AddComponent<Image>();
        ui.on = new Sprite { name = "on" };
        ui.off = new Sprite { name = "off" };
    }

    // Scene 30: the loader.
    public static void Loader()
    {
        GameObject loader = Make("Loader", null);
        loader.AddComponent<PlayerPrefsManager>();
        loader.AddComponent<LoadCurrentLevel>();
    }
}
