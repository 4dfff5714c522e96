/*
 * Plays the game through on the console: menu, level select, then Level1 with running, a jump,
 * three foods and the item hits. It prints the counters, the saved unlock and, back on the menu,
 * the level buttons again. Input and contacts are handed in by hand, and frames are run after each
 * load.
 */
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part, loads the main menu and plays the first level through
/// </summary>
public static class Program
{
    public static void Main()
    {
        // The app's identifier, and the scenes built as they load
        Application.identifier = "com.example.ratgame";
        // Hooked before the first load, or the scenes come up empty.
        SceneManager.sceneLoaded += Scenes.Build;

        Step("Main menu starts");
        SceneManager.LoadSceneAsync("MainMenu");
        // 55 frames; the menu is built at the end of the first.
        Engine.Run(1.1f);

        Step("Levels");
        Object.FindObjectOfType<MainMenuController>().ButtonLevels();
        PrintLevels();

        Step("Play Level1");
        Object.FindObjectOfType<MainMenuController>().ButtonPlayLevel("Level1");
        Engine.Run(0.1f);

        Step("Run held and Horizontal turned for a second");
        var rat = GameObject.Find("Rat");
        CnInputManager.SetButton("Run", true);
        CnInputManager.SetAxis("Horizontal", 0.5f);
        Engine.Run(1);
        CnInputManager.SetButton("Run", false);
        CnInputManager.SetAxis("Horizontal", 0);
        Debug.Log("Rat at " + rat.transform.position + ", turned " + rat.transform.eulerAngles.y + " degrees");

        Step("Jump while grounded");
        var ground = new Collision(GameObject.Find("Ground").GetComponent<Collider>());
        rat.SendMessage("OnCollisionStay", ground);
        CnInputManager.SetButton("Jump", true);
        // Two frames; only the first reads as the jump's press.
        Engine.Run(0.04f);
        CnInputManager.SetButton("Jump", false);
        Debug.Log("Rat velocity " + rat.GetComponent<Rigidbody>().velocity);

        Step("The rat eats three foods");
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("Food").SendMessage("OnTriggerEnter", rat.GetComponent<Collider>());
            Engine.Frame();
        }

        Step("Each item hits the ground");
        // Find sees only active objects, so the loop ends as each hit item is deactivated.
        while (GameObject.Find("Item(Clone)") is GameObject item)
            item.SendMessage("OnCollisionEnter", ground);

        Step("Result");
        // The counters start hidden; one not shown by now gives null from Find.
        foreach (var name in new[] { "TextFood", "TextItems", "TextStatus" })
            Debug.Log(name + ": " + GameObject.Find(name).GetComponent<Text>().text);
        Debug.Log("LevelUnlocked " + PlayerPrefs.GetInt("LevelUnlocked", 1));

        Step("Main menu from the end panel");
        Object.FindObjectOfType<PauseController>().ButtonMainMenu();
        Engine.Run(0.1f);

        Step("Levels");
        Object.FindObjectOfType<MainMenuController>().ButtonLevels();
        // PlayerPrefs outlive the scene change, so the level's saved unlock shows here.
        PrintLevels();
    }

    // Heading of a step
    private static void Step(string title) => Debug.Log("\n== " + title);

    // Each level button, open or locked
    private static void PrintLevels()
    {
        for (int i = 1; i <= 3; i++)
        {
            // Find checks only the button's own active flag, so the buttons are found though their
            // panel starts hidden.
            var button = GameObject.Find("ButtonLevel" + i);
            Debug.Log(button.name + (button.GetComponent<Button>().interactable ? " open" : " locked") + ", sprite " + button.GetComponent<Image>().sprite.name);
        }
    }
}
