/*
 * Drives the game scene through taps, clicks, waits and trigger enter and exit commands, then
 * checks what the scripts leave in the player's info, PlayerPrefs, HUD texts and Time.timeScale.
 * Each test starts a level with StartLevel, sometimes after seeding saved values with Prefs. It
 * then issues commands with Do, whose returned console output the asserts search for sound, log
 * and warning lines. Player and State read the PlayerController and GameManager singletons afresh
 * on every use, so after a scene reload they give the new scene's objects. FinishTutorial and
 * LoseToTheBear are shared sequences that several tests reuse.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene and the rules it rests on.</summary>
public class GameTests : Play
{
    /// <summary>
    /// For objects the test expects to exist; a missing one fails with a null dereference rather
    /// than a clean assertion.
    /// </summary>
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static PlayerController Player => PlayerController.Instance;
    /// <summary>
    /// Read each time rather than cached, so after Next or Restart they refer to the reloaded
    /// scene's instances.
    /// </summary>
    static GameManager.GameState State => GameManager.Instance.gameState;

    static void Prefs(params (string key, int value)[] prefs)
    {
        // Called before StartLevel so the level reads these values when it starts; a repeated key
        // keeps the last value.
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
    }

    /// <summary>Taps to step 10, clicks the profile there, then taps through the last five steps.</summary>
    string FinishTutorial()
    {
        // Nine taps bring the tutorial to step 10, where only the Profile click advances it; both
        // halves' output is joined so callers can look for the bonus sound in either.
        var printed = Do("tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "click Profile");
        // The zero wait runs one more frame after the last tap, so completion has taken effect
        // before the caller asserts.
        return printed + Do("tap", "tap", "tap", "tap", "tap", "wait 0");
    }

    /// <summary>Level 3's captive bear bites the player until health runs out.</summary>
    string LoseToTheBear()
    {
        StartLevel(3);
        // Standing at 40, 0, 40 puts the player by the bear, and twenty seconds of game time are
        // enough for its bites to bring health to zero.
        return Do("move Player 40 0 40", "wait 20");
    }

    // ---- opening the game ----

    [Fact]
    public void GameOpens_LoadsSavedDataSetsMaximaShowsTutorialAndHud()
    {
        // Levels seeded here are health 2, food 1, agility 3 (read back as PENERGY) and water
        // absent, which reads as 0.
        Prefs(("XP", 150), ("PLEVEL", 2), ("xpCurrency", 1234), ("healthLvl", 2), ("foodLvl", 1), ("agilityLvl", 3),
              ("MyAlly", 1), ("MyChildren", 1), ("allyAmount", 2), ("childAmount", 1));
        StartLevel(4, tutorialSeen: false);
        Do("wait 0.1");

        var p = Info;
        // StartLevel(4) leaves LevelEnded at 3, one below the level being played.
        Assert.Equal((3, 150, 2, 1234), (p.LevelEnded, p.XP, p.PLEVEL, p.xpCurrency));
        Assert.Equal((1, 1, 2, 1), (p.MyAlly, p.MyChildren, p.allyAmount, p.childAmount));
        Assert.Equal((2, 1, 0, 3), (p.PHEALTH, p.PFOOD, p.PWATER, p.PENERGY));
        // Each maximum is 100 + 100 × level: health 2 gives 300, food 1 gives 200, water 0 gives
        // 100 and agility 3 gives 400; the next line shows that current values start full.
        Assert.Equal((300f, 200f, 100f, 400f), (Player.healthMax, Player.foodMax, Player.waterMax, Player.energyMax));
        Assert.Equal((300f, 200f, 100f, 400f), (Player.healthCurrent, Player.foodCurrent, Player.waterCurrent, Player.energyCurrent));

        Assert.NotNull(Find("Tutorial"));
        Assert.Equal("Hello! Here is a tutorial how to survive in the blocky world.", TextOf("TutorialMessage"));
        // An unseen tutorial pauses the game with time scale 0 as soon as the level opens.
        Assert.Equal(GameManager.GameState.Pause, State);
        Assert.Equal(0, Time.timeScale);

        Assert.Equal("1234", TextOf("CurrencyText"));
        Assert.Equal("1234", TextOf("Money"));
        Assert.Equal("1234", TextOf("MoneyMirror"));
        // With XP 150 and PLEVEL 2 the bar shows 150 / 600 = 0.25, compared to four decimals.
        Assert.Equal(150f / 600f, Find("XPBar").GetComponent<Image>().fillAmount, 4);
    }

    // ---- tutorial ----

    [Fact]
    public void Tutorial_TappedThroughCompletesResumesAndGivesBonus()
    {
        StartLevel(1, tutorialSeen: false);
        var printed = FinishTutorial();

        Assert.Null(Find("Tutorial"));
        Assert.True(StaticData.TutorialCompleted);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialCompleted"));   // saved now: the prefs were cleared at the start
        Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
        Assert.Equal(GameManager.GameState.Play, State);
        Assert.Equal(1, Time.timeScale);
        // Starting with no saved currency, the bonus leaves xpCurrency at 100000 and the money
        // pref at 100, with the coin sound.
        Assert.Equal(100000, Info.xpCurrency);
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
        Assert.Contains("[Sound] get_goins", printed);

        // Show restarts the tutorial at its first message and pauses again, even after it has been
        // completed.
        Printed(GameManager.Instance.totObj.Show);
        Assert.Equal("Hello! Here is a tutorial how to survive in the blocky world.", TextOf("TutorialMessage"));
        Assert.Equal(GameManager.GameState.Pause, State);
    }

    [Fact]
    public void Tutorial_StepTenWaitsForProfileButtonNotTaps()
    {
        StartLevel(1, tutorialSeen: false);
        Do("tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap", "tap");
        Assert.Equal("Click the avatar to get to the profile.", TextOf("TutorialMessage"));

        // Taps are ignored on this step, and the game stays paused.
        Do("tap", "tap", "tap");
        Assert.Equal("Click the avatar to get to the profile.", TextOf("TutorialMessage"));
        Assert.Equal(GameManager.GameState.Pause, State);

        // Only the Profile click moves on, and it opens the statistics box that the next message
        // points at; after that, taps advance again.
        Do("click Profile");
        Assert.Equal("You can watch the indicators here too.", TextOf("TutorialMessage"));
        Assert.NotNull(Find("StatisticBox"));
        Do("tap");
        Assert.Equal("It is your current mission.", TextOf("TutorialMessage"));
    }

    [Fact]
    public void Tutorial_MoneyBonusGivenOnlyOnce()
    {
        StartLevel(1, tutorialSeen: false);
        FinishTutorial();
        Assert.Equal(100000, Info.xpCurrency);

        // the tutorial again on a replay: no second bonus
        Do("click Pause", "click PauseMenu");
        Assert.Equal(100000, PlayerPrefs.GetInt("xpCurrency"));
        // Clearing tutor brings the tutorial back on the next start, yet the bonus is still
        // withheld, so tutor alone does not gate it.
        PlayerPrefs.SetInt("tutor", 0);
        StartLevel(1, tutorialSeen: false);
        Assert.NotNull(Find("Tutorial"));
        var printed = FinishTutorial();

        Assert.Equal(1, PlayerPrefs.GetInt("tutor"));
        Assert.Equal(100000, Info.xpCurrency);
        Assert.DoesNotContain("[Sound] get_goins", printed);
    }

    // ---- pause ----

    [Fact]
    public void PauseAndResume_StopAndRestartTime()
    {
        StartLevel(1);
        // Pause sets time scale 0 and shows ScreenPause; Resume sets it back to 1 and removes the
        // screen.
        Do("click Pause");
        Assert.Equal(GameManager.GameState.Pause, State);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("ScreenPause"));

        Do("click Resume");
        Assert.Equal(GameManager.GameState.Play, State);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("ScreenPause"));
    }

    [Fact]
    public void ChangeState_WinAndLoseStopTime_UnknownNameWarnsAndChangesNothing()
    {
        StartLevel(1);
        var gm = GameManager.Instance;
        // ChangeState takes the state's name; Win and Lose each stop time.
        gm.ChangeState("Win");
        Assert.Equal((GameManager.GameState.Win, 0f), (gm.gameState, Time.timeScale));
        gm.ChangeState("Lose");
        Assert.Equal((GameManager.GameState.Lose, 0f), (gm.gameState, Time.timeScale));

        // Play first, so the failing call below can be seen to leave Play and scale 1 untouched.
        gm.ChangeState("Play");
        // Names are matched case-sensitively: lowercase pause is unknown and only logs a warning.
        var printed = Printed(() => gm.ChangeState("pause"));
        Assert.Contains("[Warning] STATE NOT FOUND!", printed);
        Assert.Equal((GameManager.GameState.Play, 1f), (gm.gameState, Time.timeScale));
    }

    // ---- winning ----

    [Fact]
    public void Win_RewardsSavesAdvancesAndStopsTime()
    {
        Prefs(("XP", 50), ("xpCurrency", 10));
        StartLevel(3);
        // Level 3 pays 100 × 3 = 300, so XP becomes 50 + 300 = 350 and currency 10 + 300 = 310;
        // both are saved along with LevelEnded 3 and LevelCurrent 4.
        var printed = Do("click CheatWin");

        Assert.Equal((3, 4), (Info.LevelEnded, Info.LevelCurrent));
        Assert.Equal((350, 310), (Info.XP, Info.xpCurrency));
        Assert.Equal("300", TextOf("WinGold"));
        Assert.Contains("[Sound] event", printed);
        Assert.Contains("[Sound] get_goins", printed);
        Assert.Equal(4, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelEnded"));
        Assert.Equal(310, PlayerPrefs.GetInt("xpCurrency"));
        Assert.Equal(350, PlayerPrefs.GetInt("XP"));
        Assert.NotNull(Find("ScreenWin"));
        // The win screen replaces the game screen.
        Assert.Null(Find("ScreenGame"));
        Assert.Equal(GameManager.GameState.Win, State);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Win_OnLastLevelStaysAtFifteen()
    {
        StartLevel(15);
        Do("click CheatWin");
        // On level 15 LevelCurrent does not move past 15, and the payout is 100 × 15 = 1500.
        Assert.Equal((15, 15), (Info.LevelEnded, Info.LevelCurrent));
        Assert.Equal(15, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal("1500", TextOf("WinGold"));
    }

    // ---- losing ----

    [Fact]
    public void Lose_WhenHealthRunsOut()
    {
        var printed = LoseToTheBear();
        // Once health is at or below zero the game logs Lose, plays the event sound, stops time
        // and swaps the game screen for the lose screen.
        Assert.True(Player.healthCurrent <= 0);
        Assert.Contains("[Log] Lose", printed);
        Assert.Contains("[Sound] event", printed);
        Assert.Equal(GameManager.GameState.Lose, State);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("ScreenLose"));
        Assert.Null(Find("ScreenGame"));
    }

    // ---- leaving or replaying ----

    [Fact]
    public void LeaveOrReplay_NextLevelThenMenusWithModesOrLevelList()
    {
        StartLevel(2);
        Do("click CheatWin");
        var gm = GameManager.Instance;
        // Next shows an interstitial and then loads CubeScene_1 with a new GameManager on level 3;
        // the level 2 win paid 200 from a start of zero.
        var printed = Do("click Next");
        Assert.Contains("[Ad] interstitial shown", printed);
        Assert.Equal("CubeScene_1", SceneManager.GetActiveScene().name);
        Assert.NotSame(gm, GameManager.Instance);
        Assert.Equal((3, 200), (Info.LevelCurrent, Info.xpCurrency));
        // Time runs again in the new scene, although the win had stopped it.
        Assert.Equal(1, Time.timeScale);

        // Leaving through the pause menu opens the menu on the mode choice, with time restored.
        Do("click Pause", "click PauseMenu", "wait 0");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("Modes"));
        Assert.Null(Find("Levels"));

        // Leaving from the win screen opens the menu on the level list instead; winning level 3
        // saved LevelCurrent 4.
        Do("click Campaign", "click Level3", "wait 0", "click CheatWin", "click WinMenu", "wait 0");
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Levels"));
        Assert.Null(Find("Modes"));
        Assert.Equal(4, PlayerPrefs.GetInt("LevelCurrent"));
    }

    [Fact]
    public void LevelRestart_TappedTwiceBeforeLoadingSavesAndLoadsOnce()
    {
        LoseToTheBear();
        var gm = GameManager.Instance;
        int saved = gm.playerInfo.xpCurrency;
        var restart = Find("Restart").GetComponent<Button>();

        // Two taps before the load: only the first saves, so the 500 added between them is neither
        // saved nor carried into the reloaded scene.
        restart.onClick.Invoke();
        gm.playerInfo.xpCurrency += 500;  // changed after the first tap: the second must not save it
        restart.onClick.Invoke();
        // The restart load takes effect on the next frame.
        Do("wait 0");

        // The restarted level opens in Play with time running, even though the loss had stopped
        // it.
        Assert.Equal("CubeScene_1", SceneManager.GetActiveScene().name);
        Assert.NotSame(gm, GameManager.Instance);
        Assert.Equal(saved, PlayerPrefs.GetInt("xpCurrency"));
        Assert.Equal(saved, Info.xpCurrency);
        Assert.Equal(GameManager.GameState.Play, State);
        Assert.Equal(1, Time.timeScale);
    }

    // ---- upgrades ----

    [Fact]
    public void Upgrades_ShowPricesAndBuyOneLevel()
    {
        Prefs(("xpCurrency", 1000), ("healthLvl", 2), ("agilityLvl", 1));
        StartLevel(1);
        // The next step's price is 100 + 100 × (0 + 1 + … + current level), and each level slider
        // shows level / 10.
        Do("click Upgrades");

        Assert.Equal("1000", TextOf("UpgradeGold"));
        Assert.Equal("400", TextOf("HealthPrice"));   // 100 + 0 + 100 + 200
        Assert.Equal("200", TextOf("EnergyPrice"));   // 100 + 0 + 100
        Assert.Equal("100", TextOf("WaterPrice"));
        Assert.Equal(0.2f, Find("HealthLevel").GetComponent<Slider>().value, 4);

        // Buying health at level 2 costs 400: 1000 − 400 = 600, the level becomes 3, the next
        // price is 100 + 100 × 6 = 700 and the slider reads 0.3, all saved.
        Do("click UpgradeHealth");
        Assert.Equal((3, 600), (Info.PHEALTH, Info.xpCurrency));
        Assert.Equal("600", TextOf("UpgradeGold"));
        Assert.Equal("700", TextOf("HealthPrice"));
        Assert.Equal(0.3f, Find("HealthLevel").GetComponent<Slider>().value, 4);
        Assert.Equal(3, PlayerPrefs.GetInt("healthLvl"));
        Assert.Equal(600, PlayerPrefs.GetInt("xpCurrency"));
    }

    [Fact]
    public void Upgrades_LastLevelHidesButton_CapAndShortfallChangeNothing()
    {
        Prefs(("xpCurrency", 4650), ("healthLvl", 9));
        StartLevel(1);
        Do("click Upgrades", "click UpgradeHealth");   // 100 + Σ100·i for i ≤ 9 = 4600
        Assert.Equal((10, 50), (Info.PHEALTH, Info.xpCurrency));
        // At level 10 the health upgrade button is removed.
        Assert.Null(Find("UpgradeHealth"));

        Do("click UpgradeEnergy");                      // costs 100, only 50 left
        Assert.Equal((0, 50), (Info.PENERGY, Info.xpCurrency));
        // A refused purchase saves nothing and leaves the energy price at 100.
        Assert.Equal(0, PlayerPrefs.GetInt("agilityLvl"));
        Assert.Equal("100", TextOf("EnergyPrice"));

        // CheatGold sets currency to 100000, so only the level cap can stop IncreaseType(0), the
        // health upgrade here.
        Do("click CheatGold");
        Find("UpgradeBox").GetComponent<UpgradeBox>().IncreaseType(0);  // at level 10
        Assert.Equal((10, 100000), (Info.PHEALTH, Info.xpCurrency));
        Assert.Equal(10, PlayerPrefs.GetInt("healthLvl"));
    }

    [Theory]
    [InlineData(20, false)]
    [InlineData(21, true)]
    public void Upgrades_CritUnlockedFromLevel21(int level, bool unlocked)
    {
        // PLEVEL 20 keeps the lock image and CritDisabled; 21 removes both and shows CritEnabled.
        Prefs(("PLEVEL", level));
        StartLevel(1);
        Do("click Upgrades");
        Assert.Equal(!unlocked, Find("CritLock").GetComponent<Image>().enabled);
        Assert.Equal(unlocked, Find("CritEnabled") != null);
        Assert.Equal(!unlocked, Find("CritDisabled") != null);
    }

    // ---- profile ----

    [Fact]
    public void Profile_ShowsLevelAndCurrentStats()
    {
        Prefs(("PLEVEL", 7), ("healthLvl", 1), ("foodLvl", 2), ("waterLvl", 3));
        StartLevel(1);
        Do("click Profile");

        Assert.NotNull(Find("StatisticBox"));
        Assert.Equal("7", TextOf("StatLevel"));
        // Each stat shows 100 + 100 × its level: health 1 gives 200, energy (agility 0) gives 100,
        // hunger (food 2) gives 300 and water 3 gives 400.
        Assert.Equal("200", TextOf("StatHealth"));
        Assert.Equal("100", TextOf("StatEnergy"));
        Assert.Equal("300", TextOf("StatHunger"));
        Assert.Equal("400", TextOf("StatWater"));
        // With no allies the herd list shows its empty message.
        Assert.Equal("Your flock is empty", TextOf("HerdMessage"));
    }

    // ---- flock ----

    [Fact]
    public void Flock_RecruitBreedMissionAndLeave()
    {
        StartLevel(1);
        // CheatMaxLevel raises the player's level so recruiting is allowed; entering Wolf1's
        // trigger labels the button for recruiting.
        Do("click CheatMaxLevel", "enter Player Wolf1");
        Assert.Equal("Add to Flock", TextOf("FlockButtonLabel"));

        // Recruiting retags Wolf1 as ally, sets MyAlly 1 and allyAmount 2, and hides the button
        // until the ally is touched again.
        Do("click FlockButton");
        var wolf = GameObject.Find("Wolf1");
        Assert.Equal("ally", wolf.tag);
        Assert.True(wolf.GetComponent<allyScript>().isAlly);
        Assert.Equal((1, 2), (Info.MyAlly, Info.allyAmount));
        Assert.Null(Find("FlockButton"));

        Do("wait 0.5");                                // the player's collider is back: the ally is touched again
        Assert.Equal("Make baby", TextOf("FlockButtonLabel"));
        // Breeding spawns WolfCub(Clone) about (2, 0, 2) from the ally, marks the cub and the
        // ally, and shows FadeLove for about two seconds.
        Do("click FlockButton");
        Assert.Equal((1, 2), (Info.MyChildren, Info.childAmount));
        var cub = Find("WolfCub(Clone)");
        Assert.True(Vector3.Distance(wolf.transform.position + new Vector3(2, 0, 2), cub.transform.position) < 0.5f);  // both walked one frame
        Assert.True(cub.GetComponent<allyScript>().iAmYourChild);
        Assert.True(wolf.GetComponent<allyScript>().iFuckedWithYou);
        Assert.True(Find("FadeLove").GetComponent<Image>().enabled);
        Do("wait 2.1");
        Assert.False(Find("FadeLove").GetComponent<Image>().enabled);

        // With an ally and a cub, the profile lists Herd1 and Breed1 in place of both empty
        // messages.
        Do("click Profile");
        Assert.NotNull(Find("Herd1"));
        Assert.NotNull(Find("Breed1"));
        Assert.Null(Find("HerdMessage"));
        Assert.Null(Find("BreedMessage"));

        // The same button at MissionGiver starts a mission: its sound, the mission window and a
        // real mission text.
        Do("click CloseProfile", "exit Player Wolf1", "enter Player MissionGiver");
        Assert.NotNull(Find("FlockButton"));
        var printed = Do("click FlockButton");
        Assert.Contains("[Sound] soundMissionActive", printed);
        Assert.NotNull(Find("MissionWindow"));
        Assert.NotEqual("Mission doesn't exist", TextOf("MisText"));

        // Leaving the trigger hides the button.
        Do("exit Player MissionGiver");
        Assert.Null(Find("FlockButton"));
    }

    /// <summary>
    /// Each row gives PLEVEL, whether Wolf1 is already an ally, and the expected hint, which names
    /// the next threshold above that level.
    /// </summary>
    [Theory]
    [InlineData(4, false, "You must be at least 5 level to to recruit new wolf to your flock")]
    [InlineData(5, false, "You must be at least 15 level to to recruit new wolf to your flock")]
    [InlineData(15, false, "You must be at least 25 level to to recruit new wolf to your flock")]
    [InlineData(25, false, "You must be at least 30 level to to recruit new wolf to your flock")]
    [InlineData(30, false, "You must be at least 35 level to to recruit new wolf to your flock")]
    [InlineData(35, false, "You must be at least 50 level to to recruit new wolf to your flock")]
    [InlineData(9, true, "Get 10 level to breed")]
    [InlineData(10, true, "Get 20 level to breed")]
    public void Flock_QuotaZeroShowsLevelHint(int level, bool ally, string hint)
    {
        Prefs(("PLEVEL", level), ("MyAlly", ally ? 1 : 0));   // a saved ally stands as Wolf1
        StartLevel(1);
        // With a zero quota the hint names the next threshold (recruiting at 5, 15, 25, 30, 35,
        // 50; breeding at 10, 20), so level 4 shows 5 and level 5 shows 15, and no button appears.
        Do("enter Player Wolf1");
        Assert.Equal(hint, TextOf("LevelHint"));
        Assert.Null(Find("FlockButton"));
    }
}
