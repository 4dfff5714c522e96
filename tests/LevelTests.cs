/*
 * Checks Level1's play on a freshly loaded level per test: frames run through Engine, joystick
 * input goes through CnInputManager and contacts are handed in with SendMessage. The tests then
 * read the counters' text, animator values, saved PlayerPrefs, Time.timeScale and the printed ad
 * and analytics calls. Engine.Run(s) runs s / 0.02 frames, rounded, and a press counts from the
 * frame after SetButton.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What a level does, on Level1: three foods and two items to win, thirty seconds
/// </summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each starts from its own Level1 load.
    /// </summary>
    public LevelTests() => Load("Level1");

    /// <summary>
    /// Looked up on each use, so they follow a reload such as the ones in the spawn point test.
    /// </summary>
    private static GameObject Rat => Find("Rat");
    private static Animator Animator => Rat.GetComponent<Animator>();
    /// <summary>
    /// The Ground object carries tag Ground and layer 8, the partner the rat's footing and the
    /// items' breaking accept in these tests.
    /// </summary>
    private static Collision Ground => new Collision(Find("Ground").GetComponent<Collider>());

    // The rat touches the food shown; the next food starts
    private static void Eat()
    {
        Find("Food").SendMessage("OnTriggerEnter", Rat.GetComponent<Collider>());
        // The frame after a bite puts the next food in place before the next lookup.
        Engine.Frame();
    }

    // Both items of the level hit the ground
    private static void KnockAllItemsDown()
    {
        // Two is the level's item goal; each hit item goes inactive, so Find reaches the next.
        for (int i = 0; i < 2; i++)
            Find("Item(Clone)").SendMessage("OnCollisionEnter", Ground);
    }

    [Fact]
    public void RunMovesTheRatForwardAndHorizontalTurnsIt()
    {
        Engine.Frame();
        CnInputManager.SetButton("Run", true);
        CnInputManager.SetAxis("Horizontal", 0.5f);
        Engine.Run(1);
        // The 50 frames of Run(1) end at 125 degrees; the third argument is the decimal places
        // compared.
        Assert.Equal(125, Rat.transform.eulerAngles.y, 3);
        Assert.Equal("(3.56, 0.00, 1.96)", Rat.transform.position.ToString());
        Assert.Equal(1, Animator.GetFloat("Forward"), 3);
        Assert.Equal(0.5, Animator.GetFloat("Turn"), 3);
    }

    [Fact]
    public void JumpFromTheGroundGivesOneImpulseAndLeavingTheGroundClearsOnGround()
    {
        Engine.Frame();
        Rat.SendMessage("OnCollisionStay", Ground);
        Assert.True(Animator.GetBool("OnGround"));
        CnInputManager.SetButton("Jump", true);
        // Ten frames with Jump held still give a single impulse of 5 (mass 1), since the press
        // reads only in its first frame.
        Engine.Run(0.2f);
        Assert.Equal(5, Rat.GetComponent<Rigidbody>().velocity.y);
        Rat.SendMessage("OnCollisionExit", Ground);
        Assert.False(Animator.GetBool("OnGround"));
    }

    [Fact]
    public void JumpOffLayer8OrPressedInTheAirIsNotKeptForTheLanding()
    {
        Engine.Frame();
        // A contact with the rat's own collider, not layer 8, leaves it off the ground.
        Rat.SendMessage("OnCollisionStay", new Collision(Rat.GetComponent<Collider>()));
        Assert.False(Animator.GetBool("OnGround"));
        CnInputManager.SetButton("Jump", true);
        // This frame is the press frame, spent in the air.
        Engine.Frame();
        Rat.SendMessage("OnCollisionStay", Ground);
        Engine.Run(0.2f);
        // Landing after the press frame jumps nothing, so velocity stays 0.
        Assert.Equal(0, Rat.GetComponent<Rigidbody>().velocity.y);
    }

    [Fact]
    public void SetMoveSpeedSetsTheAnimatorsSpeed()
    {
        Rat.GetComponent<RatAnimator>().SetMoveSpeed(0.7f);
        Assert.Equal(0.7f, Animator.GetFloat("Speed"));
    }

    [Fact]
    public void FoodSpinsAndTheRatEatingItPlaysASoundScoresAndSpawnsTheNext()
    {
        Find<ScoreManager>().scoreItemsGoal = 0;
        Engine.Run(0.04f);
        var food = Find("Food").transform;
        float angle = food.eulerAngles.y;
        var position = food.position;
        // One frame turns the food by 3 degrees.
        Engine.Frame();
        Assert.Equal(angle + 3, food.eulerAngles.y);
        Eat();
        Assert.Equal("Crunch", Rat.GetComponent<AudioSource>().clip.name);
        Assert.True(Rat.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("-1/3 eaten!", TextOf("TextFood"));
        Assert.NotEqual(position, Find("Food").transform.position);
    }

    [Fact]
    public void ItemsStandAtSpawnPointsTheyDisableAndScoreWhenTheyHitTheGround()
    {
        var points = Enumerable.Range(0, 6).Select(i => Find("SpawnPoint" + i)).ToArray();
        // Two frames: two of the six points take the items and go inactive.
        Engine.Run(0.04f);
        var used = points.Where(p => !p.activeSelf).Select(p => p.transform.position).ToList();
        Assert.Equal(2, used.Count);
        for (int hit = 1; hit <= 2; hit++)
        {
            var item = Find("Item(Clone)");
            Assert.Contains(item.transform.position, used);
            item.SendMessage("OnCollisionEnter", Ground);
            Assert.False(item.activeSelf);
            Assert.Equal("-" + hit + "/2 destroyed!", TextOf("TextItems"));
            Assert.Equal("Crash", Rat.GetComponent<AudioSource>().clip.name);
        }
    }

    [Fact]
    public void OnlyThePlayerEatsAndOnlyTheGroundBreaksAnItem()
    {
        Engine.Run(0.04f);
        // Wrong partners: the ground's collider in the food trigger and the rat hitting the item
        // score nothing.
        Find("Food").SendMessage("OnTriggerEnter", Find("Ground").GetComponent<Collider>());
        var item = Find("Item(Clone)");
        item.SendMessage("OnCollisionEnter", new Collision(Rat.GetComponent<Collider>()));
        Assert.Equal("-0/3 eaten!", TextOf("TextFood"));
        Assert.Equal("-0/2 destroyed!", TextOf("TextItems"));
        Assert.True(item.activeSelf);
    }

    [Fact]
    public void NoSpawnPointServesTwiceInARowAndItemsTakeOnlyActivePoints()
    {
        // Spawn points are chosen at random, so the checks run over five fresh loads.
        for (int run = 0; run < 5; run++)
        {
            Load("Level1");
            var active = new[] { 0, 4, 5 }.Select(i => Find("SpawnPoint" + i).transform.position).ToList();
            for (int i = 1; i <= 3; i++)
                Find("SpawnPoint" + i).SetActive(false);
            // A goal of 100 keeps the ten bites below from ending the level.
            Find<ScoreManager>().scoreFoodGoal = 100;
            Engine.Run(0.04f);
            Assert.Null(Find("Item"));
            var last = Find("Food").transform.position;
            // Items are walked by deactivating each one; last ends as the last item's point, so
            // the first food must avoid it too.
            while (Find("Item(Clone)") is GameObject item)
            {
                Assert.Contains(last = item.transform.position, active);
                item.SetActive(false);
            }
            for (int i = 0; i < 10; i++)
            {
                Eat();
                Assert.NotEqual(last, last = Find("Food").transform.position);
            }
        }
        // Fewer active points than items: the items left over are not placed
        Load("Level1");
        var only = Find("SpawnPoint0").transform.position;
        for (int i = 1; i <= 5; i++)
            Find("SpawnPoint" + i).SetActive(false);
        Engine.Run(0.04f);
        Assert.Equal(only, Find("Item(Clone)").transform.position);
        Find("Item(Clone)").SetActive(false);
        Assert.Null(Find("Item(Clone)"));
    }

    [Fact]
    public void MeetingEveryGoalWinsUnlocksTheNextLevelAndStopsTime()
    {
        Engine.Run(0.04f);
        Assert.Equal("-0/3 eaten!", TextOf("TextFood"));
        Assert.Equal("-0/2 destroyed!", TextOf("TextItems"));
        for (int i = 0; i < 3; i++)
            Eat();
        // Three foods alone do not end the level: the pause panel stays hidden until the items are
        // down.
        Assert.Null(Find("PanelPause"));
        KnockAllItemsDown();
        Assert.Equal("Victory!", TextOf("TextStatus"));
        Assert.Equal("Win", Find("ImageStatus").GetComponent<Image>().sprite.name);
        Assert.Null(Find("PanelGame"));
        Assert.NotNull(Find("PanelPause"));
        Assert.Equal(0, Time.timeScale);
        // Level1's unlock is its digits plus one: 1 + 1 = 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelUnlocked", 1));
    }

    [Fact]
    public void AGoalOfZeroKeepsItsCounterHiddenAndAsksNothing()
    {
        Find<ScoreManager>().scoreFoodGoal = 0;
        Engine.Run(0.04f);
        Assert.Null(Find("TextFood"));
        // With a food goal of 0 no food is shown, and the two items alone win.
        Assert.Null(Find("Food"));
        KnockAllItemsDown();
        Assert.Equal("Victory!", TextOf("TextStatus"));
    }

    [Theory]
    [InlineData("Level1", 5, 0)]
    [InlineData("LevelBonus", 0, 1)]
    public void AWinNeverLowersLevelUnlockedAndOnlyLevelBonusSavesChristmas(string level, int unlocked, int christmasStatus)
    {
        Load(level);
        PlayerPrefs.SetInt("LevelUnlocked", unlocked);
        Engine.Frame();
        Find<WinLoseManager>().Win();
        // Level1 unlocks 2, below the saved 5, which is kept; LevelBonus has no digits, so its
        // number parses as 0 and its unlock is 1, raising the saved 0.
        Assert.Equal(unlocked == 0 ? 1 : unlocked, PlayerPrefs.GetInt("LevelUnlocked", 1));
        Assert.Equal(christmasStatus, PlayerPrefs.GetInt("ChristmasStatus", 0));
    }

    [Fact]
    public void CountdownTicksRedFromTenAndLosesAtZero()
    {
        Engine.Frame();
        var timer = Find("TextTimer").GetComponent<Text>();
        var tick = Find("TimeManager").GetComponent<AudioSource>();
        // 950 frames after the first: 19 s off 30 leaves 11, not yet red and no tick.
        Engine.Run(19);
        Assert.Equal(("Time Left: 11", false, false), (timer.text, timer.color.Equals(Color.red), tick.isPlaying));
        Engine.Run(1);
        Assert.Equal(("Time Left: 10", true, true), (timer.text, timer.color.Equals(Color.red), tick.isPlaying));
        Engine.Run(10);
        Assert.Equal("Lose!", TextOf("TextStatus"));
        Assert.Equal(Color.red, Find("TextStatus").GetComponent<Text>().color);
        Assert.Equal("Lose", Find("ImageStatus").GetComponent<Image>().sprite.name);
        Assert.NotNull(Find("PanelPause"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CountdownHaltsWhilePausedAndAfterAWin()
    {
        // 51 frames, just past one second: 30 counts down to 29.
        Engine.Run(1.02f);
        Assert.Equal("Time Left: 29", TextOf("TextTimer"));
        // Time scale 0 makes Time.deltaTime 0, so the engine's scaled clock and any WaitForSeconds
        // stand still.
        Find<PauseController>().Pause(true);
        Engine.Run(5);
        Assert.Equal("Time Left: 29", TextOf("TextTimer"));
        Find<PauseController>().Pause(false);
        // A win stops time as well, so the count stays at 29.
        Find<WinLoseManager>().Win();
        Engine.Run(5);
        Assert.Equal("Time Left: 29", TextOf("TextTimer"));
    }

    [Fact]
    public void PauseStopsTimeAndSwapsControlsForThePausePanelAndBanner()
    {
        var pause = Find<PauseController>();
        pause.Pause(true);
        Assert.Equal((0f, false, true), (Time.timeScale, pause.playerControlls.activeSelf, pause.panelPause.activeSelf));
        pause.Pause(false);
        Assert.Equal((1f, true, false), (Time.timeScale, pause.playerControlls.activeSelf, pause.panelPause.activeSelf));
        // The banner is shown on pause and hidden on resume, in that order.
        Assert.Equal(new[] { "Appodeal.show(8)", "Appodeal.hide(8)" }, Lines());
    }

    [Theory]
    [InlineData("ButtonRestart", "Level1")]
    [InlineData("ButtonMainMenu", "MainMenu")]
    public void RestartAndMainMenuRestoreTimeShowLoadingAndAnInterstitialThenLoad(string button, string scene)
    {
        var pause = Find<PauseController>();
        pause.Pause(true);
        // The button method is called by name through reflection, as a press would.
        typeof(PauseController).GetMethod(button).Invoke(pause, null);
        Assert.Equal(1, Time.timeScale);
        Assert.True(pause.panelLoading.activeSelf);
        // The analytics event comes immediately before the interstitial, on the next printed line.
        Assert.Contains("FirebaseAnalytics.LogEvent(Ads)\nAppodeal.show(131)", Output.ToString());
        Engine.Frame();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // The implicit bool is false once the old scene unloads and marks its components dead.
        Assert.False(pause);
    }
}
