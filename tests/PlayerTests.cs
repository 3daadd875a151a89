/*
 * Checks the player's pick-up spots, the skin picked by gameplay.count, and the seek and
 * level-clear flow. gameplay.count is a static shared across facts, so each fact sets it before
 * building its objects. It picks both the skin and which button of a spot's pickup array is shown:
 * count 1 shows buttons[1], count 0 shows buttons[0]. Spots are triggers the player enters with
 * Play.MoveTo, and the level facts use Play.Level and LevelState.
 */
using UnityEngine;
using UnityEngine.UI;
using Utiltiy;
using Xunit;

public class PlayerTests
{
    /// <summary>
    /// All three hidden buttons call the same DoAction, so whichever one a spot shows drives the
    /// same handler.
    /// </summary>
    static (GameObject player, Button[] buttons) Player()
    {
        Play.Clear();
        GameObject player = Play.Make("Skin", 0, tag: "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<Animator>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        Button[] buttons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Play.Make("Action" + i, 50).AddComponent<Button>();
            buttons[i].gameObject.SetActive(false);
            buttons[i].onClick.AddListener(movement.DoAction);
        }
        return (player, buttons);
    }

    static pickItem Spot(float x, Button[] buttons, int animation)
    {
        GameObject spot = Play.Make("Spot", x);
        Play.Trigger(spot);
        // The Stand child sits 3 units off the spot in z. A spot with requirePosition is expected
        // to move the player onto it, which the z assertion checks.
        Play.Make("Stand", x, spot).transform.position = new Vector3(x, 0, 3);
        pickItem pick = spot.AddComponent<pickItem>();
        pick.pickup = buttons;
        pick.m_Animation = animation;
        return pick;
    }

    [Fact]
    public void PickingUpMovesThePlayerAndPlacingPutsTheItemAtTheSpot()
    {
        gameplay.count = 1;
        (GameObject player, Button[] buttons) = Player();
        GameObject pillow = Play.Make("Pillow", 30);
        pickItem pickUp = Spot(10, buttons, 1);
        pickUp.pickupItem = true;
        pickUp.requirePosition = true;
        pickUp.item = pillow;
        // The second spot at x 20 places the carried item at its Stand, (20, 0, 3).
        Spot(20, buttons, 2).placeItem = true;

        Play.MoveTo(player, 10);
        Assert.True(buttons[1].gameObject.activeSelf);
        Assert.False(buttons[0].gameObject.activeSelf);
        Assert.Equal(3, player.transform.position.z);
        buttons[1].onClick.Invoke();
        Assert.False(pillow.activeSelf);
        Assert.Equal("Action1", player.GetComponent<Animator>().playing);

        Play.MoveTo(player, 20);
        buttons[1].onClick.Invoke();
        Assert.True(pillow.activeSelf);
        Assert.Equal(new Vector3(20, 0, 3).ToString(), pillow.transform.position.ToString());
        Assert.Equal("Action2", player.GetComponent<Animator>().playing);
    }

    [Fact]
    public void ThrowingRemovesTheSpiderNet()
    {
        gameplay.count = 0;
        (GameObject player, Button[] buttons) = Player();
        pickItem net = Spot(10, buttons, 2);
        // A throwing spot with count 0 shows buttons[0] and is expected to switch itself off when
        // pressed.
        net.throwParticles = true;

        Play.MoveTo(player, 10);
        Assert.True(buttons[0].gameObject.activeSelf);
        buttons[0].onClick.Invoke();
        Assert.False(net.gameObject.activeSelf);
        Assert.Equal("Action2", player.GetComponent<Animator>().playing);
    }

