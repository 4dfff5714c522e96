using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the main menu does
/// </summary>
public class MenuTests : SceneTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test reloads the scene and resets the
    /// shared static state.
    /// </summary>
    public MenuTests() => Load("MainMenu");

    private static MainMenuController Menu => Find<MainMenuController>();

    [Theory]
    [InlineData(true, 1)]
    [InlineData(false, 3)]
    public void StartShakesTheTitleSetsUpAdsAndClearsPrefsWhenAsked(bool clearPrfs, int levelUnlocked)
    {
        // With clearPrfs true, the start run deletes this saved 3 and GetInt falls back to its
        // default of 1; otherwise the 3 survives.
        PlayerPrefs.SetInt("LevelUnlocked", 3);
        Menu.clearPrfs = clearPrfs;
        // 1.5 seconds of frames lets the start code run and print two title rotations.
        Engine.Run(1.5f);
        Assert.Equal(levelUnlocked, PlayerPrefs.GetInt("LevelUnlocked", 1));
        Assert.Equal(2, Count("iTween.RotateBy Title"));
        // Skip(1) passes over the first printed line, so only the four ad and analytics calls
        // after it are compared, in order.
        Assert.Equal(new[] { "Appodeal.disableNetwork(flurry)", "FirebaseAnalytics.LogEvent(Start)", "Appodeal.initialize(135)", "Appodeal.show(8)" },
            Lines().Skip(1).Take(4));
    }

    [Fact]
    public void LevelsAndMainMenuSwapThePanels()
    {
        Menu.ButtonLevels();
        Assert.Equal((false, true), (Menu.panelMainMenu.activeSelf, Menu.panelLevelSelect.activeSelf));
        Menu.ButtonMainMenu();
        Assert.Equal((true, false), (Menu.panelMainMenu.activeSelf, Menu.panelLevelSelect.activeSelf));
    }

    [Fact]
    public void LevelSelectLocksTheLevelsFromLevelUnlockedOnEachTimeItOpens()
    {
        // One frame lets the menu's start code run before the pref is set, so the lock state comes
        // from the later ButtonLevels calls.
        Engine.Frame();
        PlayerPrefs.SetInt("LevelUnlocked", 2);
        Menu.ButtonLevels();
        Assert.Equal(new[] { "ButtonLevel1 True", "ButtonLevel2 True", "Lock False" }, Levels());
        Menu.ButtonMainMenu();
        PlayerPrefs.SetInt("LevelUnlocked", 1);
        Menu.ButtonLevels();
        // With LevelUnlocked at 1, only the first button keeps its sprite and stays pressable,
        // while levels 2 and 3 show Lock and are disabled.
        Assert.Equal(new[] { "ButtonLevel1 True", "Lock False", "Lock False" }, Levels());
    }

    // Each level button's sprite and whether it can be pressed
    private static string[] Levels() => Enumerable.Range(1, 3).Select(i => Find("ButtonLevel" + i))
        .Select(b => b.GetComponent<Image>().sprite.name + " " + b.GetComponent<Button>().interactable).ToArray();

    [Fact]
    public void PlayLevelShowsLoadingAndAnInterstitialThenLoadsTheLevel()
    {
        Menu.ButtonPlayLevel("Level2");
        Assert.True(Menu.panelLoading.activeSelf);
        // Splitting on " (" drops any trailing parenthesised part, so only the call names are
        // compared.
        Assert.Equal(new[] { "iTween.PunchScale TextLoading", "FirebaseAnalytics.LogEvent(Ads)", "Appodeal.show(131)", "Appodeal.hide(8)" },
            Lines().Take(4).Select(l => l.Split(" (")[0]));
        // The level loads on the next frame, so the active scene is checked only after it.
        Engine.Frame();
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void RateMoreGamesAndSocialLogTheirEventsAndOpenTheirAddresses()
    {
        // Rate builds its store address from this identifier, which makes the expected URL fixed.
        Application.identifier = "com.test.rat";
        Menu.ButtonRate();
        Menu.ButtonMoreGames("com.test.other");
        Menu.ButtonSocial();
        Assert.Equal(new[]
        {
            "FirebaseAnalytics.LogEvent(Rate, value=Menu)", "Application.OpenURL market://details?id=com.test.rat",
            "FirebaseAnalytics.LogEvent(Rate, value=Back To Game)",
            "FirebaseAnalytics.LogEvent(More Games, value=com.test.other)", "Application.OpenURL market://details?id=com.test.other",
            "FirebaseAnalytics.LogEvent(Social, value=VK)", "Application.OpenURL https://social.example/ratgame",
        }, Lines());
    }

    [Fact]
    public void SettingsRaisesLevelUnlockedByOneEachPress()
    {
        Menu.ButtonSettings();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked", 1));
        Menu.ButtonSettings();
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked", 1));
    }

    [Fact]
    public void QuitEndsTheFrameLoop()
    {
        // After quit, a second of running must advance no frames, so frameCount stays unchanged.
        Menu.ButtonQuit();
        int frame = Time.frameCount;
        Engine.Run(1);
        Assert.Equal(frame, Time.frameCount);
    }

    [Fact]
    public void AdsButtonLogsAndShowsAnInterstitial()
    {
        Menu.ButtonAds();
        Assert.Equal(new[] { "FirebaseAnalytics.LogEvent(Ads)", "Appodeal.show(131)" }, Lines());
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public void ChristmasPanelShowsThePresentsOnceSavedAndRepeatsItsAnimations(int status, bool saved)
    {
        PlayerPrefs.SetInt("ChristmasStatus", status);
        // 4.5 seconds is long enough for the repeating animations to print two shakes and five
        // punch-scales.
        Engine.Run(4.5f);
        var christmas = Find<MenuChristmasController>();
        Assert.Equal(saved, christmas.presents.activeSelf);
        Assert.Equal(saved, christmas.textChristmas.text == "Presents Saved! \n Happy Hollidays!");
        Assert.Equal(2, Count("iTween.ShakeRotation TextChristmas"));
        Assert.Equal(5, Count("iTween.PunchScale ButtonChristmas"));
    }

    [Fact]
    public void MusicPlaysARandomClipOfItsList()
    {
        // The clip is checked after the first frame, once the music has started.
        Engine.Frame();
        var music = Find<MusicManager>();
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Assert.Contains(music.GetComponent<AudioSource>().clip, music.musicArray);
    }
}
