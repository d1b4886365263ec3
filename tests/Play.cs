using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the example host does for a test: a fresh engine with the example's scenes, a scene
/// loaded and started, and what the scripts print.
/// </summary>
static class Play
{
    public static void Fresh()
    {
        Engine.Reset();
        Scenes.Register();
        MyAudioSettings.soundEffects = MyAudioSettings.background = 1;
    }

    /// <summary>Runs the frame that loads and starts the scene.</summary>
    public static void Open(int scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    public static void Load(int scene)
    {
        Fresh();
        Open(scene);
    }

    public static bool Active(string name) => GameObject.Find(name) != null;

    public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    public static GameStatus Status => LevelControl.Instance.gameStatus;

    public static AudioSource Music => GameObject.Find("Sound").GetComponent<AudioSource>();

    public static void Move(string name, float x, float y, float z)
    {
        GameObject.Find(name).transform.position = new Vector3(x, y, z);
        Engine.Frame();
    }

    public static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
