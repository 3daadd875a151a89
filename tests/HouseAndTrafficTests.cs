/*
 * Exercises the house's door triggers, the room check that hides items, the lawn and house
 * entries, the screen fader, the friend's walk and the car triggers. Each fact builds a small
 * scene with Play.Make and moves objects along x with Play.MoveTo. A mover overlaps a trigger when
 * it is placed at that trigger's x, and it leaves by moving far away. Every fact starts from
 * Play.Clear, either directly or through Check. Timed behaviour is checked by running to just
 * short of each limit and then just past it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HouseAndTrafficTests
{
    /// <summary>
    /// The walker starts at x -10, far from both door triggers at -2 and 2. It gets a solid
    /// collider so the triggers can register it.
    /// </summary>
    static GameObject Man()
    {
        GameObject man = Play.Make("Man", -10, tag: "Man");
        man.AddComponent<BoxCollider>();
        return man;
    }

    /// <summary>A room's items holding the DoubleCheck child that the doors start.</summary>
    static GameObject Room(string name, bool active)
    {
        GameObject items = Play.Make(name, 100);
        // The check sits at x 100, and the man moves only between -10 and 10 in the door facts, so
        // he never enters the check's own trigger.
        GameObject check = Play.Make("DoubleCheck", 100, items);
        Play.Trigger(check);
        DoubleCheck doubleCheck = check.AddComponent<DoubleCheck>();
        doubleCheck.RoomItems = items;
        // The check starts disabled, so its countdown runs only once a door or Check turns it on.
        doubleCheck.enabled = false;
        // The door facts pass false here so they can see the opener switch the items on.
        items.SetActive(active);
        return items;
    }

    /// <summary>A door with its Inside trigger as first child and its Outside trigger beside it.</summary>
    static (Animator door, GameObject inside, GameObject outside) Door()
    {
        GameObject door = Play.Make("Door", 0);
        // Inside is at x 2 and Outside at x -2, so moving the man to -2 enters the outside trigger
        // and moving him to 2 enters the inside one.
        GameObject inside = Play.Make("Inside", 2, door);
        GameObject outside = Play.Make("Outside", -2, door);
        Play.Trigger(inside);
        Play.Trigger(outside);
        // The door's own solid collider is expected to be switched off while the door is open and
        // back on after it closes.
        door.AddComponent<BoxCollider>();
        return (door.AddComponent<Animator>(), inside, outside);
    }

    [Fact]
    public void OuterDoorOpensForTheManAndClosesFiveSecondsLater()
    {
        Play.Clear();
        GameObject man = Man();
        GameObject items = Room("RoomItems", false);
        (Animator door, GameObject inside, GameObject outside) = Door();
        inside.AddComponent<DoorOpenInside>().RoomItems = items;
        outside.AddComponent<DoorOpenOutside>().RoomItems = items;
        // One frame runs before anything moves, with the man still out of reach at -10.
        Engine.Frame(0.1f);

        Play.MoveTo(man, -2);
        DoubleCheck check = items.transform.Find("DoubleCheck").GetComponent<DoubleCheck>();
        Assert.True(door.GetBool("openDoor"));
        Assert.False(inside.activeSelf);
        Assert.True(items.activeSelf);
        Assert.True(check.enabled);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        // The man leaves, then the fact runs 4.7 s and 0.3 s more to bracket the five-second
        // close. The door is still open just before that point and shut just after, with its
        // collider and both triggers restored.
        Play.MoveTo(man, -10);
        Engine.Run(4.7f);
        Assert.True(door.GetBool("openDoor"));
        Engine.Run(0.3f);
        Assert.False(door.GetBool("openDoor"));
        Assert.True(inside.activeSelf);
        Assert.True(outside.GetComponent<BoxCollider>().enabled);
        Assert.True(door.GetComponent<BoxCollider>().enabled);

        // The DoubleCheck has been on for about 5.1 s, and the steps below add over 5 s more,
        // which is enough for its ten-second countdown to hide the items. It is switched off here
        // so the final inactive items come from the inside exit alone.
        check.enabled = false;
        Play.MoveTo(man, 2);
        Assert.True(door.GetBool("inside"));
        Assert.False(outside.activeSelf);
        Play.MoveTo(man, 10);
        // 5.1 s passes the five-second close after leaving from the inside.
        Engine.Run(5.1f);
        Assert.False(door.GetBool("inside"));
        Assert.True(outside.activeSelf);
        Assert.False(items.activeSelf);
    }

    [Fact]
    public void InnerDoorsSwapTheDoubleChecksAndTheRoomsItems()
    {
        Play.Clear();
        GameObject man = Man();
        // The previous room is a plain object with no DoubleCheck, and it is expected to be off
        // once the door has closed.
        GameObject previous = Play.Make("PreviousRoom", 100);
        GameObject next = Room("NextRoom", false);
        GameObject outerCheck = Play.Make("DCheck", 100);
        GameObject innerCheck = Play.Make("InnerDCheck", 100);
        // The outer check starts off and the inner one on, so the swap on entering from outside
        // shows as outer on and inner off.
        outerCheck.SetActive(false);
        (Animator door, GameObject inside, GameObject outside) = Door();
        InnerDoorOpenOutside opener = outside.AddComponent<InnerDoorOpenOutside>();
        (opener.previousRoomItems, opener.nextRoomItems, opener.dCheck, opener.innerDCheck) = (previous, next, outerCheck, innerCheck);
        InnerDoorOpenInside insideOpener = inside.AddComponent<InnerDoorOpenInside>();
        (insideOpener.dCheck, insideOpener.innerDCheck) = (outerCheck, innerCheck);
        Engine.Frame(0.1f);

        Play.MoveTo(man, -2);
        Assert.True(door.GetBool("openDoor"));
        Assert.False(inside.activeSelf);
        Assert.True(outerCheck.activeSelf);
        Assert.False(innerCheck.activeSelf);
        Assert.True(next.activeSelf);
        Assert.True(next.transform.Find("DoubleCheck").GetComponent<DoubleCheck>().enabled);
        Play.MoveTo(man, -10);
        // Past five seconds the door shuts and the previous room's items are switched off.
        Engine.Run(5.1f);
        Assert.False(door.GetBool("openDoor"));
        Assert.False(previous.activeSelf);

        // Coming back through the inside trigger reverses the pair of checks.
        Play.MoveTo(man, 2);
        Assert.True(door.GetBool("inside"));
        Assert.False(outside.activeSelf);
        Assert.False(outerCheck.activeSelf);
        Assert.True(innerCheck.activeSelf);
        Play.MoveTo(man, 10);
        Engine.Run(5.1f);
        Assert.False(door.GetBool("inside"));
        Assert.True(outside.activeSelf);
    }

    /// <summary>
    /// Shared setup for both DoubleCheck facts: the room is shown and its check is counting, with
    /// the player at x 0, outside the check's trigger at x 100.
    /// </summary>
    static (GameObject items, DoubleCheck check, GameObject player) Check()
    {
        Play.Clear();
        GameObject items = Room("RoomItems", true);
        GameObject player = Play.Make("Player", 0, tag: "Player");
        player.AddComponent<BoxCollider>();
        DoubleCheck check = items.transform.Find("DoubleCheck").GetComponent<DoubleCheck>();
        check.enabled = true;
        // StartCountDown marks the start of the ten seconds that both facts measure from.
        check.StartCountDown();
        return (items, check, player);
    }

    [Fact]
    public void DoubleCheckSwitchesTheItemsOffWhenNoPlayerCameInTenSeconds()
    {
        (GameObject items, DoubleCheck check, _) = Check();
        // 9.8 s and then 0.4 s more bracket the ten-second limit. The items are still on at 9.8 s
        // and off by 10.2 s, and the check also disables itself.
        Engine.Run(9.8f);
        Assert.True(items.activeSelf);
        Engine.Run(0.4f);
        Assert.False(items.activeSelf);
        Assert.False(check.enabled);
    }

    [Fact]
    public void DoubleCheckKeepsTheItemsOnWhenThePlayerCameInTime()
    {
        (GameObject items, DoubleCheck check, GameObject player) = Check();
        Engine.Run(5);
        // Reaching the trigger at x 100 within ten seconds disables the check, so 11 s more leaves
        // the items on.
        Play.MoveTo(player, 100);
        Assert.False(check.enabled);
        Engine.Run(11);
        Assert.True(items.activeSelf);

        // The player leaves and the check is re-armed, showing that a fresh countdown works again:
        // 10.2 s with nobody inside hides the items.
        Play.MoveTo(player, 0);
        check.enabled = true;
        check.StartCountDown();
        Engine.Run(10.2f);
        Assert.False(items.activeSelf);
    }

    [Fact]
    public void LawnAndHouseEntriesMoveThePlayerBehindAFadingBlackScreen()
    {
        Play.Clear();
        Image black = Play.Make("BlackScreen", 200).AddComponent<Image>();
        black.gameObject.SetActive(false);
        GameObject kitchen = Play.Make("Kitchen", 200);
        GameObject lawn = Play.Make("Lawn", 200);
        lawn.SetActive(false);
        // The three entries share one EnterLawn setup, each with an Arrival child. EnterLawn at x
        // 10 lands at 50, EnterHouse at 60 lands at 30, and Window at 80 has its arrival at 0.
        foreach ((string name, float at, float arrival) in new[] { ("EnterLawn", 10f, 50f), ("EnterHouse", 60f, 30f), ("Window", 80f, 0f) })
        {
            GameObject entry = Play.Make(name, at);
            Play.Trigger(entry);
            Play.Make("Arrival", arrival, entry);
            EnterLawn enter = entry.AddComponent<EnterLawn>();
            (enter.blackScreen, enter.kitchen, enter.lawn) = (black, kitchen, lawn);
        }
        GameObject player = Play.Make("Player", 0, tag: "Player");
        player.AddComponent<BoxCollider>();

        // Although it is built the same way as the others, the Window entry is expected to leave
        // the player at 80 with no black screen.
        Play.MoveTo(player, 80);
        Assert.False(black.gameObject.activeSelf);
        Assert.Equal(80, player.transform.position.x);

        Play.MoveTo(player, 10);
        Assert.True(black.gameObject.activeSelf);
        Assert.False(kitchen.activeSelf);
        Assert.True(lawn.activeSelf);
        Assert.Equal(50, player.transform.position.x);
        // The fade runs about three seconds: alpha is between 0.3 and 0.7 at 2 s, and the screen
        // is gone by 3.1 s.
        Engine.Run(2);
        Assert.InRange(black.color.a, 0.3f, 0.7f);
        Engine.Run(1.1f);
        Assert.False(black.gameObject.activeSelf);

        // Arrival at 50 overlaps no entry, so only the move to 60 triggers EnterHouse. The
        // screen's alpha is expected back at 1 and the two rooms swapped back.
        Play.MoveTo(player, 60);
        Assert.Equal(1, black.color.a);
        Assert.True(kitchen.activeSelf);
        Assert.False(lawn.activeSelf);
        Assert.Equal(30, player.transform.position.x);
    }

    [Fact]
    public void FaderFadesInHoldsFadesOutAndHidesItself()
    {
        Play.Clear();
        GameObject screen = Play.Make("Fader", 0);
        Image image = screen.AddComponent<Image>();
        // Alpha starts at 0, so a first 0.05 s frame reaching 0.1 means a rate of 2 per second,
        // which gets to full after 0.5 s.
        image.color = new Color(0, 0, 0, 0);
        Fader fader = screen.AddComponent<Fader>();
        fader.ExecuteFading();
        Engine.Frame(0.05f);
        Assert.Equal(0.1f, image.color.a, 3);
        // The fact runs in 0.05 s steps. By 0.6 s alpha is exactly 1, it holds through 1.4 s, and
        // by 2.2 s it is 0 with the screen hidden.
        Engine.Run(0.55f, 0.05f);
        Assert.Equal(1, image.color.a);
        Engine.Run(0.8f, 0.05f);
        Assert.Equal(1, image.color.a);
        Engine.Run(0.8f, 0.05f);
        Assert.Equal(0, image.color.a);
        Assert.False(screen.activeSelf);
    }

    [Fact]
    public void FriendStopsWalkingWithinOneUnitOfTheStoppingPoint()
    {
        Play.Clear();
        GameObject friend = Play.Make("Friend", 0);
        Animator animator = friend.AddComponent<Animator>();
        FriendController controller = friend.AddComponent<FriendController>();
        controller.m_StoppingPoint = Play.Make("StoppingPoint", 10);
        // At 8.5 the friend is 1.5 from the stopping point at 10 and keeps walking. At 9.5, only
        // 0.5 away, walking stops and the controller disables itself.
        Play.MoveTo(friend, 8.5f);
        Assert.True(animator.GetBool("walk"));
        Play.MoveTo(friend, 9.5f);
        Assert.False(animator.GetBool("walk"));
        Assert.False(controller.enabled);
    }

    [Fact]
    public void PlayerTouchingATrafficCarSlowsItAndSwitchesItsDriverOffOnce()
    {
        Play.Clear();
        GameObject car = Play.Make("TrafficCar", 10);
        BoxCollider trigger = Play.Trigger(car);
        Rigidbody body = car.AddComponent<Rigidbody>();
        RCC_AICarController driver = car.AddComponent<RCC_AICarController>();
        car.AddComponent<dragthis>();
        GameObject player = Play.Make("PlayerCar", 0, tag: "Player");
        player.AddComponent<BoxCollider>();

        // Reaching the car at x 10 disables its trigger and its driver and sets drag to 15.
        Play.MoveTo(player, 10);
        Assert.False(trigger.enabled);
        Assert.False(driver.enabled);
        Assert.Equal(15, body.drag);
        // Drag is reset to 0, then the player leaves and returns. Drag staying 0 shows the
        // response fires only once, because the trigger is already off.
        body.drag = 0;
        Play.MoveTo(player, 0);
        Play.MoveTo(player, 10);
        Assert.Equal(0, body.drag);
    }

    [Fact]
    public void PoliceTriggerTurnsOffOnlyThePlayersControls()
    {
        Play.Clear();
        LevelManager levelManager = Play.Make("LevelManager", 100).AddComponent<LevelManager>();
        // The RCC field gets a bare Behaviour whose enabled flag the fact reads.
        levelManager.RCC = Play.Make("RCCCanvas", 100).AddComponent<Behaviour>();
        GameObject police = Play.Make("Police", 10);
        Play.Trigger(police);
        police.AddComponent<dragpolice>();
        GameObject traffic = Play.Make("TrafficCar", 0);
        traffic.AddComponent<BoxCollider>();
        GameObject player = Play.Make("PlayerCar", -10, tag: "Player");
        player.AddComponent<BoxCollider>();
        Rigidbody body = player.AddComponent<Rigidbody>();
        Engine.Frame(0.1f);

        // An untagged traffic car entering the police trigger leaves RCC enabled. Only the
        // Player-tagged car turns RCC off and gets drag 10.
        Play.MoveTo(traffic, 10);
        Assert.True(levelManager.RCC.enabled);
        Play.MoveTo(player, 10);
        Assert.False(levelManager.RCC.enabled);
        Assert.Equal(10, body.drag);
    }
}
