/*
 * Tests play inside a level: the clock and its gold per minute, the secret shown at start, where
 * locked doors and their keys sit across seeds, opening and unlocking doors, and hiding. Each test
 * starts a game with Play.StartGame, sometimes with a fixed seed, and moves the player with
 * Play.WalkTo and Play.Do. It then checks the screen text, the printed sound lines and fields of
 * DoorScript, KeyScript and PlayerTriggers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    [Fact]
    public void LevelStartRunsTheTimerAndPaysEachMinute()
    {
        Play.StartGame();
        string screen = Play.Show();
        Assert.Contains("HintStart: Find the keys", screen);
        // Exactly one of the five numbered Secret labels is on screen.
        Assert.Single(Enumerable.Range(1, 5), i => screen.Contains("Secret" + i + ":"));
        Assert.DoesNotContain("AllSecrets", screen);
        Play.Do("wait 59.5");
        Assert.Contains("Timer: 00:59", Play.Show());
        Assert.Contains("Income: 0", Play.Show());
        // At 59.5 s no gold has been paid; by 61 s the first minute has paid 5, shown as income,
        // as gold and as a timed message, and saved under Gold.
        Play.Do("wait 1.5");
        screen = Play.Show();
        Assert.Contains("Timer: 01:01", screen);
        Assert.Contains("Income: 5", screen);
        Assert.Contains("Gold: 5", screen);
        Assert.Contains("TimedMessage: +5 gold", screen);
        Assert.Equal(5, PlayerPrefs.GetInt("Gold"));
        Play.Do("wait 60");
        Assert.Contains("Income: 10", Play.Show());

        // With all five monster flags saved, the restarted level shows the AllSecrets label.
        for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("monster" + i, 1);
        Play.Do("click Pause", "click PauseRestart", "wait 0.1");
        Assert.Contains("AllSecrets: every secret found", Play.Show());
    }

    [Fact]
    public void EachLockedDoorsKeyIsReachableWithoutIt()
    {
        // Across twelve seeds, each layout must lock exactly four doors and keep each such door's
        // key active. The door must be off the key's path from the operating room, so no key sits
        // behind its own door.
        for (int seed = 1; seed <= 12; seed++)
        {
            Play.StartGame("--seed", seed.ToString());
            DoorScript[] locked = Object.FindObjectsOfType<DoorScript>().Where(d => d.locked).ToArray();
            Assert.Equal(4, locked.Length);
            foreach (DoorScript door in locked)
            {
                Assert.True(door.opensMe.gameObject.activeSelf);
                Assert.DoesNotContain(door, door.opensMe.pathFromOperatingRoom);
            }
            Assert.True(DoorsManager.Instance.doors0.First(d => d.gameDoor).locked);
            Assert.Equal(2, KeysManager.Instance.keys2.Count(k => k.gameObject.activeSelf));
        }
    }

    [Fact]
    public void DoorsOpenAndKeysUnlockThem()
    {
        Play.StartGame("--seed", "2");
        DoorScript door2A = Play.Get<DoorScript>("Door2A"), door2B = Play.Get<DoorScript>("Door2B");
        // Takes 2A if it is locked and 2B otherwise, treating the other as free, so the test
        // expects exactly one of the pair locked under seed 2.
        DoorScript locked = door2A.locked ? door2A : door2B, free = locked == door2A ? door2B : door2A;
        // The player stands 1.5 units from the door along x, +x for 2A and -x for 2B; a 2A door at
        // x = 8 gives x = 9.5.
        Vector3 lockedSide = locked.transform.position + (locked == door2A ? new Vector3(1.5f, 0, 0) : new Vector3(-1.5f, 0, 0));
        Vector3 freeSide = free.transform.position + (free == door2A ? new Vector3(1.5f, 0, 0) : new Vector3(-1.5f, 0, 0));

        // Each approach first goes to x = 10 at the target's z and then moves along x.
        Play.WalkTo(10, lockedSide.z);
        Play.WalkTo(lockedSide.x, lockedSide.z);
        string output = Play.Do("click Use", "wait 1");
        Assert.Contains("[sound] " + locked.name + "Leaf: locked_door", output);
        Assert.Contains("HintDoorLocked", Play.Show());
        Assert.Contains("MsgDoorLocked: The door is locked", Play.Show());
        Assert.False(locked.isOpened);

        Play.WalkTo(10, freeSide.z);
        Play.WalkTo(freeSide.x, freeSide.z);
        Assert.Contains("[sound] " + free.name + "Leaf: door_open", Play.Do("click Use", "wait 1.2"));
        Assert.True(free.isOpened);
        // Opening turns the leaf 85 degrees, from 90 to 175 for 2A and from 270 to 355 for 2B;
        // closing turns it back.
        Assert.Equal(free == door2A ? 175 : 355, free.doorPositive.localRotation.eulerAngles.y, 1);
        Assert.Contains("[sound] " + free.name + "Leaf: door_close", Play.Do("click Use", "wait 1.2"));
        Assert.Equal(free == door2A ? 90 : 270, free.doorPositive.localRotation.eulerAngles.y, 1);

        Vector3 key = locked.opensMe.transform.position;
        Play.WalkTo(key.x, key.z);
        Assert.True(locked.opensMe.isPickedUp);
        Assert.False(locked.opensMe.gameObject.activeSelf);
        Play.WalkTo(freeSide.x, freeSide.z);
        Play.WalkTo(10, lockedSide.z);
        Play.WalkTo(lockedSide.x, lockedSide.z);
        // No wait is needed: with the key held, unlocking and opening both print from the one
        // click.
        output = Play.Do("click Use");
        Assert.Contains("[sound] " + locked.name + "Leaf: unlock_door", output);
        Assert.Contains("[sound] " + locked.name + "Leaf: door_open", output);
        Assert.Contains("MsgDoorUnlocked: The door is unlocked", Play.Show());
        Assert.True(locked.isOpened);
    }

    [Fact]
    public void KeyPickUpAndTheDoorLockedForEver()
    {
        Play.StartGame();
        KeyScript key = KeysManager.Instance.keys2.First(k => k.gameObject.activeSelf);
        Play.WalkTo(10, key.transform.position.z);
        string output = Play.WalkTo(key.transform.position.x, key.transform.position.z);
        Assert.Contains("[sound] KeyPickUpSound: key_pickup", output);
        Assert.True(key.isPickedUp);
        // The key taken here does not open Door2D, which still reports locked.
        Play.WalkTo(10, 11);
        Play.WalkTo(9.2f, 11);
        output = Play.Do("click Use", "wait 1");
        Assert.Contains("[sound] Door2DLeaf: locked_door", output);
        Assert.Contains("HintDoorLocked", Play.Show());
        Assert.Contains("MsgDoorLocked", Play.Show());
        Assert.False(Play.Get<DoorScript>("Door2D").isOpened);
    }

    [Fact]
    public void HidingWalksInAndRevealLeavesByTheRouteAhead()
    {
        Play.StartGame();
        Play.WalkTo(13, 4.2f);
        string output = Play.Do("click Use", "wait 0.1");
        Assert.Contains("[sound] HideoutSound: hideout", output);
        Assert.True(PlayerTriggers.Instance.isHiding);
        Assert.Null(Play.Obj("Use"));
        Play.Do("wait 1.5");
        // The positions are compared as strings, so the check holds to the precision
        // Vector3.ToString prints.
        Assert.Equal(new Vector3(14, 1.6f, 5).ToString(), Camera.main.transform.position.ToString());
        Assert.Contains("Reveal: Reveal", Play.Show());
        Assert.Null(Play.Obj("Use"));
        // Movement input is ignored while hiding, so the camera stays put.
        Play.Do("hold 0 1", "wait 1", "hold 0 0");
        Assert.Equal(new Vector3(14, 1.6f, 5).ToString(), Camera.main.transform.position.ToString());

        output = Play.Do("click Reveal", "wait 1.5");
        Assert.False(PlayerTriggers.Instance.isHiding);
        // Revealing steps out two units along -z from the hiding spot.
        Assert.Equal(new Vector3(14, 1.6f, 3).ToString(), Camera.main.transform.position.ToString());
        Assert.NotNull(Play.Obj("Use"));
        Assert.Null(Play.Obj("Reveal"));

        Play.WalkTo(10, 8);
        Play.WalkTo(46, 11.5f);
        Play.Do("click Use", "wait 1.5", "click Reveal", "wait 1.5");
        Assert.Equal(new Vector3(47, 1.6f, 14).ToString(), Camera.main.transform.position.ToString());
    }
}
