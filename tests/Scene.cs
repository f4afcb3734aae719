using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game's state is static, as in the engine, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays typed commands through the start on a fresh game state and reads the scene back.</summary>
public abstract class Scene
{
    protected Scene()
    {
        LevelScene.Register();
        PlayerPrefs.DeleteAll();
        GameManager.Instance.gameoverStatus = GameManager.Instance.Reward = GameManager.Instance.nextMsg = false;
        Program.Execute("stick 0 0");
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        var printed = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(printed);
        try
        {
            foreach (string line in lines)
                Program.Execute(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static GameObject Object(string name) => GameObject.Find(name);

    protected static Vector3 Position(string name) => Object(name).transform.localPosition;

    protected static bool Active(string name) => Object(name).activeSelf;

    protected static string TimerText => Object("Timer").GetComponent<UnityEngine.UI.Text>().text;

    protected static RadarSystem Radar => Object("MainCamera").GetComponent<RadarSystem>();
}
