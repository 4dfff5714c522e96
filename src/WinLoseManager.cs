using UnityEngine;
using UnityEngine.UI;

public class WinLoseManager : MonoBehaviour
{
    // Game Panel
    public GameObject panelGame;
    // Pause Panel
    public GameObject panelPause;

    // Status "text"
    public Text textStatus;

    // Status "image"
    public Image imageStatus;

    // Win flag
    public Sprite spriteWin;
    // Lose flag
    public Sprite spriteLose;

    // Reward for completing this level
    [SerializeField]
    private int _unlockLevel = 1;

    // Last unlocked level
    private int _currentOpenedLevel = 1;

    /// <summary>
    /// With no saved value the default is one below _unlockLevel, so the first win on a fresh
    /// install always saves the unlock.
    /// </summary>
    private void Start()
    {
        // Initialize
        _currentOpenedLevel = PlayerPrefs.GetInt("LevelUnlocked", _unlockLevel - 1);
    }

    // Win
    public void Win()
    {
        // This only ever raises LevelUnlocked. Winning an earlier level while a later one is open
        // leaves the saved value alone.
        if (_currentOpenedLevel < _unlockLevel)
        {
            //  Unlock new level
            PlayerPrefs.SetInt("LevelUnlocked", _unlockLevel);
        }
        // Christmas special

        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "LevelBonus")
        {
            PlayerPrefs.SetInt("ChristmasStatus", 1);
        }

        // Flags
        textStatus.text = "Victory!";
        imageStatus.sprite = spriteWin;

        // FinishGame shows panelPause as the end screen and sets timeScale to 0, which also halts
        // the countdown.
        FinishGame();
    }

    // Lose
    public void Lose()
    {
        // Lose conditions applying
        textStatus.color = Color.red;
        textStatus.text = "Lose!";
        imageStatus.sprite = spriteLose;

        // End game 
        FinishGame();
    }

    // End game
    public void FinishGame()
    {
        panelGame.SetActive(false);
        panelPause.SetActive(true);

        // Finish Game
        Time.timeScale = 0;
    }

    // Open Ads
    private void ShowAds()
    {
        // FireBase Analytics
        Analytics.instance.LogEvent("Ads");

        // Appodeal Interstitial Ads
        AppodealAds.Unity.Api.Appodeal.show(131);
    }
}
