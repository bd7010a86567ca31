using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the player afresh on "menu" and acts through the example's commands.</summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(output);
        Engine.Reset();
        Debug.isDebugBuild = false;
        Scenes.Open();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var c in commands) Commands.Run(c);
        Assert.Empty(Engine.Errors);
        return output.ToString().Substring(from);
    }

    /// <summary>From the menu into the game scene on that level, its first frame run; the tutorial seen unless asked.</summary>
    protected void StartLevel(int level, bool tutorialSeen = true)
    {
        if (tutorialSeen) PlayerPrefs.SetInt("tutor", 1);
        PlayerPrefs.SetInt("LevelEnded", level - 1);
        Engine.LoadScene("menu");
        Do("wait 0", "click Campaign", "click Level" + level, "wait 0");
        Assert.Equal(level, Info.LevelCurrent);
    }

    /// <summary>What a direct call prints (for a call no button makes).</summary>
    protected static string Printed(Action act)
    {
        var was = Console.Out;
        var sw = new StringWriter();
        Console.SetOut(sw);
        try { act(); } finally { Console.SetOut(was); }
        return sw.ToString();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static GameManager.PlayerData Info => GameManager.Instance.playerInfo;
}
