using System;
using System.IO;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a freshly loaded scene, as the example builds it, and reads what was printed
/// </summary>
public abstract class SceneTest
{
    // What the scripts and stand-ins printed since the load
    protected readonly StringWriter Output = new StringWriter();

    // Builds the scene with the engine's static state reset; its scripts start at the next frame
    protected void Load(string sceneName)
    {
        SceneManager.sceneLoaded -= Scenes.Build;
        SceneManager.sceneLoaded += Scenes.Build;
        Engine.quitting = false;
        SceneManager.LoadSceneAsync(sceneName);
        Engine.Frame();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        CnInputManager.SetButton("Run", false);
        CnInputManager.SetButton("Jump", false);
        CnInputManager.SetAxis("Horizontal", 0);
        Console.SetOut(Output);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    protected string[] Lines() => Output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    protected int Count(string line) => Array.FindAll(Lines(), l => l.StartsWith(line)).Length;
}
