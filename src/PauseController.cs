using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Game Pause on button click
/// </summary>
public class PauseController : MonoBehaviour
{
    // Controller components
    public GameObject playerControlls;

    // Panel components
    public GameObject panelPause;
    public GameObject panelLoading;

    // Loading text component
    public GameObject textLoading;

    // Pause controller function
    public void Pause(bool pause)
    {
        // If you're on pause
        if (pause)
        {
            // Game time stop
            Time.timeScale = 0;
            // The banner is shown only while paused and is hidden again on resume.
            AppodealAds.Unity.Api.Appodeal.show(8);
        }

        // if its not pause
        else
        {
            // Normal time
            Time.timeScale = 1;
            AppodealAds.Unity.Api.Appodeal.hide(8);
        }
        // Activation panels
        playerControlls.SetActive(!pause);
        // Controls are hidden while paused so touch input cannot move the rat.
        panelPause.SetActive(pause);
    }

    // Restart button
    public void ButtonRestart()
    {
        // Loading level
        Loading();

        // Show ads
        ShowAds();

        // close banner
        AppodealAds.Unity.Api.Appodeal.hide(8);
        // load level
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().name);
    }

    // Main menu button
    public void ButtonMainMenu()
    {
        // Loading main menu
        Loading();

        // Show ads
        ShowAds();

        // load level
        SceneManager.LoadSceneAsync("MainMenu");
    }

    // Animate loading
    private void Loading()
    {
        // Game time normalize
        Time.timeScale = 1;

        // Activate loading panel
        panelLoading.SetActive(true);

        // Animate text
        StartCoroutine(AnimationLoading());
    }

    // On text animation
    private IEnumerator AnimationLoading()
    {
        // Loading text 
        iTweenExtensions.PunchScale(textLoading, new Vector3(0.3f, 0.3f, 0.3f), 1.0f, 0f);

        // Repeast every second
        yield return new WaitForSeconds(1f);
        // This relies on Loading having set timeScale to 1 first. WaitForSeconds uses scaled time
        // and would stall after a pause or game end, and timeScale also carries into the loaded
        // scene.
        StartCoroutine(AnimationLoading());
    }

    // Ads function
    private void ShowAds()
    {
        // FireBase Analytics
        Analytics.instance.LogEvent("Ads");

        // Appodeal Interstitial Ads
        AppodealAds.Unity.Api.Appodeal.show(131);
    }
}
