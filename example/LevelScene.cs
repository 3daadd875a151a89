/*
 * Builds in code the object tree that the game's scripts expect in the scene named
 * CrazyLevelScene. It is registered as the engine's SceneLoader, so it runs on the first frame
 * after each load of that scene. A single root holds the driving canvas, a LevelManager with ten
 * level roots, the GameManagerMaster with its panels and clips, and the player with a following
 * camera. Inside level 1 it adds a trigger hider wired to a Seek button.
 */
using UnityEngine;
using UnityEngine.UI;
using Utiltiy;

/// <summary>
/// The engine's part: the objects of the level scene, "CrazyLevelScene", built in code as the engine
/// would load them. Level 1 is a hide and seek level with one hider; the other levels are empty roots.
/// </summary>
public class LevelScene
{
    /// <summary>
    /// Replaced on every build. After a reload, read it again instead of keeping an older
    /// reference, because the load has cleared that reference's objects.
    /// </summary>
    public static LevelScene Current;

    public GameManagerMaster master;
    public LevelManager levelManager;
    public GameObject player;
    public GameObject hider;
    public GameObject cameraObject;
    public Button seek;

    public static void Build(UnityEngine.SceneManagement.Scene scene)
    {
        if (scene.name != "CrazyLevelScene")
            return;
        LevelScene built = new LevelScene();
        GameObject root = new GameObject(scene.name);
        // While the root is inactive, adding components wakes nothing, so no Awake sees a
        // half-wired object.
        root.SetActive(false);

        GameObject rcc = Child(root, "RCCCanvas");
        rcc.AddComponent<CanvasGroup>();
        built.levelManager = Child(root, "LevelManager").AddComponent<LevelManager>();
        built.levelManager.RCC = rcc.AddComponent<Behaviour>();
        // Index 0 to 9 holds Level1 to Level10, matching LevelManager's ShowLevel, which keeps
        // active only index level - 1.
        built.levelManager.levels = new GameObject[10];
        for (int i = 0; i < 10; i++)
            built.levelManager.levels[i] = Child(root, "Level" + (i + 1));

        GameObject manager = Child(root, "GameManagerMaster");
        manager.AddComponent<AudioSource>();
        manager.AddComponent<CLProgress>();
        GameManagerMaster master = built.master = manager.AddComponent<GameManagerMaster>();
        master.LevelManager = built.levelManager;
        // Panels created with false start hidden, while the pause button and the instructions
        // start shown.
        master.success = Child(root, "Success", false);
        master.failOneCanvas = Child(root, "FailOne", false);
        master.failed = Child(root, "Failed", false);
        master.pause = Child(root, "Pause", false);
        master.start = Child(root, "Start", false);
        master.rateus = Child(root, "RateUs", false);
        master.pausebutton = Child(root, "PauseButton");
        master.m_InsPanel = Child(root, "Instructions");
        master.m_UpButton = Child(root, "UpButton", false);
        master.ohno = new AudioClip { name = "ohno" };
        master.FailAudio = new AudioClip { name = "fail" };

        built.player = Child(root, "Player");
        built.player.tag = "Player";
        built.player.AddComponent<BoxCollider>();
        built.player.AddComponent<Animator>();
        built.player.AddComponent<PlayerMovement>();
        built.cameraObject = Child(root, "PlayerCamera");
        // With the player at the origin, VehicleCamera's Start stores the offset (0, 3, -5) and
        // keeps it in every LateUpdate.
        built.cameraObject.transform.position = new Vector3(0, 3, -5);
        built.cameraObject.AddComponent<VehicleCamera>().target = built.player.transform;

        GameObject levelOne = built.levelManager.levels[0];
        levelOne.AddComponent<AudioSource>();
        levelOne.AddComponent<LevelObjectsController>();
        built.seek = Child(root, "SeekButton", false).AddComponent<Button>();
        built.hider = Child(levelOne, "Hider");
        // Both boxes have size 1, so the player's box overlaps this trigger only when every axis
        // gap is under 1: at x 9.5 it overlaps, at x 9 it does not.
        built.hider.transform.position = new Vector3(10, 0, 0);
        built.hider.AddComponent<BoxCollider>().isTrigger = true;
        built.hider.AddComponent<Animator>();
        HideAndSeek hideAndSeek = built.hider.AddComponent<HideAndSeek>();
        hideAndSeek.Seek = built.seek;
        hideAndSeek.catching = new AudioClip { name = "catching" };

        // Activating the root wakes the whole tree at once, and Start follows on the next frame.
        root.SetActive(true);
        Current = built;
    }

    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }
}
