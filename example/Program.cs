using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays level 1 as a user would, doing the engine's part: it loads the level scene, runs frames,
/// presses the buttons and walks the player to the hider. Each step is printed.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Engine.BuildScenes = new[] { "MainMenu", "CrazyLevelScene" };
        Engine.SceneLoader = LevelScene.Build;
        PlayerPrefs.SetInt("Level", 0);
        SceneManager.LoadSceneAsync("CrazyLevelScene");
        // Runs 21 frames of 0.1 s, and the first of them finishes the load and builds the scene.
        Engine.Run(2.1f);
        LevelScene scene = LevelScene.Current;
        Step("level " + LevelState.CurrentLevel + " set up, start panel shown: " + scene.master.start.activeSelf);

        scene.master.startok();
        Step("start pressed, time scale " + Time.timeScale + ", pause button shown: " + scene.master.pausebutton.activeSelf);

        // The player moves from x 0 toward the hider at x 10 in steps of 0.5, and the boxes
        // overlap after the 19th step, at x 9.5. If Seek never shows, this loop never ends.
        while (!scene.seek.gameObject.activeSelf)
        {
            scene.player.transform.position = Vector3.MoveTowards(scene.player.transform.position, scene.hider.transform.position, 0.5f);
            Engine.Frame(0.1f);
        }
        Step("player walked to the hider at " + scene.player.transform.position + ", Seek shown");

        scene.seek.onClick.Invoke();
        Engine.Frame(0.1f);
        Step("Seek pressed: player plays " + scene.player.GetComponent<Animator>().playing + ", hiders caught: " + LevelObjectsController.mPeople);
        Step("level cleared, progress saved: Level = " + PlayerPrefs.GetInt("Level"));

        Engine.Run(2.1f);
        Step("success panel shown: " + scene.master.success.activeSelf + ", time scale " + Time.timeScale);

        scene.master.nextLevel();
        Engine.Frame(0.1f);
        // If that frame finished a scene load, Current is a new build and not the one held in
        // scene.
        LevelScene next = LevelScene.Current;
        Step("next level pressed: scene " + SceneManager.GetActiveScene().name + " rebuilt, level " + LevelState.CurrentLevel
            + " set up, level 2 shown: " + next.levelManager.levels[1].activeSelf + ", level 1 hidden: " + !next.levelManager.levels[0].activeSelf);
    }

    static void Step(string what)
    {
        Console.WriteLine("== " + what);
    }
}
