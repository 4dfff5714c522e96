using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Unity's part in loading a scene: its objects, with their fields filled as deserialization would
/// </summary>
public static class Scenes
{
    // Builds the objects of the scene that loaded
    public static void Build(Scene scene)
    {
        if (scene.name == "MainMenu")
            BuildMainMenu();
        else
            BuildLevel(scene.name);
    }

    // Menu panels, level buttons, Christmas panel and music
    private static void BuildMainMenu()
    {
        // Three level buttons on the hidden level select panel
        var buttons = Enumerable.Range(1, 3).Select(i => Make("ButtonLevel" + i)).ToArray();
        foreach (var button in buttons)
            Add<Image>(button, ("sprite", Asset<Sprite>(button.name)));
        var panelLevelSelect = Make("PanelLevelSelect", false);
        Add<LevelPanelController>(panelLevelSelect,
            ("_levelButtons", buttons.Select(b => Add<Button>(b)).ToArray()), ("spriteLock", Asset<Sprite>("Lock")));

        // Menu buttons' script
        Add<MainMenuController>(Make("MainMenu"),
            ("panelMainMenu", Make("PanelMainMenu")), ("panelLevelSelect", panelLevelSelect),
            ("panelLoading", Make("PanelLoading", false)), ("textLoad", Make("TextLoading")), ("textRatSimulator", MakeText("Title")));

        // Christmas panel, presents hidden
        Add<MenuChristmasController>(Make("Christmas"),
            ("textChristmas", MakeText("TextChristmas")), ("presents", Make("Presents", false)), ("buttonChristmas", Make("ButtonChristmas")));
        AddMusic();
    }

    // One layout for every level
    private static void BuildLevel(string levelName)
    {
        // The rat
        var rat = Make("Rat", tag: "Player");
        Add<Rigidbody>(rat);
        Add<Collider>(rat);
        Add<AudioSource>(rat);
        Add<RatAnimatorController>(rat);
        Add<RatController>(rat);
        Add<RatAnimator>(rat, ("anim", Add<Animator>(rat)));

        // Ground, on layer 8
        var ground = Make("Ground", tag: "Ground");
        ground.layer = 8;
        Add<Collider>(ground);

        // Two foods, one hidden item template and six spawn points
        var foods = new[] { Make("Food", false), Make("Food", false) };
        foreach (var food in foods)
            Add<PickableItem>(food, ("_audioClips", new[] { Asset<AudioClip>("Crunch") }));
        var item = Make("Item", false);
        Add<DestroyableItem>(item, ("_audioClips", new[] { Asset<AudioClip>("Crash") }));
        var points = Enumerable.Range(0, 6).Select(i => Make("SpawnPoint" + i)).ToArray();
        for (int i = 0; i < points.Length; i++)
            points[i].transform.position = new Vector3(i * 2, 1, 5);
        Add<Generator>(Make("Generator"), ("_objectsFood", foods), ("_objectsItems", new[] { item }), ("_spawnPoints", points));

        // Goals, with their counters hidden
        Add<ScoreManager>(Make("ScoreManager"), ("textFood", MakeText("TextFood", false)), ("textItems", MakeText("TextItems", false)),
            ("scoreFoodGoal", 3), ("scoreItemsGoal", 2));

        // Countdown, with its tick
        var timer = Make("TimeManager");
        Add<AudioSource>(timer, ("clip", Asset<AudioClip>("Tick")));
        Add<TimeManager>(timer, ("textTimer", MakeText("TextTimer")), ("_currCountdownValue", 30));

        // Win and lose, on the end panel; the level's reward is the next level
        var panelPause = Make("PanelPause", false);
        int.TryParse(new string(levelName.Where(char.IsDigit).ToArray()), out int levelNumber);
        Add<WinLoseManager>(Make("WinLoseManager"), ("panelGame", Make("PanelGame")), ("panelPause", panelPause),
            ("textStatus", MakeText("TextStatus")), ("imageStatus", Add<Image>(Make("ImageStatus"))),
            ("spriteWin", Asset<Sprite>("Win")), ("spriteLose", Asset<Sprite>("Lose")), ("_unlockLevel", levelNumber + 1));

        // Pause, with the controls and loading panel
        Add<PauseController>(Make("PauseController"), ("playerControlls", Make("Controls")), ("panelPause", panelPause),
            ("panelLoading", Make("PanelLoading", false)), ("textLoading", Make("TextLoading")));
        AddMusic();
    }

    // Background music with two clips
    private static void AddMusic()
    {
        var music = Make("Music");
        Add<AudioSource>(music);
        Add<MusicManager>(music, ("musicArray", new[] { Asset<AudioClip>("Theme1"), Asset<AudioClip>("Theme2") }));
    }

    // A new object of the scene
    private static GameObject Make(string name, bool active = true, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.SetActive(active);
        return gameObject;
    }

    private static Text MakeText(string name, bool active = true) => Add<Text>(Make(name, active));

    // Art and sound are blank placeholders, named
    private static T Asset<T>(string name) where T : Object, new() => new T { name = name };

    // A component with its serialized fields filled, private ones too
    private static T Add<T>(GameObject gameObject, params (string field, object value)[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        foreach (var (field, value) in fields)
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
