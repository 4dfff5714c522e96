using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Interactive buttons in main menu
/// </summary>
public class MainMenuController : MonoBehaviour
{
    // Menu Panels
    public GameObject panelMainMenu;
    public GameObject panelLevelSelect;
    /// <summary>
    /// ButtonPlayLevel shows this panel just before the async load starts. Nothing here hides it
    /// again; the loaded scene replaces it.
    /// </summary>
    public GameObject panelLoading;
    /// <summary>
    /// AnimationLoading scales this every second while a level loads.
    /// </summary>
    public GameObject textLoad;

    // Main title
    public Text textRatSimulator;

    // For clearing opened levels and gather preferences from PlayerPrefs
    public bool clearPrfs;

    // Last level opened
    private int openLevel = 1;

    // Appodeal initializer
    private string appKey = "YOUR_APPODEAL_APP_KEY";

    // Start is called before first frame
    private void Start()
    {
        // Shake Title animation
        StartCoroutine(AnimationShake());

        // Clear player preferences or not
        CheckPrefs();

        // Disable flury
        AppodealAds.Unity.Api.Appodeal.disableNetwork("flurry");

        // Firebase analytics
        Analytics.instance.LogEvent("Start");

        // Appodeal initialize ads
        AppodealAds.Unity.Api.Appodeal.initialize(appKey, 135);

        // Banner ads
        AppodealAds.Unity.Api.Appodeal.show(8);
    }

    // Clear player preferences or not
    private void CheckPrefs()
    {
        // If there is preference 
        if (clearPrfs)
        {
            // delete open levels in current game
            PlayerPrefs.DeleteAll();
        }
    }

    // Title animation
    private IEnumerator AnimationShake()
    {
        // Title rotation animation
        iTween.RotateBy(
            textRatSimulator.gameObject,
            iTween.Hash(
                "easetype",
                iTween.EaseType.easeInOutBack,
                "speed",
                50
           ));

        // Repeat every second
        yield return new WaitForSeconds(1f);
        // Each pass starts a fresh coroutine after a one-second wait, so the shake repeats for as
        // long as this object lives. WaitForSeconds uses scaled time, so the loop halts while
        // timeScale is 0.
        StartCoroutine(AnimationShake());
    }

    #region MenuButtons
    // "Level" button
    public void ButtonLevels()
    {
        // switch menu
        panelMainMenu.SetActive(false);
        // Only one of the two panels is active at a time, and ButtonMainMenu sets the reverse
        // pair.
        panelLevelSelect.SetActive(true);
    }

    // "return to main menu" button
    public void ButtonMainMenu()
    {
        // switch menu
        panelMainMenu.SetActive(true);
        panelLevelSelect.SetActive(false);
    }

    // "Rate" button
    public void ButtonRate()
    {
        // FireBase Analytics
        Analytics.instance.LogEvent("Rate", "Menu");

        // Open Rate 
        Application.OpenURL("market://details?id=" + Application.identifier);

        // FireBase Analytics
        Analytics.instance.LogEvent("Rate", "Back To Game");
    }

    // "More Games" button
    public void ButtonMoreGames(string gameBundleId)
    {
        // FireBase Analytics And transition
        Analytics.instance.LogEvent("More Games", gameBundleId);

        //  Start transition to app
        Application.OpenURL("market://details?id=" + gameBundleId);
    }

    // "Social" button
    public void ButtonSocial()
    {
        // FireBase Analytics And transition
        Analytics.instance.LogEvent("Social", "VK");

        //  Start transition to app
        Application.OpenURL("https://social.example/ratgame");
    }
    #endregion

    #region LevelButtons

    // "Play Level button"
    public void ButtonPlayLevel(string levelName)
    {
        // Activate transition panel
        panelLoading.SetActive(true);

        // Animate loading text
        StartCoroutine(AnimationLoading());

        // Show ads
        ShowAds();

        // close banner
        AppodealAds.Unity.Api.Appodeal.hide(8);

        // Load Scene
        SceneManager.LoadSceneAsync(levelName);
    }

    // for testing
    public void ButtonSettings()
    {
        // Open every level
        openLevel = openLevel + 1;

        // Save opened level in preferences
        PlayerPrefs.SetInt("LevelUnlocked", openLevel);

        // Debug opened level
        Debug.Log("Opened level " + openLevel);
    }

    // "Quit" Button
    public void ButtonQuit()
    {
        // Close application
        Application.Quit();
    }

    // "Ads" Button
    public void ButtonAds()
    {
        // Show Ads 2
        ShowAds();
    }
    #endregion

    #region UI Functions

    // Loading indication
    private IEnumerator AnimationLoading()
    {
        // Visual indicator on loading text
        iTweenExtensions.PunchScale(textLoad, new Vector3(0.3f, 0.3f, 0.3f), 1.0f, 0f);

        // Repeat every second
        yield return new WaitForSeconds(1f);
        // This is the same self-restarting loop as the title shake. It keeps pulsing the loading
        // text until the scene switch destroys this object.
        StartCoroutine(AnimationLoading());
    }
    #endregion

    // Show Ads 2
    private void ShowAds()
    {
        //Appodeal Ads
        #region Interstitial Ads

        // FireBase Analytics
        Analytics.instance.LogEvent("Ads");

        // Appodeal Interstitial Ads
        AppodealAds.Unity.Api.Appodeal.show(131);
        #endregion
    }
}
