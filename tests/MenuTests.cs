/*
 * Drives the menu scene, its links, its rating window and the MIBEVO_Show ad kit, checking saved
 * prefs, the active scene name, visible objects and the URLs recorded by Application.OpenURL.
 * OpenMenu saves prefs, reloads the menu and runs one frame, so the menu's start-up code reads
 * those prefs. FirstRun also resets the ad kit's static first-run flag and the engine, then
 * registers the scenes, so the menu opens as on a first start. Tests that subscribe to the static
 * rating or reward events remove their handlers in finally, so they cannot fire in later tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TalroDor.VSRATE;
using Xunit;

/// <summary>The menu scene and the rules it rests on.</summary>
public class MenuTests : Play
{
    static string Scene => SceneManager.GetActiveScene().name;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// An enabled lock image means locked, and a locked level hides its number text.
    /// </summary>
    static bool Locked(int level) => Find("Lock" + level).GetComponent<Image>().enabled;
    static bool NumberShown(int level) => Find("Number" + level).GetComponent<Text>().enabled;

    /// <summary>Saves the prefs, then opens the menu again and runs its first frame; returns what it printed.</summary>
    string OpenMenu(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // The prefs are saved before this load because the menu reads them while starting.
        Engine.LoadScene("menu");
        return Do("wait 0");
    }

    /// <summary>A player started for the first time (the ad kit's first-run flag is static, so it is put back
    /// as a fresh process has it).</summary>
    string FirstRun(bool debugBuild)
    {
        // The flag is static and outlives the scene, so it is set back by reflection before the
        // engine reset.
        typeof(MIBEVO_Show).GetField("first_time_shown", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Engine.Reset();
        Debug.isDebugBuild = debugBuild;
        Scenes.Register();
        return OpenMenu();
    }

    // ---- opening the menu ----

    [Fact]
    public void MenuOpens_ModesOrLevelListAndLevelsUnlockedUpToTheOneAfterLevelEnded()
    {
        // Without a saved lvls flag the menu opens on the mode choice, and the ad kit instance
        // exists from the start.
        Assert.NotNull(Find("Modes"));
        Assert.Null(Find("Levels"));
        Assert.True(MIBEVO_Show.Instance);

        // lvls 1 opens the level list and is consumed (saved back as 0); LevelEnded 3 unlocks
        // levels 1 to 4 and locks 5 to 15.
        OpenMenu(("lvls", 1), ("LevelEnded", 3), ("LevelCurrent", 4));
        Assert.Null(Find("Modes"));
        Assert.NotNull(Find("Levels"));
        Assert.Equal(0, PlayerPrefs.GetInt("lvls", -1));
        Assert.All(Enumerable.Range(1, 4), i => Assert.True(!Locked(i) && NumberShown(i)));
        Assert.All(Enumerable.Range(5, 11), i => Assert.True(Locked(i) && !NumberShown(i)));

        // level 1 replayed, or survival played, after five levels were finished
        foreach (var current in new[] { 1, 0 })
        {
            // Unlocking follows LevelEnded + 1 alone: five finished levels open 1 to 6, whether
            // LevelCurrent is 1 or 0.
            OpenMenu(("lvls", 1), ("LevelEnded", 5), ("LevelCurrent", current));
            Assert.All(Enumerable.Range(1, 6), i => Assert.True(!Locked(i) && NumberShown(i)));
            Assert.All(Enumerable.Range(7, 9), i => Assert.True(Locked(i) && !NumberShown(i)));
        }
    }

    // ---- choosing a level ----

    [Fact]
    public void ChooseLevel_SavesProgressShowsLoadingAndLoadsGameScene()
    {
        OpenMenu(("LevelEnded", 2), ("LevelCurrent", 3));
        var loading = UnityEngine.Object.FindObjectOfType<MenuManager>().textLoading;

        // With LevelEnded 2, level 3 is open; choosing it saves LevelCurrent 3, keeps LevelEnded
        // 2, sets GAMEMODE 0 and shows the loading text before CubeScene_1 loads.
        var printed = Do("click Campaign", "click Level3");

        Assert.Contains("Level 3 loaded", printed);
        Assert.True(loading.activeSelf);
        Assert.Equal("CubeScene_1", Scene);
        Assert.Equal((3, 2, 0), (PlayerPrefs.GetInt("LevelCurrent"), PlayerPrefs.GetInt("LevelEnded"), PlayerPrefs.GetInt("GAMEMODE")));
        Assert.Equal(3, Info.LevelCurrent);
    }

    [Fact]
    public void LockedLevel_NothingHappensUnlessAllLevelsOpen()
    {
        OpenMenu(("LevelEnded", 2), ("LevelCurrent", 3));
        var menu = UnityEngine.Object.FindObjectOfType<MenuManager>();

        // Level 4 is locked with LevelEnded 2, and nothing loads even after half a second.
        Assert.DoesNotContain("loaded", Do("click Campaign", "click Level4", "wait 0.5"));
        Assert.Equal("menu", Scene);
        Assert.False(menu.textLoading.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));

        Engine.LoadScene("menu");
        // openAllLevels is set before the menu's first frame runs, so all 15 buttons come up
        // unlocked.
        UnityEngine.Object.FindObjectOfType<MenuManager>().openAllLevels = true;
        Do("wait 0", "click Campaign");
        Assert.All(Enumerable.Range(1, 15), i => Assert.False(Locked(i)));
        Do("click Level15");
        Assert.Equal("CubeScene_1", Scene);
        // Opening level 15 this way leaves LevelEnded at 2.
        Assert.Equal((15, 2), (Info.LevelCurrent, Info.LevelEnded));
    }

    // ---- survival ----

    [Fact]
    public void Survival_SavesModeOneAndLevelZeroAndLoadsGameScene()
    {
        var printed = Do("click Survival", "wait 0");

        Assert.Contains("SURVIVAL MODE ACTIVATED", printed);
        Assert.Equal("CubeScene_1", Scene);
        // Survival saves GAMEMODE 1 and LevelCurrent 0; the −1 default shows the key was written.
        Assert.Equal((0, 1), (PlayerPrefs.GetInt("LevelCurrent", -1), PlayerPrefs.GetInt("GAMEMODE")));
        Assert.Equal(1, Info.GameMode);
    }

    // ---- resetting progress ----

    [Fact]
    public void ResetProgress_DeletesPrefsAndCheatResetReloadsMenu()
    {
        OpenMenu(("LevelEnded", 5), ("LevelCurrent", 6), ("XP", 300));
        // ResetProgress deletes the saved keys.
        Do("click ResetProgress");
        Assert.False(PlayerPrefs.HasKey("LevelEnded") || PlayerPrefs.HasKey("LevelCurrent") || PlayerPrefs.HasKey("XP"));

        StartLevel(2);
        // The in-game CheatReset also clears progress, tutor included, and returns to the menu.
        Do("click CheatReset");
        Assert.Equal("menu", Scene);
        Assert.False(PlayerPrefs.HasKey("LevelEnded") || PlayerPrefs.HasKey("LevelCurrent") || PlayerPrefs.HasKey("tutor"));
    }

    // ---- links ----

    [Fact]
    public void Links_OpenStoreDeveloperSocialAndPrivacyPages()
    {
        // URLs are compared in click order; the store link appears twice, from the menu and from
        // the in-game pause screen, and the share links embed it.
        Do("click OpenGameURL", "click RateGame", "click FreeGames", "click StorePage", "click DeveloperPage",
           "click Facebook", "click VK", "click Privacy");
        StartLevel(1);
        Do("click Pause", "click GameURL");

        const string play = "https://play.google.com/store/apps/details?id=com.wildanimals.blockywolf";
        Assert.Equal(new[]
        {
            play, "market://details?id=com.wildanimals.blockywolf", "market://search?q=pub:TidalOwl",
            "market://details?id=com.wildanimals.blockywolf", "https://play.google.com/store/apps/developer?id=TidalOwl",
            "http://m.facebook.com/sharer.php?u=" + play, "http://vkontakte.ru/share.php?url=" + play + "&title=Blocky%20Wolf",
            "http://studio-two.example/privacy/", play,
        }, Engine.OpenedURLs);
    }

    [Fact]
    public void BtnUrl_ChoosesByCompany_MapleForgeGoesToAmazon_UnknownHasNoDeveloperPage()
    {
        // For this one company name, both the store and developer buttons switch to another store,
        // with the name URL-encoded in the developer search.
        Application.companyName = "Maple Forge";
        Do("click StorePage", "click DeveloperPage");
        Assert.Equal(new[]
        {
            "http://www.amazon.com/gp/mas/dl/android?p=com.wildanimals.blockywolf",
            "http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Maple%20Forge&node=2350149011",
        }, Engine.OpenedURLs);

        Engine.OpenedURLs.Clear();
        // An unknown company falls back to the default store link, and its developer button opens
        // nothing.
        Application.companyName = "Some Studio";
        Do("click StorePage", "click DeveloperPage");
        Assert.Equal(new[] { "market://details?id=com.wildanimals.blockywolf" }, Engine.OpenedURLs);
    }

    [Theory]
    [InlineData("org.example.games.wolf")]
    [InlineData("com.wolf")]
    public void SocialButtons_UnknownAccount_LogsErrorAndPrivacyUrlIsEmpty(string bundle)
    {
        // A bundle identifier the social buttons don't know logs an error when the menu opens; the
        // privacy link is then an empty string, and the share link is built from the bundle
        // itself.
        Application.bundleIdentifier = bundle;
        Assert.Contains("[Error] VelneTix.Utilites.GMSocialButtons: Unknown account", OpenMenu());
        Do("click Privacy", "click Facebook");
        Assert.Equal(new[] { "", "http://m.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=" + bundle },
                     Engine.OpenedURLs);
    }

    // ---- rating ----

    [Fact]
    public void RateUs_TogglesWindowsLightsStarsOpensStoreAndMail()
    {
        int rated = -1;
        // The rating event is static, so the handler is removed in finally.
        StarsManager.OnNewratingEventHandler onRating = n => rated = n;
        StarsManager.onNewratingEvent += onRating;
        try
        {
            Do("click ShowRatingWindows");
            Assert.NotNull(Find("RatingWindows"));
            Assert.Equal("Hide Rating Windows", TextOf("ShowRatingWindowsLabel"));

            // The third star reports 2, counted from zero, and lights stars 1 to 3 through their
            // alpha.
            Do("click Star3");
            Assert.Equal(2, rated);
            Assert.Equal(new[] { 1f, 1, 1, 0, 0 }, Enumerable.Range(1, 5).Select(i => Find("Star" + i).GetComponent<Image>().color.a));
            // The shade rejects a raycast at 10, 10, so clicks there are not caught by it.
            Assert.False(Find("RatingShade").GetComponent<GraphicIgnoreRaycast>().IsRaycastLocationValid(new Vector2(10, 10), null));

            // Rate opens the store page and SendEmail opens a mail link; closing also relabels the
            // toggle.
            Do("click RateUs", "click SendEmail", "click CloseRating");
            Assert.Null(Find("RatingWindows"));
            Assert.Equal("Show Rating Windows", TextOf("ShowRatingWindowsLabel"));
            Assert.Equal(new[] { "market://details?id=com.wildanimals.blockywolf", "mailto:support@wildanimals.example" }, Engine.OpenedURLs);

            // Toggling twice opens and then closes the window again.
            Do("click ShowRatingWindows", "click ShowRatingWindows");
            Assert.Null(Find("RatingWindows"));
        }
        finally { StarsManager.onNewratingEvent -= onRating; }
    }

    // ---- ads ----

    [Fact]
    public void Ads_InterstitialAndRewardedVideoShowAndKeptAcrossScenes()
    {
        int rewarded = 0;
        Action onReward = () => rewarded++;
        // Like the rating event, the reward event is static and is unsubscribed in finally.
        MIBEVO_Show.IncentivizedComplited += onReward;
        try
        {
            var ads = MIBEVO_Show.Instance;
            Assert.Contains("[Ad] interstitial shown", Do("click ShowAd"));
            // After the interstitial, time scale and volume are back at 1.
            Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
            Assert.Contains("[Ad] incentivized shown", Do("click WatchVideo"));
            // A rewarded video raises IncentivizedComplited once.
            Assert.Equal(1, rewarded);

            StartLevel(1);
            // After a trip to the game and back, the same ad object remains, and it is the only
            // one.
            Do("click Pause", "click PauseMenu", "wait 0");
            Assert.Equal("menu", Scene);
            Assert.Same(ads, MIBEVO_Show.Instance);
            Assert.Single(Engine.Objects, g => g.GetComponent<MIBEVO_Show>() != null);
        }
        finally { MIBEVO_Show.IncentivizedComplited -= onReward; }
    }

    [Fact]
    public void Ads_FirstRunShowsAnInterstitialOnce()
    {
        // The first menu opening after a fresh start shows one interstitial; the next opening
        // shows none.
        Assert.Contains("[Ad] interstitial shown", FirstRun(debugBuild: false));
        Assert.DoesNotContain("[Ad]", OpenMenu());
    }

    [Fact]
    public void Ads_TimerAdResumesAPlayingGame_AdOnAPausedGameKeepsItPaused()
    {
        StartLevel(1);
        // 240.1 seconds of play bring exactly one timer interstitial: splitting on its text gives
        // two parts.
        Assert.Equal(2, Do("wait 240.1").Split("[Ad] interstitial shown").Length);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));

        Do("click Pause");
        // An ad shown while paused leaves time stopped and the state at Pause, until Resume
        // restores scale 1.
        Assert.Contains("[Ad] interstitial shown", Printed(MIBEVO_Show.Instance.ShowNow));
        Assert.Equal((0f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.Equal(GameManager.GameState.Pause, GameManager.Instance.gameState);
        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Ads_DebugBuildFakeCanvas_CloseButtonHidesItAlsoAfterTheTimerAd()
    {
        // A debug build shows a fake ad canvas that names the ad type.
        FirstRun(debugBuild: true);
        Assert.Equal("Interstitial", TextOf("FakeMessageText"));
        Do("click CloseButton");
        Assert.Null(Find("AdCanvas"));

        Do("click WatchVideo");
        Assert.Equal("Incentivized", TextOf("FakeMessageText"));
        // The timer ad at 240 seconds reuses the fake canvas, and once closed it stays gone a
        // second later.
        Do("click CloseButton", "wait 240.1");
        Assert.Equal("Interstitial", TextOf("FakeMessageText"));
        Do("click CloseButton", "wait 1");
        Assert.Null(Find("AdCanvas"));
    }
}
