/*
 * Static store of player progress: current gold, gold counted toward the next level, player level,
 * highest level, tutorial flag and the four stat levels. These values are saved to and loaded from
 * PlayerPrefs. It also holds stat upgrade prices and the audio clips loaded from Resources/sound.
 * Init must run once before anything else: it builds the dictionaries, loads audio, then loads
 * saved values or writes defaults. Save, AddGold and GetUpgradePrice all read StatLevels, so they
 * fail before Init.
 */
using UnityEngine;
using System.Collections.Generic;


public class StaticData
{
    public static Dictionary<StatType, int> StatLevels;
    public static Dictionary<StatType, int[]> StatUpgradePrices;

    public static int GoldCurrent=1000;

    public static int GoldTotal;

    public static int PlayerLevel=1;

    /// <summary>
    /// Gold needed to leave each level: index 0 for level 1. Its 29 entries allow levels up to 30.
    /// </summary>
    public static int[] GoldToLevel = new int[] { 100, 130, 156, 187, 225, 270, 323, 388, 466, 559, 671, 805, 966, 1159, 1391, 1669, 2003, 2403, 2884, 3461, 4153, 4984, 7177, 8612, 10335, 12402, 14882, 17858,21430};

    public static int MissionLevel=1;

    public static int HigestLevel=1;

    public static bool TutorialCompleted = false;

    public static void AddGold(int value)
    {
        GoldTotal += value;
        GoldCurrent += value;


        // GoldTotal is gold gathered toward the next level. For example, at level 1 with 90,
        // AddGold(20) gives 110 > 100, so GoldTotal becomes 10 and the level becomes 2. At most
        // one level is gained per call. From level 30 on, the first check fails and no further
        // levels are gained.
        if (PlayerLevel <= GoldToLevel.Length && GoldTotal > GoldToLevel[PlayerLevel-1])
        {
            GoldTotal -= GoldToLevel[PlayerLevel - 1];
            PlayerLevel++;
        }

        Save();
    }


    public static Dictionary<string, AudioClip> Audio;

    /// <summary>
    /// Guards Init so a repeat call does not re-add dictionary keys or reload saved values over
    /// current ones.
    /// </summary>
    static bool loaded = false;



    public static void Init()
    {
        if (loaded)
            return;

        StatLevels = new Dictionary<StatType, int>();
        StatLevels.Add(StatType.health, 1);
        StatLevels.Add(StatType.energy, 1);
        StatLevels.Add(StatType.hunger, 1);
        StatLevels.Add(StatType.water, 1);

        StatUpgradePrices = new Dictionary<StatType, int[]>();
        StatUpgradePrices.Add(StatType.health, new int[] { 200, 300, 400, 500, 600, 700, 800, 900,1000,1100});
        StatUpgradePrices.Add(StatType.energy, new int[] { 200, 300, 400, 500, 600, 700, 800, 900,1000,1100 });
        StatUpgradePrices.Add(StatType.hunger, new int[] { 200, 300, 400, 500, 600, 700, 800, 900,1000,1100 });
        StatUpgradePrices.Add(StatType.water, new int[] { 200, 300, 400, 500, 600, 700, 800, 900,1000,1100 });

        InitAudio();

        Load();

        loaded = true;
    }

    public static int GetUpgradePrice(StatType type)
    {
        // Levels map to index level − 1, so level 1 costs 200. Only levels 1 to 10 have a price.
        return StatUpgradePrices[type][StatLevels[type]-1];
    }


    static void InitAudio()
    {
        Audio = new Dictionary<string, AudioClip>();

        string path = "sound";
        var clips = Resources.LoadAll<AudioClip>(path);
        foreach (var clip in clips)
        {
            // Clip names are the keys, so two clips with the same name make Add throw.
            Audio.Add(clip.name, clip);
        }
    }

    public static void Save()
    {
        PlayerPrefs.SetInt("GoldCurrent", GoldCurrent);
        PlayerPrefs.SetInt("GoldTotal", GoldTotal);
        PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
        PlayerPrefs.SetInt("HigestLevel", HigestLevel);
        PlayerPrefs.SetInt("TutorialCompleted", TutorialCompleted ? 1 : 0);

        PlayerPrefs.SetInt("HealthLevel", StatLevels[StatType.health]);
        PlayerPrefs.SetInt("EnergyLevel", StatLevels[StatType.energy]);
        PlayerPrefs.SetInt("HungerLevel", StatLevels[StatType.hunger]);
        PlayerPrefs.SetInt("WaterLevel", StatLevels[StatType.water]);
    }

    public static void Load()
    {
        // The GoldCurrent key marks an existing save. Without it, defaults are written instead of
        // reading missing keys.
        if (!PlayerPrefs.HasKey("GoldCurrent"))
        {
            LoadDefault();
            return;
        }

        GoldCurrent = PlayerPrefs.GetInt("GoldCurrent");
        GoldTotal = PlayerPrefs.GetInt("GoldTotal");
        PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
        HigestLevel = PlayerPrefs.GetInt("HigestLevel");
        TutorialCompleted = PlayerPrefs.GetInt("TutorialCompleted") == 1;

        StatLevels[StatType.health] = PlayerPrefs.GetInt("HealthLevel");
        StatLevels[StatType.energy] = PlayerPrefs.GetInt("EnergyLevel");
        StatLevels[StatType.hunger] = PlayerPrefs.GetInt("HungerLevel");
        StatLevels[StatType.water] = PlayerPrefs.GetInt("WaterLevel");
    }

    /// <summary>
    /// A first run starts with 0 gold and level 1, and these values are saved at once so later
    /// loads find them.
    /// </summary>
    public static void LoadDefault()
    {
        GoldCurrent = 0;
        GoldTotal = 0;
        PlayerLevel = 1;
        HigestLevel = 1;

        StatLevels[StatType.health] = 1;
        StatLevels[StatType.energy] = 1;
        StatLevels[StatType.hunger] = 1;
        StatLevels[StatType.water] = 1;

        Save();
    }
}
