using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine's part for the tests: a fresh scene, objects placed in it, the console read.</summary>
static class Play
{
    /// <summary>Loads the level scene with the saved level index and runs its first frame.</summary>
    public static LevelScene Level(int savedIndex, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Clear();
        Application.platform = platform;
        Engine.BuildScenes = new[] { "MainMenu", "CrazyLevelScene" };
        Engine.SceneLoader = LevelScene.Build;
        PlayerPrefs.SetInt("Level", savedIndex);
        SceneManager.LoadSceneAsync("CrazyLevelScene");
        Engine.Frame(0.1f);
        return LevelScene.Current;
    }

    public static void Clear()
    {
        Engine.Clear();
        Time.timeScale = 1;
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    public static GameObject Make(string name, float x, GameObject parent = null, string tag = "Untagged")
    {
        GameObject made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, 0, 0);
        if (parent != null)
            made.transform.parent = parent.transform;
        return made;
    }

    public static BoxCollider Trigger(GameObject on)
    {
        BoxCollider box = on.AddComponent<BoxCollider>();
        box.isTrigger = true;
        return box;
    }

    public static void MoveTo(GameObject mover, float x)
    {
        mover.transform.position = new Vector3(x, 0, 0);
        Engine.Frame(0.1f);
    }

    public static string Output(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            act();
        }
        finally
        {
            Console.SetOut(console);
        }
        return written.ToString();
    }
}