    static (GameObject[] skins, GameObject[] buttons, EasyJoystick joystick, GameObject camera) Skins(int chosen)
    {
        Play.Clear();
        gameplay.count = chosen;
        GameObject root = Play.Make("Player", 0);
        // The root stays inactive until every controller field is filled in, then it is switched
        // on.
        root.SetActive(false);
        GameObject[] skins = new GameObject[3];
        GameObject[] buttons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            skins[i] = Play.Make("Skin" + i, i, root);
            buttons[i] = Play.Make("Buttons" + i, 0, root);
            buttons[i].SetActive(false);
        }
        GameObject camera = Play.Make("Camera", -5, root);
        // The camera first targets skin 1, so the facts can see whether it is retargeted.
        camera.AddComponent<VehicleCamera>().target = skins[1].transform;
        inAppPurchaseController controller = root.AddComponent<inAppPurchaseController>();
        (controller.FirstChoice, controller.SecondChoice, controller.ThirdChoice) = (skins[0], skins[1], skins[2]);
        (controller.buttonsForFC, controller.buttonsForSC, controller.buttonsForTC) = (buttons[0], buttons[1], buttons[2]);
        controller.PlayerCam = camera;
        EasyJoystick joystick = controller.m_Joystick = Play.Make("Joystick", 0, root).AddComponent<EasyJoystick>();
        root.SetActive(true);
        return (skins, buttons, joystick, camera);
    }

    [Fact]
    public void ChosenSkinIsShownSteeredAndFollowedByTheCamera()
    {
        (GameObject[] skins, GameObject[] buttons, EasyJoystick joystick, GameObject camera) = Skins(2);
        Assert.True(skins[2].activeSelf);
        Assert.False(skins[0].activeSelf || skins[1].activeSelf);
        Assert.True(buttons[2].activeSelf);
        Assert.False(buttons[0].activeSelf || buttons[1].activeSelf);
        Assert.Same(skins[2].transform, joystick.XAxisTransform);
        Assert.Same(skins[2].transform, joystick.YAxisTransform);

        Engine.Frame(0.1f);
        // The camera keeps its starting offset from skin 2: it was at -5 and the skin at 2, an x
        // offset of -7. Moving the skin to (4, 0, 1) therefore puts the camera at 4 - 7 = -3, with
        // z following to 1.
        skins[2].transform.position = new Vector3(4, 0, 1);
        Engine.Frame(0.1f);
        Assert.Equal(new Vector3(-3, 0, 1).ToString(), camera.transform.position.ToString());
    }

    [Fact]
    public void AnyOtherSkinIndexFallsBackToTheFirstSkin()
    {
        (GameObject[] skins, GameObject[] buttons, EasyJoystick joystick, GameObject camera) = Skins(7);
        Assert.True(skins[0].activeSelf);
        Assert.False(skins[1].activeSelf || skins[2].activeSelf);
        Assert.True(buttons[0].activeSelf);
        Assert.Same(skins[0].transform, joystick.XAxisTransform);
        Assert.Same(skins[1].transform, camera.GetComponent<VehicleCamera>().target);
    }

    [Fact]
    public void RendererGetsTheChosenSkinsMaterial()
    {
        Play.Clear();
        gameplay.count = 1;
        GameObject body = Play.Make("Body", 0);
        body.AddComponent<Renderer>();
        InAppSinglePlayerController controller = body.AddComponent<InAppSinglePlayerController>();
        // With count 1, one frame gives the renderer SecondChoice.
        controller.firstChoice = new Material();
        controller.SecondChoice = new Material();
        controller.ThirdChoice = new Material();
        Engine.Frame(0.1f);
        Assert.Same(controller.SecondChoice, body.GetComponent<Renderer>().material);
    }

    [Fact]
    public void SeekCatchesTheHiderInRangeAndClearsTheLevel()
    {
        LevelScene scene = Play.Level(0);
        GameObject seek = scene.seek.gameObject;
        // At 9.5 the seek button shows, and at 5 it hides again.
        Play.MoveTo(scene.player, 9.5f);
        Assert.True(seek.activeSelf);
        Play.MoveTo(scene.player, 5);
        Assert.False(seek.activeSelf);
        Play.MoveTo(scene.player, 9.5f);

        // Pressing seek plays the catching sound, pushes and marks the hider. mPeople reaches 1,
        // and the next frame saves index 1 as level index 0 cleared.
        Assert.Contains("Sound: catching", Play.Output(scene.seek.onClick.Invoke));
        Assert.False(seek.activeSelf);
        Assert.Equal("Push", scene.player.GetComponent<Animator>().playing);
        Assert.True(scene.hider.GetComponent<Animator>().GetBool("seeked"));
        Assert.Equal(1, LevelObjectsController.mPeople);
        Engine.Frame(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void LevelIsClearedOnlyOnceEveryHiderIsCaught()
    {
        Play.Clear();
        // levelUncleared resets the cleared flag that earlier facts may have left set.
        LevelState.levelUncleared();
        Play.Make("Player", 0, tag: "Player").AddComponent<Animator>();
        Play.Make("Level", 0).AddComponent<LevelObjectsController>();
        HideAndSeek[] hiders = new HideAndSeek[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject hider = Play.Make("Hider" + i, 10 * (i + 1));
            hider.AddComponent<Animator>();
            hiders[i] = hider.AddComponent<HideAndSeek>();
        }
        Engine.Frame(0.1f);
        // Catching one hider of two leaves the level uncleared, and only the second catch clears
        // it.
        hiders[0].gotCought();
        Engine.Frame(0.1f);
        Assert.False(LevelState.levelCleared());
        hiders[1].gotCought();
        Engine.Frame(0.1f);
        Assert.True(LevelState.levelCleared());
    }
}
