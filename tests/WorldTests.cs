/*
 * Drives the game scene through text commands and checks the results for quests, allies,
 * creatures, spawning, HUD, shop, sound and the saved gold store. Each test inherits the fresh
 * menu set-up from Play and mostly enters a level with StartLevel. It then acts with Do, or by
 * setting fields directly where no command exists, and asserts on positions, texts, alphas and
 * game state. Tests that need a specific outcome set PlayerPrefs before StartLevel, or seed
 * UnityEngine.Random before the call that draws from it.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>The world of the game scene and the level quests.</summary>
public class WorldTests : Play
{
    /// <summary>An object of the scene, active or not.</summary>
    static GameObject Any(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    /// <summary>
    /// Pos and the helpers below go through Any, so they also reach inactive objects; a missing
    /// name ends in a NullReferenceException rather than a failed assertion.
    /// </summary>
    static Vector3 Pos(string name) => Any(name).transform.position;
    static float Dist(string a, string b) => Vector3.Distance(Pos(a), Pos(b));
    static float Alpha(string name) => Any(name).GetComponent<Graphic>().color.a;
    static string Text(string name) => Any(name).GetComponent<Text>().text;
    /// <summary>
    /// Find (GameObject.Find) returns only active objects, so tests use Find(...) != null to check
    /// that something is shown, and Any to check that it exists at all.
    /// </summary>
    static PlayerController Pc => PlayerController.Instance;
    static MissionManager Missions => Find("GameManager").GetComponent<MissionManager>();

    /// <summary>The player's killing bite (the first commit has no attack script): the creature's health goes to 0.</summary>
    static void Kill(string name)
    {
        var go = Find(name);
        // The boar carries BotController with healthCurrent, while the smaller creatures carry Bot
        // with Health; the pattern match tries BotController first. Only the health is set here,
        // so the death takes effect after a following frame such as Do("wait 0").
        if (go.GetComponent<BotController>() is BotController b) b.healthCurrent = 0;
        else go.GetComponent<Bot>().Health = 0;
    }

    // ---- the level quests that win a level ----

    [Theory]
    [InlineData(1, "enter Den Meat")]
    [InlineData(2, "enter trforward LostItem")]
    [InlineData(3, "kill CaptiveBear")]
    [InlineData(7, "enter Player Parcel", "wait 62")]
    public void LevelQuestsWinTheirLevel(int level, params string[] commands)
    {
        StartLevel(level);
        // "kill" is not a console command, so it is handled here; Substring(5) strips "kill " and
        // leaves the object name.
        foreach (var c in commands)
            if (c.StartsWith("kill ")) Kill(c.Substring(5));
            else Do(c);
        // One more zero-length frame lets the quest's completion reach the game state before the
        // assertions run.
        Do("wait 0");
        Assert.Equal(GameManager.GameState.Win, GameManager.Instance.gameState);
        Assert.True(Any("ScreenWin").activeSelf);
        // Gold shown on the win screen is the level times 100: level 7 expects "700", and
        // LevelEnded becomes that level.
        Assert.Equal((level, (level * 100).ToString()), (Info.LevelEnded, Text("WinGold")));
    }

    [Fact]
    public void LevelQuests_OnAnotherLevelDoNothingOrAreGone()
    {
        StartLevel(1);
        // On level 1 the level-2 lost-item quest and the den are entered, yet the state stays Play
        // for a second.
        Do("enter trforward LostItem", "enter Den Player", "wait 1");
        Assert.Equal(GameManager.GameState.Play, GameManager.Instance.gameState);
        foreach (var quest in new[] { "Parcel", "Timer", "CaptiveBear", "DeerHerd" }) Assert.Null(Any(quest));
        // On level 1 the mission zone sits on Zone1.
        Assert.Equal(Pos("Zone1"), Pos("TaskAux"));
    }

    // ---- allies ----

    [Fact]
    public void AlliesStandByStartFollowFightAndReturnWhenThePlayerDies()
    {
        // These prefs are set before StartLevel so they are already stored when the level loads.
        PlayerPrefs.SetInt("MyAlly", 2);
        PlayerPrefs.SetInt("MyChildren", 1);
        StartLevel(3);
        // Two allies were bought, so Wolf1 and Wolf2 are tagged ally and the third wolf stays
        // neutral.
        Assert.Equal(new[] { "ally", "ally", "neutral" }, new[] { "Wolf1", "Wolf2", "Wolf3" }.Select(w => Find(w).tag));
        Assert.True(Dist("Wolf1", "StartPos") < 5 && Dist("WolfCub(Clone)", "StartPos") < 1);
        Assert.True(Find("WolfCub(Clone)").GetComponent<allyScript>().iAmYourChild);

        // Two allies touching are expected to push apart along x in opposite directions.
        Do("collide Wolf1 Wolf2");
        Assert.True(Find("Wolf1").GetComponent<Rigidbody>().velocity.x < 0 && Find("Wolf2").GetComponent<Rigidbody>().velocity.x > 0);

        // After the player runs 50 units away, six seconds should bring Wolf1 back within 8.5
        // units.
        Do("move Player 0 0 50", "wait 6");
        Assert.True(Dist("Wolf1", "Player") < 8.5f);

        var bear = Find("CaptiveBear").GetComponent<Bot>();
        Do("move Player 36 0 36", "move CaptiveBear 38 0 38", "enter Wolf1 CaptiveBear");
        // Up to 1800 zero-length frames are run, stopping as soon as the bear's health falls below
        // 100.
        for (int i = 0; i < 1800 && bear.Health >= 100; i++) Do("wait 0");
        Assert.True(bear.Health < 100);

        // With the ally gone, 20 seconds near the bear should end in Lose. Two seconds after that,
        // both allies should be back at StartPos.
        Do("exit Wolf1 CaptiveBear", "wait 20");
        Assert.Equal(GameManager.GameState.Lose, GameManager.Instance.gameState);
        Do("wait 2");
        Assert.True(Dist("Wolf1", "StartPos") < 1 && Dist("Wolf2", "StartPos") < 1);
    }

    [Fact]
    public void Allies_WanderWhenNeutralAndLeaveCalmBotsAlone()
    {
        PlayerPrefs.SetInt("MyAlly", 1);
        StartLevel(1);
        // Wolf3 is the neutral wolf here, because only one ally was bought.
        var spawn = Pos("Wolf3");
        // The ally is put against a calm fox for 20 seconds; the fox must stay at full health.
        Do("move Fox 3 0 0", "enter Wolf1 Fox", "wait 20");
        Assert.Equal(100, Find("Fox").GetComponent<Bot>().Health);
        Assert.True(Dist("Wolf1", "Player") <= 8.5f);
        Assert.NotEqual(spawn, Pos("Wolf3"));
        // The neutral wolf must have moved, but by less than 15 units from where it started.
        Assert.True(Vector3.Distance(spawn, Pos("Wolf3")) < 15);
    }

    // ---- side missions ----

    [Fact]
    public void SideMissionsShowProgressAndPayOnCompletion()
    {
        StartLevel(1);
        // Seeding just before GetMission makes the drawn mission fixed. With seed 1, mission 1
        // expects "Collected 6 objects", reward "600" and progress "0/6".
        UnityEngine.Random.InitState(1);
        Missions.GetMission(1, "");
        Do("wait 0");
        Assert.Equal(("Collected 6 objects", "600", "0/6"), (Text("MisText"), Text("MisReward"), Text("MisProgress")));
        // Taking a mission opens MissionWindow and hides MissionButton.
        Assert.True(Find("MissionWindow") != null && Find("MissionButton") == null);

        UnityEngine.Random.InitState(1);
        Missions.GetMission(2, "foxes");
        // The foxes mission counts kills only inside the zone, so the player enters TaskAux first.
        Do("enter Player TaskAux");
        Assert.Equal(("Defent 2 foxes", "250", "0/2"), (Text("MisText"), Text("MisReward"), Text("MisProgress")));
        // Killing the boar advances this mission to 1/2. Two frames are run so that the death and
        // then the count are processed.
        Kill("BotBoar");
        Do("wait 0", "wait 0");
        Assert.Equal("1/2", Text("MisProgress"));
        int xp = Info.XP, gold = Info.xpCurrency;
        Kill("Fox");
        Do("wait 0", "wait 0");
        // The second kill pays the creature's 50 plus the mission's 250, so both XP and currency
        // rise by 300; the mission then resets to "No task" and id 0.
        Assert.Equal((xp + 50 + 250, gold + 50 + 250), (Info.XP, Info.xpCurrency));
        Assert.Equal(("No task", "?/?", 0), (Text("MisText"), Text("MisProgress"), Missions.myMisId));
    }

    [Fact]
    public void Kills_CountOnlyInsideTheMissionZoneOrInSurvival()
    {
        // Survival is started straight from the menu, so the tutorial flag is set here instead of
        // through StartLevel.
        PlayerPrefs.SetInt("tutor", 1);
        Do("click Survival", "wait 0");
        Assert.True(Find("SurvivalHint") != null && Find("Arrow") == null);
        Kill("Fox");
        Do("wait 0");
        // In survival a kill counts anywhere: one mission kill and one fox.
        Assert.Equal((1, 1), (Missions.killCurrent, Pc.currentFox));

        StartLevel(1);
        int xp = Info.XP;
        Kill("Fox");
        Do("wait 0");
        // On a campaign level a kill outside the zone still gives 50 XP but counts nowhere.
        Assert.Equal((0, 0, xp + 50), (Missions.killCurrent, Pc.currentFox, Info.XP));
        Do("enter Player TaskAux");
        Kill("Hare");
        // The hare dies inside the zone and counts; the crow dies after the player leaves and must
        // not, leaving killCurrent at 1.
        Do("wait 0", "exit Player TaskAux");
        Kill("Crow");
        Do("wait 0");
        Assert.Equal(1, Missions.killCurrent);
    }

    // ---- creatures ----

    [Theory]
    [InlineData("Fox")]
    [InlineData("Crow")]
    public void HurtCreatureBitesThePlayerThenDiesAsFood(string name)
    {
        StartLevel(1);
        var bot = Find(name).GetComponent<Bot>();
        // Health below full makes the creature aggressive when it comes within reach, so moving it
        // next to the player draws a bite.
        bot.Health = 60;
        var log = Do($"move {name} 1 0 0");
        Assert.True(bot.Agressive);
        // One bite takes the player from 100 to 90 and flashes FadeRed above 0.5 alpha.
        Assert.Equal(90, Pc.healthCurrent);
        Assert.True(Alpha("FadeRed") > 0.5f);
        Assert.Contains("[Sound] wolf_attack", log);
        // The fox's bar shows health 60 of 100: fill scaled to 0.6 and back to 0.4.
        if (name == "Fox") { Assert.Equal(0.6f, Any("FoxHealthFill").transform.localScale.x, 3); Assert.Equal(0.4f, Any("FoxHealthBack").transform.localScale.x, 3); }

        int xp = Info.XP, gold = Info.xpCurrency;
        Kill(name);
        log = Do("wait 0");
        Assert.NotNull(Find("FOOD" + name));
        // A kill pays 50 XP and 50 currency and leaves a FOOD object named after the creature.
        Assert.Equal((xp + 50, gold + 50), (Info.XP, Info.xpCurrency));
        Assert.Contains("[Sound] big_animal_dei", log);
        Assert.Contains("[Sound] get_goins", log);
        // Food is expected to vanish within 8.1 seconds.
        Do("wait 8.1");
        Assert.Null(Any("FOOD" + name));
    }

    [Fact]
    public void Creatures_CowardFleesHitSoundsAndFarOnesAreRemoved()
    {
        StartLevel(1);
        Find("Hare").GetComponent<Bot>().Health = 60;
        // The hurt hare runs instead of biting: no health lost, and it ends more than 2 units from
        // where it was placed.
        Do("move Hare 2 0 0", "wait 1");
        Assert.Equal(100, Pc.healthCurrent);
        Assert.True(Vector3.Distance(new Vector3(2, 0, 0), Pos("Hare")) > 2);

        // GetHit is called directly because no command makes it.
        Find("Fox").GetComponent<Bot>().GetHit();
        Assert.True(Sounder.Instance.IsPlaying("wolf_hit"));

        Find("Crow").GetComponent<Bot>().Health = 60;
        Do("move Crow 0 0 3.9", "wait 0.2");
        // A hurt crow placed 3.9 units away should be more than 3.6 units away 0.2 seconds later.
        Assert.True(Dist("Crow", "Player") > 3.6f);

        // Moving the player 500 units away on x and z removes all four nearby bots.
        Do("move Player 500 0 500", "wait 0");
        foreach (var bot in new[] { "Fox", "Hare", "Crow", "BotBoar" }) Assert.Null(Any(bot));
    }

    [Fact]
    public void Boar_BitesWhenHurtTurnsBackAtTheBorderAndDiesInTheTrap()
    {
        StartLevel(1);
        var boar = Find("BotBoar").GetComponent<BotController>();
        boar.healthCurrent = 50;
        var log = Do("move BotBoar 0 0 2");
        // The boar's bite costs 3 health, against the fox's 10, and its fill scale of 0.5 reflects
        // health 50.
        Assert.Equal(97, Pc.healthCurrent);
        Assert.Contains("[Sound] pig_attack", log);
        Assert.Equal(0.5f, Any("BotBoarHealthFill").transform.localScale.x);

        var forward = boar.transform.forward;
        Do("enter BotBoar Border");
        Assert.False(boar.agressive);
        // Hitting Border calms the boar and turns it around: its new forward is within 0.01 of the
        // old one reversed.
        Assert.True(Vector3.Distance(boar.transform.forward, forward * -1) < 0.01f);

        int xp = Info.XP;
        Do("enter BotBoar Trap", "wait 3.1");
        // The boar is destroyed within 3.1 seconds in the trap. Unity's overloaded == makes the
        // destroyed component equal null, and the kill gives no XP.
        Assert.True(boar == null);
        Assert.Equal(xp, Info.XP);
    }

    // ---- spawning ----

    [Fact]
    public void SpawnersFillBotsWithTheLevelsCreatures()
    {
        StartLevel(11);
        // Ten seconds give level 11's spawners time to fill _Bots.
        Do("wait 10");
        var bots = Find("_Bots").transform;
        var names = Enumerable.Range(0, bots.childCount).Select(i => bots.GetChild(i).name).ToArray();
        Assert.Contains("BotFox", names);
        Assert.Contains("BotWolf", names);
        Assert.DoesNotContain(names, n => n == "BotBear" || n == "BotDeer" || n == "BotBoar" || n == "BotRabbit");
        // Each spawned name must match a prefab under Resources, so a bot's name is its prefab
        // name.
        Assert.All(names, n => Assert.NotNull(Resources.Load(n)));
    }

    [Fact]
    public void Spawner_OnlyBetween30And120UnitsBelow12BotsAndNoneClose()
    {
        StartLevel(1);
        // The player starts far off so that no spawn happens before the controlled calls below.
        Do("move Player 0 0 -300");
        var spawn = Find("ForestSpawn").GetComponent<SpawnBot>();
        var player = Find("Player").transform;
        var bots = Find("_Bots").transform;
        // Spawned puts the player at (0,0,z) directly, asks ForestSpawn for one fox and returns
        // how many children _Bots gained.
        int Spawned(float z)
        {
            player.position = new Vector3(0, 0, z);
            int n = bots.childCount;
            spawn.CreateBot("BotFox", 0);
            return bots.childCount - n;
        }
        // At z 40 and z -70 no fox appears. At z 0 one does, and a second try at z 0 is refused
        // because that fresh fox is still close.
        Assert.Equal(0, Spawned(40));
        Assert.Equal(0, Spawned(-70));
        Assert.Equal(1, Spawned(0));
        Assert.Equal(0, Spawned(0));
        for (int i = 0; i < 14; i++)
        {
            // Each new bot is moved away (x 100, 110, …) so closeness never blocks the next try,
            // leaving only the cap of 12 Bot-tagged objects to stop 14 attempts.
            bots.GetChild(bots.childCount - 1).position = new Vector3(100 + 10 * i, 0, 0);
            Spawned(0);
        }
        Assert.Equal(12, GameObject.FindGameObjectsWithTag("Bot").Length);
    }

    // ---- mission zone and level quests ----

    [Fact]
    public void ZoneArrowAndTheParcelTimer()
    {
        StartLevel(7);
        var task = Find("TaskAux").GetComponent<TaskAuxScript>();
        // On level 7 the zone starts on Zone7 with radius 20.
        Assert.Equal(Pos("Zone7"), task.transform.position);
        Assert.Equal(20, task.GetComponent<SphereCollider>().radius);
        // The arrow's yaw must equal atan2(70, 40) in degrees, about 60.3, the heading of a
        // direction with x 70 and z 40, checked to one decimal place.
        Assert.Equal(Math.Atan2(70, 40) * 180 / Math.PI, Find("Arrow").transform.eulerAngles.y, 1);
        Do("enter Player TaskAux");
        // Inside the zone the arrow is hidden; on leaving, it reappears.
        Assert.True(task.correct_zone && Find("Arrow") == null);
        Do("exit Player TaskAux");
        Assert.True(!task.correct_zone && Find("Arrow") != null);
        // SetMission(0) hides the arrow and SetMission(7) shows it again.
        task.SetMission(0);
        Assert.Null(Find("Arrow"));
        task.SetMission(7);
        Assert.NotNull(Find("Arrow"));

        Do("enter Player Parcel", "wait 0");
        var message = "Bring the parcel to the farm before the time runs out!";
        // Picking up the parcel puts the same message in all three texts and moves the zone to
        // Farm with radius 15.
        Assert.Equal((message, message, message), (Text("QuestMessage"), Text("MissionText"), Text("MissionText2")));
        Assert.NotNull(Find("QuestMessage"));
        Assert.Equal(Pos("Farm"), task.transform.position);
        Assert.Equal(15, task.GetComponent<SphereCollider>().radius);
        Assert.Equal("60", Text("TimerText"));
        Do("wait 2.5");
        // After 2.5 seconds the timer reads "58". After AddTime and one more second it reads "87",
        // which fits 30 seconds being added.
        Assert.Equal("58", Text("TimerText"));
        Do("click AddTime", "wait 1");
        Assert.Equal("87", Text("TimerText"));
    }

    [Fact]
    public void Zone_FollowsTheNearestDeerAndTheConfinedBear()
    {
        StartLevel(4);
        // On level 4 the zone sits on Deer1; once the player moves 90 units on x, it jumps to
        // Deer2.
        Assert.Equal(Pos("Deer1"), Pos("TaskAux"));
        Do("move Player 90 0 0");
        Assert.Equal(Pos("Deer2"), Pos("TaskAux"));

        StartLevel(3);
        // While the player is far, the bear cannot leave home at (40,0,40) even when moved; the
        // zone stays on it.
        var home = new Vector3(40, 0, 40);
        Do("move Player 0 0 -100", "move CaptiveBear 45 0 45");
        Assert.Equal(home, Pos("CaptiveBear"));
        Assert.Equal(home, Pos("TaskAux"));
        // Near the player the bear may move to x 45, and the zone follows it.
        Do("move Player 40 0 -40", "move CaptiveBear 45 0 45");
        Assert.True(Pos("CaptiveBear").x > 44);
        Assert.Equal(Pos("CaptiveBear"), Pos("TaskAux"));
    }

    // ---- level scenery ----

    [Theory]
    [InlineData(1, true, false, false, "DaySky")]
    [InlineData(5, false, true, true, "DaySky")]
    [InlineData(9, true, false, true, "NightSky")]
    public void SceneryFitsTheLevel(int level, bool rock, bool cave, bool runButton, string sky)
    {
        StartLevel(level);
        // Rock, cave and run button are each shown per level, as in the rows above.
        Assert.Equal((rock, cave, runButton), (Any("Rock") != null, Any("Cave") != null, Find("RunButton") != null));
        Assert.Equal(sky, RenderSettings.skybox.name);
        // Only the day sky turns fog on and lights the sun at intensity 1; night sets it to 0.
        Assert.Equal(sky == "DaySky", RenderSettings.fog);
        Assert.Equal(sky == "DaySky" ? 1 : 0, Any("Sun").GetComponent<Light>().intensity);
        Assert.Null(Find("SurvivalHint"));
        Assert.Null(Find("SocialButtonsCanvas"));
        // The secret trigger reveals the treasure on every level listed.
        Do("enter Player Secret");
        Assert.NotNull(Find("Treasure"));
    }

    // ---- touch controls ----

    [Fact]
    public void JoystickWritesTheAxesAndJumpIsHeld()
    {
        StartLevel(1);
        var knob = Any("JoystickKnob");
        // A touch at (200,200) shows the knob there. Dragging 150 px right leaves it at 300, 100
        // px out, giving a horizontal axis of 1 and JoyPos (1,0).
        Do("touch 200 200");
        Assert.True(knob.activeSelf);
        Assert.Equal(new Vector3(200, 200, 0), knob.transform.position);
        Do("drag 350 200");
        Assert.Equal(new Vector3(300, 200, 0), knob.transform.position);
        Assert.Equal((1f, 0f), (CrossPlatformInputManager.GetAxis("Horizontal"), CrossPlatformInputManager.GetAxis("Vertical")));
        Assert.Equal(new Vector2(1, 0), GameManager.Instance.JoyPos);
        // Releasing hides the knob and resets JoyPos to zero.
        Do("release");
        Assert.False(knob.activeSelf);
        Assert.Equal(new Vector2(0, 0), GameManager.Instance.JoyPos);

        // Jump stays held between press and lift.
        Do("press JumpButton");
        Assert.True(CrossPlatformInputManager.GetButton("Jump"));
        Do("lift JumpButton");
        Assert.False(CrossPlatformInputManager.GetButton("Jump"));
    }

    // ---- HUD effects ----

    [Fact]
    public void HudEffects()
    {
        StartLevel(7);
        // On entering level 7 the health flash is already visible.
        Assert.True(Alpha("HealthFlash") > 0);
        Find("FadeRed").GetComponent<FadeRed>().StartFade();
        Do("wait 0.5");
        // FadeRed fades from full to about 0.1 in 0.5 seconds and to 0 by 0.7 seconds.
        Assert.Equal(0.1f, Alpha("FadeRed"), 1);
        Do("wait 0.2");
        Assert.Equal(0, Alpha("FadeRed"));

        Do("enter Player Parcel", "wait 4");
        // The quest message is about 0.67 alpha four seconds after it appears and is gone by 5.1
        // seconds.
        Assert.Equal(0.67f, Alpha("QuestMessage"), 1);
        Do("wait 1.1");
        Assert.Null(Find("QuestMessage"));

        Do("click KickButton", "wait 2");
        // Two seconds after a kick the cooldown fill is about 0.6 and the button is off. It is
        // back after 5.1 seconds in all, unless energy drops to 5.
        Assert.Equal(0.6f, Any("KickCooldown").GetComponent<Image>().fillAmount, 1);
        Assert.False(Find("KickButton").GetComponent<Button>().interactable);
        Do("wait 3.1");
        Assert.True(Find("KickButton").GetComponent<Button>().interactable);
        Pc.energyCurrent = 5;
        Do("wait 0");
        Assert.False(Find("KickButton").GetComponent<Button>().interactable);

        Do("click Upgrades", "wait 0");
        // Opening Upgrades shows CloseMenus and the shade; closing hides both.
        Assert.True(Find("CloseMenus") != null && Find("Shade") != null);
        Do("click CloseMenus", "wait 0");
        Assert.True(Find("CloseMenus") == null && Find("Shade") == null);

        Do("move KickButton 90 50 0", "key U");
        // The expected x is 100 scaled by the ratio of 1280/720 to 4/3, about 133.3, with y kept
        // at 50.
        Assert.Equal(new Vector3(100 * (1280f / 720) / (4f / 3), 50, 0), Pos("KickButton"));

        Do("move Player 85 0 170");
        // Both map components equal the player's world coordinate divided by 8.5: 85/8.5 = 10 and
        // 170/8.5 = 20.
        Assert.Equal(new Vector2(10, 20), Find("MapHandler").GetComponent<RectTransform>().anchoredPosition);
        // The player's map mark follows x and z but sits at height 1000.
        Assert.Equal(new Vector3(85, 1000, 170), Pos("PlayerMark"));
        Assert.True(Vector3.Distance(Find("Nameplate").transform.forward, new Vector3(0, 0, -1)) < 0.01f);
        Assert.Equal(0, Any("HealthFlash").GetComponent<fadeStats>().sas);
        Assert.True(Alpha("HealthFlash") <= 0);
    }

    // ---- world objects ----

    [Fact]
    public void WorldObjects()
    {
        StartLevel(1);
        var barrel = Find("Barrel");
        Do("click Drink");
        // Drinking hides the barrel, disables its collider and untags it; after 30 seconds it is
        // back and tagged "water".
        Assert.False(barrel.GetComponent<MeshRenderer>().enabled || barrel.GetComponent<Collider>().enabled);
        Assert.Equal("Untagged", barrel.tag);
        Assert.Null(Find("FoodButton"));
        Do("wait 30");
        Assert.True(barrel.GetComponent<MeshRenderer>().enabled && barrel.GetComponent<Collider>().enabled);
        Assert.Equal("water", barrel.tag);

        Do("click LightTorch");
        Assert.True(Find("TorchLight") != null && Find("TorchFire") != null);

        Assert.True(Any("Tree1").activeSelf && !Any("Tree2").activeSelf);
        Assert.NotNull(Find("Litter"));
        Do("move Player 200 0 0", "move Statue 55 0 0");
        // The statue placed at x 55 ends up at x 50.
        Assert.Equal(new Vector3(50, 0, 0), Pos("Statue"));
        Do("wait 2");
        // Two seconds after the player leaves, Tree1 and Tree2 swap and the litter is removed.
        Assert.True(!Any("Tree1").activeSelf && Any("Tree2").activeSelf);
        Assert.Null(Any("Litter"));

        var anim = Find("Villager").GetComponent<Animation>();
        // IsPlaying is passed as a predicate, so at least one of the three clips must be playing.
        Assert.Contains(new[] { "Idle01", "idle", "kopito" }, anim.IsPlaying);
        Assert.NotNull(Find("Fireflies(Clone)").GetComponent<Light>());

        Do("enter Feet Ground");
        // The feet touching Ground clear inair, and leaving sets it again.
        Assert.False(Pc.inair);
        Do("exit Feet Ground");
        Assert.True(Pc.inair);

        var noise = new Noise(1);
        var values = Enumerable.Range(0, 200).Select(_ => noise.Update()).ToArray();
        Assert.All(values, v => Assert.InRange(v, -1f, 1f));
        // Skip(1).Zip pairs each value with the one before it: steps stay below 0.1, while the 200
        // values still span more than 0.05, all inside [-1, 1].
        Assert.All(values.Skip(1).Zip(values), p => Assert.True(Math.Abs(p.First - p.Second) < 0.1f));
        Assert.True(values.Max() - values.Min() > 0.05f);
    }

    // ---- shop ----

    [Fact]
    public void BuyingASkinTakesThePriceAndTheBonusGivesMoney()
    {
        StartLevel(1);
        var shop = Find("BuySkin").GetComponent<viewBuy>();
        Assert.Equal("skin0", Find("BuySkin").GetComponent<Image>().sprite.name);
        Do("click CheatGold", "click BuySkin");
        // The skin costs 5000: 100000 from the cheat minus the price leaves 95000.
        Assert.Equal(95000, Info.xpCurrency);
        Assert.Equal("WolfGrey", shop.horseView.mainTexture.name);
        var log = Do("click GetMoney");
        // GetMoney adds 100000 to the shown currency and stores 100 under "money".
        Assert.Equal("195000", Text("CurrencyText"));
        Assert.Contains("[Sound] get_goins", log);
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void Shop_TooLittleCurrencyBuysNothingAndABoughtSkinIsFree()
    {
        StartLevel(1);
        var shop = Find("BuySkin").GetComponent<viewBuy>();
        Do("click BuySkin");
        // With 0 currency the purchase changes nothing and leaves no texture.
        Assert.Equal((0, null), (Info.xpCurrency, shop.horseView.mainTexture));
        Do("click CheatGold", "click BuySkin");
        // The texture is cleared so the second click can show that a bought skin is re-applied at
        // no cost.
        shop.horseView.mainTexture = null;
        Do("click BuySkin");
        Assert.Equal(95000, Info.xpCurrency);
        Assert.Equal("WolfGrey", shop.horseView.mainTexture.name);
    }

    // ---- cheat panel ----

    [Fact]
    public void CheatsGiveLevelGoldAndFullStats()
    {
        StartLevel(1);
        Pc.healthCurrent = Pc.energyCurrent = Pc.foodCurrent = Pc.waterCurrent = 5;
        Do("click CheatMaxLevel", "click CheatGold", "click CheatRefill");
        // The cheats set player level 35, three children, three allies and 100000 currency; refill
        // sets all four stats to 100.
        Assert.Equal((35, 3, 3, 100000), (Info.PLEVEL, Info.childAmount, Info.allyAmount, Info.xpCurrency));
        Assert.Equal(new[] { 100f, 100f, 100f, 100f }, new[] { Pc.healthCurrent, Pc.energyCurrent, Pc.foodCurrent, Pc.waterCurrent });
    }

    // ---- sound ----

    [Fact]
    public void SounderPlaysLoadedClipsOnFreeSources()
    {
        StartLevel(1);
        // Every sound listed for the scene must already be loaded into StaticData.Audio.
        Assert.All(Scenes.Sounds, s => Assert.True(StaticData.Audio.ContainsKey(s)));
        var log = Do("click ButtonSound");
        Assert.Contains("[Sound] BtnDown", log);
        Assert.True(Sounder.Instance.IsPlaying("BtnDown"));
        // The button sound stops within 1.1 seconds.
        Do("wait 1.1");
        Assert.False(Sounder.Instance.IsPlaying("BtnDown"));

        Pc.SoundPlay(Scenes.Sounds[0]);
        foreach (var s in Scenes.Sounds.Skip(1).Take(5)) Sounder.Instance.Play(s);
        // Six sounds are started but only five keep playing, and the sixth is among them.
        Assert.Equal(5, Scenes.Sounds.Take(6).Count(Sounder.Instance.IsPlaying));
        Assert.True(Sounder.Instance.IsPlaying(Scenes.Sounds[5]));
    }

    // ---- gold and levels store ----

    [Fact]
    public void GoldLevelsAndPricesAreStoredInPrefs()
    {
        // Init and Load on empty prefs write the defaults 0 gold, player level 1 and health level
        // 1. The health upgrade at level 1 costs 200.
        StaticData.Init();
        StaticData.Load();
        Assert.Equal((0, 1, 1), (PlayerPrefs.GetInt("GoldCurrent"), PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("HealthLevel")));
        Assert.Equal(200, StaticData.GetUpgradePrice(StatType.health));
        StaticData.AddGold(60);
        StaticData.AddGold(60);
        // After two grants of 60, current gold is 120, the total reads 20 and the player is level
        // 2; both values are also saved to prefs.
        Assert.Equal((120, 20, 2), (StaticData.GoldCurrent, StaticData.GoldTotal, StaticData.PlayerLevel));
        Assert.Equal((120, 2), (PlayerPrefs.GetInt("GoldCurrent"), PlayerPrefs.GetInt("PlayerLevel")));

        PlayerPrefs.SetInt("PlayerLevel", 4);
        PlayerPrefs.SetInt("EnergyLevel", 3);
        StaticData.Load();
        // Load picks up prefs written from outside: level 4, and an energy upgrade at level 3
        // costing 400.
        Assert.Equal((4, 400), (StaticData.PlayerLevel, StaticData.GetUpgradePrice(StatType.energy)));

        PlayerPrefs.SetInt("PlayerLevel", 30);
        StaticData.Load();
        // At level 30 even 50000 gold does not raise the level.
        StaticData.AddGold(50000);
        Assert.Equal(30, StaticData.PlayerLevel);
    }
}
