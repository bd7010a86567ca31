// The scene layouts that Unity would load from the project's scene files: "menu", "CubeScene_1"
// and the prefabs that the scripts load or instantiate, wired as the scripts expect. No game logic
// lives here: a button's onClick calls the public method that the scene wires to it.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MobileInput;
using TalroDor.VSRATE;
using VelneTix.Utilites;

/// <summary>
/// Builds in code the objects each scene holds. Register stores sounds, prefabs and the Menu and
/// Game builders with Engine, under the names Engine.LoadScene takes.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name becomes an empty AudioClip named after it, stored under "sound/" plus the name,
    /// e.g. "sound/wolf_hit".
    /// </summary>
    public static readonly string[] Sounds =
    {
        "event", "get_goins", "BtnDown", "wolf_hit", "soundMissionActive", "small_animal_attack", "pig_attack",
        "wolf_attack", "big_animal_attack", "big_animal_dei", "smal_animal_die",
    };

    /// <summary>
    /// Each entry is both a resource name and, after its first three letters, an NPCType name.
    /// </summary>
    static readonly string[] BotNames =
    {
        "BotBear", "BotFox", "BotDeer", "BotBoar", "BotRabbit", "BotWolf", "BotPig", "BotCow", "BotGrandMa", "BotGrandPa", "BotNerd", "BotHorse",
    };

    /// <summary>
    /// Built once in Register and kept here, because Menu and Game wire these prefabs into scene
    /// objects later.
    /// </summary>
    static GameObject adPrefab, cubPrefab, firefliesPrefab;

    /// <summary>Player settings, sounds, prefabs and the two scenes.</summary>
    public static void Register()
    {
        Application.companyName = "Tidal Owl";
        Application.bundleIdentifier = "com.wildanimals.blockywolf";
        foreach (var s in Sounds) Engine.AddResource("sound/" + s, new AudioClip { name = s });
        foreach (var n in BotNames)
        {
            // Substring(3) drops "Bot": "BotDeer" gives Deer, and GrandMa, GrandPa and Nerd all
            // become Man. Enum.Parse throws if the rest is no NPCType member, which stops
            // Register.
            var type = (NPCType)Enum.Parse(typeof(NPCType), n.Substring(3) switch { "GrandMa" or "GrandPa" or "Nerd" => "Man", var t => t });
            // Bot prefabs are non-aggressive AnimalBots, stored under the full name such as
            // "BotWolf".
            Engine.AddResource(n, Engine.Prefab(n, go => Creature<AnimalBot>(go, type, false)));
        }
        // The ad prefab gets both show flags on, plus a canvas with a message label and a close
        // button that has no listener.
        adPrefab = Engine.Prefab("Ads", go =>
        {
            var ads = go.AddComponent<MIBEVO_Show>();
            ads.show_on_first_run = true;
            ads.show_on_timer = true;
            var canvas = Obj("AdCanvas", go);
            Label("FakeMessageText", canvas);
            Btn("CloseButton", canvas, null);
        });
        // The cub prefab is a wolf with its collider off; the five scene wolves in Game have
        // theirs on.
        cubPrefab = Engine.Prefab("WolfCub", go => Wolf(go, false));
        firefliesPrefab = Engine.Prefab("Fireflies", go => go.AddComponent<Light>());
        // Each scene name is paired with the method that creates its objects; Open then loads
        // "menu" by that name.
        Engine.AddScene("menu", Menu);
        Engine.AddScene("CubeScene_1", Game);
    }

    /// <summary>Starts the player: the layouts registered, "menu" loaded and its first frame run.</summary>
    public static void Open()
    {
        // Register must come first, since only it adds the "menu" name that LoadScene is given.
        Register();
        Engine.LoadScene("menu");
        Engine.Step();
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float z = 0)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        // Only x and z are taken and y is always 0. The position is local, so for a child it is
        // relative to the parent.
        go.transform.localPosition = new Vector3(x, 0, z);
        return go;
    }

    /// <summary>
    /// Returns the same object so creating and hiding fit in one expression.
    /// </summary>
    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

    static RectTransform Rect(string name, GameObject parent) => Obj(name, parent).AddComponent<RectTransform>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// A null onClick leaves the button without a listener; some such buttons, like KickButton and
    /// FlockButton, get one later in Game.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        var go = Obj(name, parent);
        go.AddComponent<RectTransform>();
        var b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// The listener is built only after the component is added, because the handler is a method of
    /// that component. The component, not the Button, is returned.
    /// </summary>
    static T Btn<T>(string name, GameObject parent, Func<T, UnityAction> onClick) where T : Component, new()
    {
        var b = Btn(name, parent, null);
        var c = b.gameObject.AddComponent<T>();
        b.onClick.AddListener(onClick(c));
        return c;
    }

    /// <summary>
    /// Reaches public or non-public instance fields by name. A name the type lacks makes GetField
    /// return null, and SetValue then throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    static Collider Body(GameObject go)
    {
        // Every body gets a Rigidbody and a SphereCollider. The collider is returned so a caller
        // can switch it off, as Wolf does.
        go.AddComponent<Rigidbody>();
        return go.AddComponent<SphereCollider>();
    }

    /// <summary>A creature (tagged Bot) with its serialized fields as the scene sets them; distances are squared.</summary>
    static T Creature<T>(GameObject go, NPCType type, bool aggressive) where T : Bot, new()
    {
        go.tag = "Bot";
        Body(go);
        go.AddComponent<Animator>();
        var bot = go.AddComponent<T>();
        // Fields are looked up among T's non-public instance fields, and ?. skips any name not
        // found. The distances are squared: 14400 is 120², 400 is 20² and 9 is 3².
        foreach (var (field, value) in new (string, object)[]
        {
            ("npcType", type), ("health", 100f), ("healthMax", 100f), ("attackDistance", 5f), ("turnSpeed", 90f), ("walkSpeed", 1f),
            ("runSpeed", 3f), ("distToDestroy", 14400f), ("agressive", aggressive), ("distToFollow", 400f), ("distToAttack", 9f),
            ("damage", 10), ("playerXP", 50), ("soundOnDeath", "big_animal_dei"), ("soundOnAttack", "wolf_attack"),
            ("soundOnGetHit", "wolf_hit"), ("eatableCorpse", true),
        })
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(bot, value);
        return bot;
    }

    static allyScript Wolf(GameObject go, bool colliderOn)
    {
        // Any tag the object had is replaced by "neutral"; the Animator and the Mark child are
        // stored on the allyScript.
        go.tag = "neutral";
        Body(go).enabled = colliderOn;
        var wolf = go.AddComponent<allyScript>();
        wolf.turnSpeed = 30; wolf.damage = 20;
        wolf.animator = go.AddComponent<Animator>();
        wolf.plane = Obj(go.name + "Mark", go);
        return wolf;
    }

    /// <summary>
    /// Adds a "&lt;bot&gt;Health" child holding the indicator, with Fill and Back children, and
    /// lets the caller store the bot and both transforms on it; for Fox the fill is FoxHealthFill.
    /// </summary>
    static void Indicator<T>(GameObject bot, Action<T, Transform, Transform> wire) where T : Component, new()
    {
        var bar = Obj(bot.name + "Health", bot);
        wire(bar.AddComponent<T>(), Obj(bot.name + "HealthFill", bar).transform, Obj(bot.name + "HealthBack", bar).transform);
    }

    // ---- "menu" ----

    static void Menu()
    {
        // Both scenes add an EventSystem; Commands builds its pointer events from
        // EventSystem.current.
        Obj("EventSystem").AddComponent<EventSystem>();
        var canvas = Obj("Canvas");
        var mm = Obj("MenuManager").AddComponent<MenuManager>();
        // LevelMax 15 matches the 15 level buttons below.
        mm.playerInfo.LevelMax = 15;
        mm.not = adPrefab;
        mm.textLoading = Hidden(Label("LoadingText", canvas, "Loading...").gameObject);
        mm.modes = Obj("Modes", canvas);
        mm.lvls = Obj("Levels", canvas);
        // Campaign and BackToModes only swap which of the two panels is active.
        Btn("Campaign", mm.modes, () => { mm.modes.SetActive(false); mm.lvls.SetActive(true); });
        Btn("Survival", mm.modes, mm.LoadSurvival);
        Btn("ResetProgress", mm.modes, mm.ResetPlayerData);
        Btn("BackToModes", mm.lvls, () => { mm.lvls.SetActive(false); mm.modes.SetActive(true); });
        // Both arrays are zero-based while levels count from 1, so Level1 sits at index 0 and
        // Level15 at index 14.
        mm.level_buttons = new GameObject[15];
        mm.levelLockImages = new Image[15];
        for (int i = 1; i <= 15; i++)
        {
            // The copy gives each lambda its own number; capturing i directly would hand every
            // button the value 16 that ends the loop.
            int id = i;
            var b = Btn("Level" + i, mm.lvls, () => mm.LoadLevel(id)).gameObject;
            Label("Number" + i, b, i.ToString());
            mm.level_buttons[i - 1] = b;
            mm.levelLockImages[i - 1] = Obj("Lock" + i, b).AddComponent<Image>();
        }

        Btn("OpenGameURL", canvas, () => mm.OpenGameURL("https://play.google.com/store/apps/details?id=com.wildanimals.blockywolf"));
        var urls = Obj("URLsManager").AddComponent<URLsManager>();
        urls.gameURL = "market://details?id=com.wildanimals.blockywolf";
        urls.freeGamesURL = "market://search?q=pub:TidalOwl";
        Btn("RateGame", canvas, urls.OpenGameURL);
        Btn("FreeGames", canvas, urls.OpenFreeGamesURL);
        // Both page buttons call OpenGameURL on their own BtnUrl; only DeveloperPage sets
        // isMoreGames.
        Btn<BtnUrl>("StorePage", canvas, u => u.OpenGameURL);
        Btn<BtnUrl>("DeveloperPage", canvas, u => u.OpenGameURL).isMoreGames = true;
        // These reach the ad component through its static Instance at click time, not through a
        // stored reference.
        Btn("ShowAd", canvas, () => MIBEVO_Show.Instance.ShowNow());
        Btn("WatchVideo", canvas, () => MIBEVO_Show.Instance.ShowIncentivized());

        var social = Obj("SocialButtonsCanvas").AddComponent<GMSocialButtons>();
        social.title = "Blocky Wolf";
        // The social buttons are created without listeners and handed to GMSocialButtons.
        social.facebookButton = Btn("Facebook", social.gameObject, null);
        social.vkButton = Btn("VK", social.gameObject, null);
        social.privacyButton = Btn("Privacy", social.gameObject, null);

        var rate = Obj("RateUsManager").AddComponent<RateUsManager>();
        rate.email = "support@wildanimals.example";
        // The rating windows start hidden; the ShowRatingWindows component gets its own child
        // label as text.
        rate.rateUsWindows = Hidden(Obj("RatingWindows", canvas));
        var toggle = Btn<ButtonShowRatingWindows>("ShowRatingWindows", canvas, s => s.OnClicked);
        toggle.text = Label("ShowRatingWindowsLabel", toggle.gameObject);
        Btn<ButtonRateUs>("RateUs", rate.rateUsWindows, r => r.OnClikedRateUs);
        Btn<ButtonSendEmail>("SendEmail", rate.rateUsWindows, s => s.OnClikedSendEmail);
        Btn<ButtonClose>("CloseRating", rate.rateUsWindows, c => c.OnClickedClose);
        var stars = Obj("Stars", rate.rateUsWindows).AddComponent<StarsManager>();
        stars.stars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // n runs 0 to 4, so Star1 calls OnClicked(0) and Star5 calls OnClicked(4); the copy
            // keeps each lambda's value.
            int n = i;
            stars.stars[i] = Btn("Star" + (i + 1), stars.gameObject, () => stars.OnClicked(n)).gameObject;
            stars.stars[i].AddComponent<Image>();
        }
        var shade = Obj("RatingShade", rate.rateUsWindows);
        shade.AddComponent<Image>();
        shade.AddComponent<GraphicIgnoreRaycast>();
    }

    // ---- "CubeScene_1" ----

    static void Game()
    {
        // The GameManager object stays bare until the missions section adds MissionManager; the
        // remaining managers are added to it further down.
        var gmGo = Obj("GameManager");
        Obj("EventSystem").AddComponent<EventSystem>();
        var cam = Obj("Camera", null, "MainCamera", 0, -10);
        cam.AddComponent<Camera>();
        Obj("Sounder").AddComponent<Sounder>();
        Obj("_Bots");
        var hud = Obj("HUD");
        var screenGame = Obj("ScreenGame", hud);

        // the player
        var player = Obj("Player", null, "Player");
        player.AddComponent<SphereCollider>();
        var head = Obj("Head", player);
        Obj("trforward", player).AddComponent<SphereCollider>();
        var feet = Obj("Feet", player);
        feet.AddComponent<SphereCollider>();
        feet.AddComponent<airChecker>();
        Obj("PlayerMark", player).AddComponent<iAmYourMarck>();
        var optimizer = player.AddComponent<Optimizer>();
        // sqrDist 2500 is 50². The trees are tagged "Tree" to match gtag, with Tree1 placed 10
        // units and Tree2 200 units from the origin where the player starts.
        optimizer.on = true; optimizer.sqrDist = 2500; optimizer.steps = 1; optimizer.gtag = "Tree";
        var ground = Obj("Ground");
        ground.layer = 12;
        ground.AddComponent<SphereCollider>();

        // HUD
        var currency = Label("CurrencyText", screenGame);
        var xpBar = Obj("XPBar", screenGame).AddComponent<Image>();
        var money = Label("Money", screenGame);
        // The moneyview's text points at its own label.
        money.gameObject.AddComponent<moneyview>().text = money;
        // The mirror's gm is set near the end, once GameManager exists.
        var mirror = Label("MoneyMirror", screenGame).gameObject.AddComponent<imurroryou>();
        var missionText = Label("MissionText", screenGame);
        var fade = Obj("FadeRed", hud);
        // Alpha 0 keeps the red fade invisible at start; the love fade instead starts with its
        // Image disabled.
        fade.AddComponent<Image>().color = new Color(1, 0, 0, 0);
        var fadeRed = fade.AddComponent<FadeRed>();
        fadeRed.intensity = 0.6f; fadeRed.speed = 1;
        var love = Obj("FadeLove", hud);
        love.AddComponent<Image>().enabled = false;
        var fadeLove = love.AddComponent<FadeRed>();
        fadeLove.intensity = 1; fadeLove.speed = 0.5f;
        var flash = Obj("HealthFlash", screenGame);
        flash.AddComponent<Image>();
        flash.AddComponent<fadeStats>().sas = 2;

        var pause = Hidden(Obj("ScreenPause", hud));
        var win = Hidden(Obj("ScreenWin", hud));
        var lose = Hidden(Obj("ScreenLose", hud));
        var winGold = Label("WinGold", win);

        // profile
        var stat = Hidden(Obj("StatisticBox", hud));
        var box = stat.AddComponent<StatisticBox>();
        box.level = Label("StatLevel", stat); box.health = Label("StatHealth", stat); box.energy = Label("StatEnergy", stat);
        box.hunger = Label("StatHunger", stat); box.water = Label("StatWater", stat);
        // Herd icons go under HerdIcons and breed slots under the box itself; all ten start
        // hidden.
        box.herd_parent = Rect("HerdIcons", stat);
        box.herd = new GameObject[5];
        box.breed = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            box.herd[i] = Hidden(Obj("Herd" + (i + 1), box.herd_parent.gameObject));
            box.breed[i] = Hidden(Obj("Breed" + (i + 1), stat));
        }
        box.message_herd = Label("HerdMessage", stat, "Your flock is empty");
        box.message_breed = Label("BreedMessage", stat, "No pups yet");
        var missionText2 = Label("MissionText2", stat);
        Btn("CloseProfile", stat, () => stat.SetActive(false));
        // The profile button is kept for the tutorial's whale_menu.
        var profile = Btn("Profile", screenGame, box.Show);

        // upgrades
        var upgrades = Hidden(Obj("UpgradeBox", hud));
        var ub = upgrades.AddComponent<UpgradeBox>();
        // Builds one upgrade row whose button calls IncreaseType with the row's number: Health 0,
        // Energy 1, Hunger 2, Water 3, the last stored in o2.
        UpgradeItem Item(string stat, int type)
        {
            var item = Obj(stat + "Upgrade", upgrades).AddComponent<UpgradeItem>();
            item.slider = Obj(stat + "Level", item.gameObject).AddComponent<Slider>();
            item.price_label = Label(stat + "Price", item.gameObject);
            item.button = Btn("Upgrade" + stat, item.gameObject, () => ub.IncreaseType(type)).gameObject;
            return item;
        }
        ub.health = Item("Health", 0); ub.energy = Item("Energy", 1); ub.hunger = Item("Hunger", 2); ub.o2 = Item("Water", 3);
        ub.gold = Label("UpgradeGold", upgrades);
        ub.crit = Label("CritText", upgrades, "Critical bite");
        ub.imageLock = Obj("CritLock", upgrades).AddComponent<Image>();
        ub.critEnabled = Obj("CritEnabled", upgrades);
        ub.critDisabled = Obj("CritDisabled", upgrades);
        Btn("Upgrades", screenGame, ub.Show);
        Btn("CloseUpgrades", upgrades, () => upgrades.SetActive(false));

        // missions
        var misWindow = Hidden(Obj("MissionWindow", hud));
        // Opening the mission window leaves the button as it is; CloseMission hides the window and
        // shows the button again.
        var misBtn = Btn("MissionButton", screenGame, () => misWindow.SetActive(true)).gameObject;
        Btn("CloseMission", misWindow, () => { misWindow.SetActive(false); misBtn.SetActive(true); });
        var mm = gmGo.AddComponent<MissionManager>();
        mm.misText = Label("MisText", misWindow); mm.misProgress = Label("MisProgress", misWindow); mm.misCountText = Label("MisReward", misWindow);
        mm.misWindow = misWindow; mm.misBtn = misBtn;

        // the mission zone and its arrow
        var zone = Obj("TaskAux", null, "Untagged", 0, 40);
        zone.AddComponent<SphereCollider>();
        var task = zone.AddComponent<TaskAuxScript>();
        task.arrow = Obj("Arrow", screenGame).transform;
        // Both arrays have 16 slots, but only 1 to 15 are filled, matching the menu's level
        // numbers; slot 0 stays null with radius 0. Zone i sits at x = 10i, so Zone3 is at (30, 0,
        // 40).
        task.positions = new Transform[16];
        task.radiuses = new float[16];
        for (int i = 1; i <= 15; i++)
        {
            task.positions[i] = Obj("Zone" + i, null, "Untagged", 10 * i, 40).transform;
            task.radiuses[i] = 20;
        }

        // tutorial
        var tutorial = Hidden(Obj("Tutorial", hud));
        var tc = tutorial.AddComponent<TutorialController>();
        tc.message = Label("TutorialMessage", tutorial);
        tc.arrow = Rect("TutorialArrow", tutorial);
        tc.popup = Rect("TutorialPopup", tutorial);
        tc.window = Rect("TutorialWindow", tutorial);
        tc.clicker = Btn("TutorialClicker", tutorial, null);
        tc.whale_menu = profile.GetComponent<RectTransform>();
        // arrow_values holds 15 zero vectors; the two popup positions lie 200 units below and
        // above centre.
        tc.arrow_values = new Vector3[15];
        tc.popup_positions = new[] { new Vector2(0, -200), new Vector2(0, 200) };

        // controls
        var joy = Obj("Joystick", screenGame);
        joy.AddComponent<Image>();
        // Commands' touch, drag and release find this component with FindObjectOfType; this scene
        // adds only this one.
        var stick = joy.AddComponent<TouchAndMoveJoystick>();
        stick.joystick = Rect("JoystickKnob", joy);
        var jump = Obj("JumpButton", screenGame);
        jump.AddComponent<Image>();
        // press and lift from Commands reach this button by its object name, JumpButton.
        jump.AddComponent<NamedAxisButton>().Name = "Jump";
        var kick = Btn("KickButton", screenGame, null);
        kick.transform.position = new Vector3(100, 50, 0);
        var cd = Obj("KickCooldown", kick.gameObject);
        cd.AddComponent<Image>();
        var cooldown = cd.AddComponent<btnCd>();
        cooldown.energy = 10; cooldown.water = 10;
        // A kick click starts the cooldown timer with 5; the listener is added here because Btn
        // was given null.
        kick.onClick.AddListener(() => cooldown.SetTimer(5));
        Btn("RunButton", screenGame, null).gameObject.AddComponent<SetButtonInactive>().levelNumber = 1;
        var food = Btn("FoodButton", screenGame, null).gameObject;
        var menus = Obj("MenuToggle", hud).AddComponent<ShowHide>();
        // The three panels listed here are the same ones CloseMenus hides together.
        menus.menu = new[] { pause, upgrades, stat };
        menus.btn1 = Btn("CloseMenus", hud, () => { pause.SetActive(false); upgrades.SetActive(false); stat.SetActive(false); }).gameObject;
        menus.btn2 = Obj("Shade", hud);
        Obj("Resizer", hud).AddComponent<Resizer>().btn = new[] { kick.gameObject, jump };
        var map = Obj("Map", screenGame).AddComponent<MapScript>();
        map.borders = Rect("MapBorders", map.gameObject);
        map.borders.sizeDelta = new Vector2(200, 200);
        map.handler = Rect("MapHandler", map.gameObject);
        map.player = player.transform;
        // The map spans 1000 by 1000 and is drawn inside a 200 by 200 border rect.
        map.map_size = new Vector2(1000, 1000);

        // the managers on "GameManager", GameManager first
        var gm = gmGo.AddComponent<GameManager>();
        gm.CurrencyText = currency; gm.xpBar = xpBar; gm.totObj = tc;
        gm.screenGame = screenGame; gm.screenPause = pause; gm.screenWin = win; gm.screenLose = lose; gm.win_gold = winGold;
        gm.PL = player; gm.playerHead = head.transform;
        gm.gameURL = "https://play.google.com/store/apps/details?id=com.wildanimals.blockywolf";
        // PlayerController shares this object with MissionManager, which its IncrementKilledBots
        // finds by GetComponent.
        var pc = gmGo.AddComponent<PlayerController>();
        pc.player = player; pc.TEXTMISS = missionText; pc.TEXTMISS2 = missionText2; pc.btnFood = food; pc.task_aux = task;
        var allies = gmGo.AddComponent<AllayManager>();
        allies.StartPos = Obj("StartPos", null, "Untagged", 0, -5).transform;
        allies.hChild = cubPrefab;
        gmGo.AddComponent<IfYouBuyItIGiveYouMoney>();
        // Set only now, because gm did not exist when the mirror was made.
        mirror.gm = gm;

        // Pause changes state before showing the panel; Resume hides it before returning to Play.
        Btn("Pause", screenGame, () => { gm.ChangeState("Pause"); pause.SetActive(true); });
        Btn("Resume", pause, () => { pause.SetActive(false); gm.ChangeState("Play"); });
        // LoadMenu gets 0 from the pause and lose screens and 1 from the win screen.
        Btn("PauseMenu", pause, () => gm.LoadMenu(0));
        Btn("Next", win, gm.LevelNext);
        Btn("WinMenu", win, () => gm.LoadMenu(1));
        Btn("Restart", lose, gm.LevelRestart);
        Btn("LoseMenu", lose, () => gm.LoadMenu(0));
        Btn("GameURL", pause, () => gm.OpenGameURL(gm.gameURL));
        // GetComponent returns the component added to the same object a few steps above.
        Btn("GetMoney", screenGame, gmGo.GetComponent<IfYouBuyItIGiveYouMoney>().getMoney);
        Btn("ButtonSound", screenGame, () => Sounder.Instance.PlayButtonSound());
        var shop = Btn<viewBuy>("BuySkin", screenGame, v => v.buyTexture);
        shop.gameObject.AddComponent<Image>();
        // The shop's arrays run in parallel with one entry each: sprite, texture, price 5000 and a
        // bought flag that starts false.
        shop.spArray = new[] { new Sprite { name = "skin0" } };
        shop.textureArray = new[] { new Texture { name = "WolfGrey" } };
        shop.horseView = new Material { name = "WolfSkin" };
        shop.textureCount = new[] { 5000 };
        shop.bought = new bool[1];
        shop.gm = gm;
        var cheats = Obj("Cheats", hud).AddComponent<TestUI>();
        Btn("CheatMaxLevel", cheats.gameObject, cheats.GetMaxLevel);
        Btn("CheatGold", cheats.gameObject, cheats.GetGold);
        Btn("CheatRefill", cheats.gameObject, cheats.RefillStats);
        Btn("CheatWin", cheats.gameObject, cheats.Win);
        Btn("CheatWinLevel", cheats.gameObject, cheats.WinLevel);
        Btn("CheatWinAll", cheats.gameObject, cheats.WinAllLevels);
        Btn("CheatReset", cheats.gameObject, cheats.Reset);
        Label("SurvivalHint", screenGame, "Survive as long as you can").gameObject.AddComponent<iDontNeed>().gm = gm;

        // the flock
        var hint = Hidden(Label("LevelHint", screenGame).gameObject);
        var flockButton = Hidden(Btn("FlockButton", screenGame, null).gameObject);
        Label("FlockButtonLabel", flockButton);
        var nta = player.AddComponent<neutralToAlly>();
        nta.btnGetAlly = flockButton; nta.plGm = gmGo; nta.hChild = cubPrefab; nta.fadeToSex = fadeLove;
        nta.textLvl = hint; nta.box = box;
        flockButton.GetComponent<Button>().onClick.AddListener(nta.GetOverHere);
        // Five wolves stand at x = -10 to -50, z = 10, with colliders on, unlike the cub prefab.
        for (int i = 1; i <= 5; i++) Wolf(Obj("Wolf" + i, null, "neutral", -10 * i, 10), true);
        Obj("MissionGiver", null, "misGiver", 5, 5).AddComponent<SphereCollider>();

        // creatures
        var fox = Creature<AnimalBot>(Obj("Fox", null, "Bot", 20, 0), NPCType.Fox, false);
        Indicator<BotHealthIndicator>(fox.gameObject, (b, fill, back) => { b.botc = fox; b.ind = fill; b.indb = back; });
        var hare = Creature<AnimalBot>(Obj("Hare", null, "Bot", -20, 0), NPCType.Rabbit, false);
        Set(hare, "coward", true);
        // The crow's distToFollow is 16, that is 4², in place of the table's 400.
        Set(Creature<BirdBot>(Obj("Crow", null, "Bot", 0, 20), NPCType.Raven, false), "distToFollow", 16f);
        var boarGo = Obj("BotBoar", null, "Animal", 0, -20);
        boarGo.AddComponent<SphereCollider>();
        boarGo.AddComponent<Animation>();
        // The boar uses BotController with public fields set directly rather than Creature's
        // table, and is tagged Animal rather than Bot.
        var boar = boarGo.AddComponent<BotController>();
        boar.healthMax = 100; boar.distToFollow = 20; boar.distToAttack = 3; boar.speedAnimal = 1;
        boar.head = Obj("BoarHead", boarGo);
        boar.type = NPCType.Boar;
        Indicator<HealthIndicator>(boarGo, (h, fill, back) => { h.botc = boar; h.ind = fill; h.indb = back; });
        Obj("Border", null, "BotBorder", 0, -30).AddComponent<SphereCollider>();
        Obj("Trap", null, "DeadForAnimal", 0, -40).AddComponent<SphereCollider>();

        // spawning
        void Spawns<T>(string name, float x, float z) where T : SpawnBotInit, new()
        {
            // Each spawner gets a parent "<name>s" holding the init component, with dist 14400 and
            // step 1, plus one child spawn point; ForestSpawns holds ForestSpawn at (0, 0, 60).
            var init = Obj(name + "s").AddComponent<T>();
            init.dist = 14400; init.step = 1;
            var spawn = Obj(name, init.gameObject, "Untagged", x, z);
            spawn.AddComponent<MeshRenderer>();
            spawn.AddComponent<MeshFilter>();
            spawn.AddComponent<SpawnBot>();
        }
        Spawns<SpawnBotInit>("ForestSpawn", 0, 60);
        Spawns<WolfSpawnBotInit>("WolfSpawn", 60, 0);
        Spawns<VillageSpawnBotInit>("VillageSpawn", -60, 0);

        // level quests
        var lost = Obj("LostItem", null, "Untagged", 0, 30);
        lost.AddComponent<SphereCollider>();
        // Quest objects carry level numbers: the lost item 2, the captive bear 3, the deer herd 4,
        // and the rock and cave 5.
        lost.AddComponent<ItemHasBeenFound>().levelNumber = 2;
        var captive = Creature<AnimalBot>(Obj("CaptiveBear", null, "Bot", 40, 40), NPCType.Bear, true);
        // The captive bear is the only aggressive creature here, and its dontDestroyIfPlayerRemote
        // is set true.
        Set(captive, "dontDestroyIfPlayerRemote", true);
        var confine = captive.gameObject.AddComponent<ConfineBot>();
        confine.levelNumber = 3; confine.task = task; confine.target = captive.transform;
        var herd = Obj("DeerHerd");
        herd.AddComponent<DestroyIfLevelDoesntMatch>().levelNumber = 4;
        var group = herd.AddComponent<GroupOfBotQuest>();
        group.task = task;
        group.groupOfBots = new[] { Obj("Deer1", herd, "Untagged", 50, 0).transform, Obj("Deer2", herd, "Untagged", 80, 0).transform };
        var den = Obj("Den", null, "Untagged", -30, -30);
        den.AddComponent<SphereCollider>();
        // The den's objectTag "food" matches the tag of the Meat object beside it.
        den.AddComponent<DeliverMissionEnd>().objectTag = "food";
        Obj("Meat", null, "food", -25, -25).AddComponent<SphereCollider>();
        var message = Hidden(Label("QuestMessage", screenGame).gameObject);
        var tutorSc = message.AddComponent<TutorSc>();
        tutorSc.label = message.GetComponent<Text>(); tutorSc.destroy = false;
        var parcel = Obj("Parcel", null, "Untagged", 0, 15);
        parcel.AddComponent<SphereCollider>();
        var deliver = parcel.AddComponent<DeliverObject>();
        deliver.TextMessage = message; deliver.newMessageText = "Bring the parcel to the farm before the time runs out!";
        deliver.task = task; deliver.target = Obj("Farm", null, "Untagged", 100, 100).transform; deliver.newQuestRadius = 15;
        var timer = Obj("Timer").AddComponent<Timer>();
        // The timer is tied to the parcel's DeliverObject; the AddTime button gives it 30 more.
        timer.eventToStartTimer = deliver; timer.timerText = Label("TimerText", screenGame);
        Btn("AddTime", screenGame, () => timer.AddTime(30));
        var sky = Obj("Sky").AddComponent<SetDayTimeNight>();
        sky.nightSky = new Material { name = "NightSky" }; sky.daySky = new Material { name = "DaySky" };
        // The sky gets both materials, a Sun light and the level numbers 4 and 9.
        sky.light = Obj("Sun").AddComponent<Light>(); sky.levels = new[] { 4, 9 };
        // Rock gets DestroyOnLevel and Cave gets DestroyIfLevelDoesntMatch, both for level 5.
        Obj("Rock", null, "Untagged", 5, -5).AddComponent<DestroyOnLevel>().levelNumber = 5;
        Obj("Cave", null, "Untagged", -5, -5).AddComponent<DestroyIfLevelDoesntMatch>().levelNumber = 5;
        var secret = Obj("Secret", null, "Untagged", 25, 25);
        secret.AddComponent<SphereCollider>();
        // The treasure starts hidden and is the one object listed for SetObjectActive on Secret.
        secret.AddComponent<SetObjectActive>().setThisObjActive = new[] { Hidden(Obj("Treasure", null, "Untagged", 25, 26)) };
        Obj("SocialButtonsCanvas", hud);
        Obj("HideSocial", hud).AddComponent<HideSocialButtonsKostil>();

        // world objects
        var barrel = Obj("Barrel", null, "water", 3, 3);
        barrel.AddComponent<MeshRenderer>();
        barrel.AddComponent<SphereCollider>();
        // Drink is wired straight to the barrel's Use; the barrel itself is tagged "water".
        Btn("Drink", screenGame, barrel.AddComponent<water_barrel>().Use);
        var torch = Obj("Torch", null, "Untagged", -3, 3).AddComponent<TurnOnLight>();
        // The light and fire children start hidden; LightTorch is the button's handler.
        torch.light = Hidden(Obj("TorchLight", torch.gameObject));
        torch.light.AddComponent<Light>();
        torch.particles = Hidden(Obj("TorchFire", torch.gameObject));
        Btn("LightTorch", screenGame, torch.LightTorch);
        Obj("Tree1", null, "Tree", 10, 0);
        Obj("Tree2", null, "Tree", 200, 0);
        Obj("Litter", null, "Untagged", 30, 0).AddComponent<destroyRemote>();
        Obj("Statue", null, "Untagged", 50, 0).AddComponent<DontMove>().canMoveWhenPlayerCloserThan = 10;
        var villager = Obj("Villager", null, "Untagged", -50, 0);
        villager.AddComponent<Animation>();
        villager.AddComponent<panpam>().nameAnim = new[] { "Idle01", "idle", "kopito" };
        var trash = Obj("TrashBin", null, "Untagged", -52, 0);
        trash.AddComponent<Animator>();
        trash.AddComponent<Trash>();
        // Init receives the fireflies prefab built in Register.
        Obj("Init").AddComponent<Init>().prefs = new[] { firefliesPrefab };
        Obj("Nameplate", null, "Untagged", 0, 2).AddComponent<lookatCam>();
    }
}
