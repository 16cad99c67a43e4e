/*
 * Drives the game through Play to check the floor-2 greeter and the monster it wakes: which
 * greeter takes charge for each seed, patrol routes and rests, sight, hearing, chasing to doors,
 * opening doors by chance, catching and finding a hidden player, and the rhythm of moan and step
 * sounds. Wake restarts the game until the wanted greeter is in charge, rouses it and returns the
 * scene's MonsterMind. Place then resets that monster's private flags through Set and gives it a
 * fresh patrol destination, so each check starts from a known pose. Most asserts match sound and
 * log lines in the text Play.Do returns, and compare the NavMeshAgent's speed and destination to
 * tell patrol from chase.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class MonsterTests
{
    /// <summary>
    /// Starts on the first seed that puts the named greeter in charge, wakes it with quiet steps
    /// and takes the player out of its way; the floor-0 doors are closed by then.
    /// </summary>
    static MonsterMind Wake(string greeter)
    {
        // The loop has no upper bound: it stops only at the first seed whose in-charge greeter
        // carries the given name.
        for (int seed = 1; ; seed++)
        {
            Play.StartGame("--seed", seed.ToString());
            if (MonstersManager.Instance.floor2.First(g => g.inCharge).name == greeter) break;
        }
        // A walk at 0.4 push enters the wake-up zone with quiet steps; the first test shows this
        // opens Door2C and enables the greeter's brain.
        Play.WalkTo(10, 22.5f, 0.4f);
        // The player is moved to (10, 0, 45), well away from the monster, before the two-second
        // wait in which the greeter comes to life.
        Play.Player.position = new Vector3(10, 0, 45);
        Play.Do("wait 2");
        // The first MonsterMind in the scene is taken as the woken greeter.
        return UnityEngine.Object.FindObjectOfType<MonsterMind>();
    }

    /// <summary>
    /// Puts the monster on patrol from x, z to the given point, as if a route had just begun.
    /// </summary>
    static NavMeshAgent Place(MonsterMind monster, float x, float z, float toX, float toZ)
    {
        // The monster first spends one 0.02 s step at (25, 0, -20), and only after that frame are
        // its door flags cleared and its real pose set.
        monster.transform.position = new Vector3(25, 0, -20);
        Play.Do("wait 0.02");
        // A door crossing from an earlier route would otherwise carry over into the new one.
        foreach (string passed in new[] { "passedDoorIn", "passedDoorOut" }) Set(monster.GetComponentInChildren<MonsterTriggers>(), passed, false);
        monster.transform.position = new Vector3(x, 0, z);
        // The monster faces along its route: for Place(monster, 40, 2, 40, 30) the look vector is
        // (0, 0, 28), straight down +z.
        monster.transform.rotation = Quaternion.LookRotation(new Vector3(toX - x, 0, toZ - z));
        // Relaxing, chasing and door-opening flags are cleared, and the two timers are set so a
        // check is not cut short by a pending action.
        foreach (string state in new[] { "isRelaxing", "isChasingPlayer", "isOpeningTheDoor" }) Set(monster, state, false);
        Set(monster, "currentActionTimer", 100f);
        Set(monster, "constantLookUpTimer", 1f);
        NavMeshAgent agent = monster.GetComponent<NavMeshAgent>();
        // Patrol speed is set here so later asserts can compare agent.speed with chaseSpeed to see
        // whether a chase began.
        agent.speed = monster.patrolSpeed;
        agent.SetDestination(new Vector3(toX, 0, toZ));
        return agent;
    }

    static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are found; a misspelled name or a public field makes
        // GetField return null and the call throw.
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);
    }

    static string Hide(float x, float z)
    {
        Play.Player.position = new Vector3(x, 0, z);
        // Use is clicked beside a hideout and 1.5 s pass so hiding has finished; the output of
        // these commands is returned.
        return Play.Do("wait 0.1", "click Use", "wait 1.5");
    }

    [Fact]
    public void OneGreeterTakesChargeAndTheZoneWakesItOnce()
    {
        // Every seed from 1 to 8 must have exactly one greeter in charge, and across those seeds
        // exactly two different names must take charge.
        string[] inCharge = Enumerable.Range(1, 8).Select(seed =>
        {
            Play.StartGame("--seed", seed.ToString());
            Assert.Single(MonstersManager.Instance.floor2, g => g.inCharge);
            return MonstersManager.Instance.floor2.First(g => g.inCharge).name;
        }).Distinct().ToArray();
        Assert.Equal(2, inCharge.Length);

        // With no arguments Play.Start uses seed 1.
        Play.StartGame();
        MonsterGreet greeter = MonstersManager.Instance.floor2.First(g => g.inCharge), other = MonstersManager.Instance.floor2.First(g => !g.inCharge);
        Assert.False(greeter.brain.enabled);
        string output = Play.WalkTo(10, 22.5f, 0.4f) + Play.Do("wait 1.5");
        Assert.Contains("[sound] Door2CLeaf: door_open", output);
        Assert.True(greeter.brain.enabled && greeter.gameObject.activeInHierarchy);
        Assert.False(other.brain.enabled);
        // The zone object is gone once it has fired.
        Assert.Null(Play.Obj("WakeUpZone"));
        Assert.Contains("[sound] GirlGreetSpecial: girl_laugh", output);
        Assert.Contains("[sound] Door0ALeaf: door_close", output);
        Assert.Contains("[sound] ExitDoorLeaf: locked_door", output);
        // Stepping out to z 20 and back in must not reopen Door2C or laugh again, so the zone
        // wakes the greeter only once.
        Play.WalkTo(10, 20, 0.4f);
        output = Play.WalkTo(10, 22.5f, 0.4f) + Play.Do("wait 2");
        Assert.DoesNotContain("Door2CLeaf: door_open", output);
        Assert.DoesNotContain("girl_laugh", output);
    }

    [Fact]
    public void MonsterPatrolsRoutePointsAndRelaxesBetween()
    {
        MonsterMind monster = Wake("Neighbour");
        NavMeshAgent agent = monster.GetComponent<NavMeshAgent>();
        // Every route target must be the position of a floor-0 door, key or hideout.
        Vector3[] points = DoorsManager.Instance.doors0.Select(d => d.transform.position)
            .Concat(KeysManager.Instance.keys0.Select(k => k.transform.position))
            .Concat(HideoutManager.Instance.hideouts0.Select(h => h.position)).ToArray();
        for (int route = 0; route < 3; route++)
        {
            Assert.Contains(agent.destination, points);
            Assert.Equal(monster.patrolSpeed, agent.speed);
            // Polls in 0.1 s steps, up to 600 of them (60 s), until the agent arrives and drops
            // its path.
            for (int i = 0; i < 600 && agent.hasPath; i++) Play.Do("wait 0.1");
            Assert.False(agent.hasPath);
            // After arriving the monster rests: still no path 1.5 s later, but a new one within a
            // further 0.6 s, so each rest ends between 1.5 and 2.1 s.
            Play.Do("wait 1.5");
            Assert.False(agent.hasPath);
            Play.Do("wait 0.6");
            Assert.True(agent.hasPath);
        }
    }

    [Fact]
    public void MonsterChasesWhatItSeesButNotAHiddenPlayer()
    {
        MonsterMind monster = Wake("Nurse");
        // The player hides and then its transform is moved 6 units in front of the monster; vision
        // must still fail while hidden.
        Hide(47, 11.2f);
        Play.Player.position = new Vector3(40, 0, 8);
        NavMeshAgent agent = Place(monster, 40, 2, 40, 30);
        Assert.False(monster.GetComponentInChildren<MonsterVision>().CheckForPlayer());
        Play.Do("wait 1.2");
        Assert.NotEqual(monster.chaseSpeed, agent.speed);

        // After Reveal the same layout is seen, and within 1.2 s the agent chases at chaseSpeed
        // toward the player's exact point.
        Play.Do("click Reveal", "wait 1.5");
        Play.Player.position = new Vector3(40, 0, 8);
        Place(monster, 40, 2, 40, 30);
        Assert.True(monster.GetComponentInChildren<MonsterVision>().CheckForPlayer());
        Play.Do("wait 1.2");
        Assert.Equal(monster.chaseSpeed, agent.speed);
        Assert.Equal(new Vector3(40, 0, 8), agent.destination);
        // At z -3 the player is behind a monster at z 2 facing +z, so vision fails.
        Play.Player.position = new Vector3(40, 0, -3);
        Assert.False(monster.GetComponentInChildren<MonsterVision>().CheckForPlayer());
    }

    [Fact]
    public void MonsterHearsLoudStepsWithinItsDistance()
    {
        MonsterMind monster = Wake("Neighbour");
        // Zero patrol speed keeps the monster standing at (40, 2), facing -z, so the player at z 4
        // is behind it and only hearing can start a chase.
        monster.patrolSpeed = 0;
        Place(monster, 40, 2, 40, -30);
        Play.Player.position = new Vector3(40, 0, 4);
        // Two units away a 0.4 push is too quiet; ten units away a full push is out of range; two
        // units away a full push is heard and the agent switches to chaseSpeed.
        Assert.DoesNotContain("hears", Play.Do("hold 0 0.4", "wait 1.5", "hold 0 0"));
        Play.Player.position = new Vector3(40, 0, 12);
        Assert.DoesNotContain("hears", Play.Do("hold 0 1", "wait 1", "hold 0 0"));
        Play.Player.position = new Vector3(40, 0, 4);
        Assert.Contains("Monster hears your step", Play.Do("hold 0 1", "wait 0.5", "hold 0 0"));
        Assert.Equal(monster.chaseSpeed, monster.GetComponent<NavMeshAgent>().speed);

        // A target 0.2 units toward -z turns the monster away from the player at z 5, so the walk
        // to 6.5 is again caught by hearing alone.
        NavMeshAgent agent = Place(monster, 40, 2, 40, 1.8f);
        Play.Player.position = new Vector3(40, 0, 5);
        Play.Do("wait 0.3");
        Assert.Contains("Monster hears your step", Play.WalkTo(40, 6.5f));
        Play.Do("wait 1.5");
        Assert.Equal(monster.chaseSpeed, agent.speed);
    }

    /// <summary>
    /// The player is seen at door 0A (or the door at z) from the corridor and then steps out of
    /// sight: the chase ends at the closed door, seen from outside.
    /// </summary>
    static string ChaseToDoor(MonsterMind monster, float z = 6)
    {
        // The monster starts 4 units from the player and faces it along -x; after 1.1 s of being
        // seen the player jumps to (48, 0, 18) and 3.5 s pass.
        Play.Player.position = new Vector3(38, 0, z);
        Place(monster, 42, z, 38, z);
        Play.Do("wait 1.1");
        Play.Player.position = new Vector3(48, 0, 18);
        return Play.Do("wait 3.5");
    }

    [Fact]
    public void ChaseAtAClosedDoorOpensItAfterTheWaitOrFakes()
    {
        MonsterMind monster = Wake("Nurse");
        DoorScript door = Play.Get<DoorScript>("Door0A");
        // The Nurse leaves Door0A closed through the chase and opens it within the next second.
        string output = ChaseToDoor(monster);
        Assert.False(door.isOpened);
        output = Play.Do("wait 1");
        Assert.Contains("[sound] Door0ALeaf: door_open", output);
        Assert.True(door.isOpened);

        // Wake restarts the game, so the door is closed again; the Neighbour never opens it, even
        // after 3 more seconds.
        monster = Wake("Neighbour");
        door = Play.Get<DoorScript>("Door0A");
        output = ChaseToDoor(monster) + Play.Do("wait 3");
        Assert.DoesNotContain("Door0ALeaf: door_open", output);
        Assert.False(door.isOpened);

        // With z 14 the chase ends at Door0C, which the Nurse opens, and the expected reset line
        // is logged.
        output = ChaseToDoor(Wake("Nurse"), 14) + Play.Do("wait 2");
        Assert.Contains("[sound] Door0CLeaf: door_open", output);
        Assert.Contains("сброс медсестры, причина: в помещении нет укрытий", output);
    }

    [Fact]
    public void PatrolOpensDoorsByChanceAndInspectsOpenRooms()
    {
        MonsterMind monster = Wake("Nurse");
        // With chance 0 a walk past Door0A at z 6 opens nothing.
        monster.chanceToOpenDoorWhilePatroling = 0;
        Place(monster, 42, 6, 34, 6);
        Assert.DoesNotContain("door_open", Play.Do("wait 3"));
        Assert.False(Play.Get<DoorScript>("Door0A").isOpened);

        // With chance 1 the monster opens Door0C, and 1.5 s later heads to (33, 0, 14) inside the
        // room.
        monster.chanceToOpenDoorWhilePatroling = 1;
        NavMeshAgent agent = Place(monster, 42, 14, 34, 14);
        Assert.Contains("[sound] Door0CLeaf: door_open", Play.Do("wait 2"));
        Play.Do("wait 1.5");
        Assert.Equal(new Vector3(33, 0, 14), agent.destination);

        monster.chanceToOpenDoorWhilePatroling = 0;
        // With Door0B triggered open, the Nurse picks one of two points behind it instead of
        // opening doors herself.
        Play.Get<DoorScript>("Door0B").BotTrigger(true);
        agent = Place(monster, 38, 10, 48, 10);
        Assert.Contains("выбираем точку за дверью", Play.Do("wait 4"));
        Assert.Contains(agent.destination, new[] { new Vector3(46, 0, 10), new Vector3(47, 0, 12) });

        // The Neighbour, walking the same route, closes the open Door0B instead.
        monster = Wake("Neighbour");
        monster.chanceToOpenDoorWhilePatroling = 0;
        Play.Get<DoorScript>("Door0B").BotTrigger(true);
        Place(monster, 38, 10, 48, 10);
        Assert.Contains("[sound] Door0BLeaf: door_close", Play.Do("wait 3"));
        Assert.False(Play.Get<DoorScript>("Door0B").isOpened);
    }

    [Fact]
    public void CatchNeedsTheDistanceAndTheSensorRay()
    {
        MonsterMind monster = Wake("Nurse");
        // Zero speeds keep the monster at (40, 2) while the player is moved around it.
        monster.chaseSpeed = monster.patrolSpeed = 0;
        Place(monster, 40, 2, 40, 30);
        Play.Player.position = new Vector3(40, 0, 3.2f);
        Play.Do("wait 1.2");
        Assert.True(monster.GetComponentInChildren<MonsterTriggers>().isSeePlayer);
        Assert.Null(Play.Obj("LosePanel"));
        // At 0.7 units the trigger reports no sight and no game over follows, so closeness alone
        // does not catch the player.
        Play.Player.position = new Vector3(40, 0, 1.3f);
        Assert.DoesNotContain("game_over", Play.Do("wait 0.5"));
        Assert.False(monster.GetComponentInChildren<MonsterTriggers>().isSeePlayer);

        // With invincibility on, 14 s at 0.8 units pass without a catch; the game-over sound comes
        // within the next 1.5 s.
        PlayerPrefs.SetInt("invincible", 1);
        Play.Player.position = new Vector3(40, 0, 2.8f);
        Assert.DoesNotContain("game_over", Play.Do("click Invincible", "wait 14"));
        Assert.Contains("[sound] GameOverSound: game_over_1", Play.Do("wait 1.5"));
        Assert.Contains("CauseOfDeath: Neighbour reached you", Play.Do("wait 3.5", "screen"));
    }

    [Fact]
    public void HiddenPlayerIsFoundOnlyPastTheHidingLimit()
    {
        MonsterMind monster = Wake("Nurse");
        // A 5 s hiding limit: a short hide and a pass by the hideout end nothing.
        monster.maxPlayerHidingTime = 5;
        Hide(33.5f, 3.9f);
        Place(monster, 33, 7, 33, 3);
        Assert.DoesNotContain("game_over", Play.Do("wait 3"));

        Play.Do("click Reveal", "wait 1.5");
        // After Reveal the player turns invisible and hides for over 5 s; the next pass still ends
        // nothing.
        PlayerPrefs.SetInt("invisible", 1);
        Play.Do("click Invisible");
        Hide(33.5f, 3.9f);
        Play.Do("wait 5");
        Place(monster, 33, 7, 33, 3);
        Assert.DoesNotContain("game_over", Play.Do("wait 3"));

        // Six more seconds later the same pass finds the player and ends the game with the hideout
        // cause of death.
        string output = Play.Do("wait 6");
        Place(monster, 33, 7, 33, 3);
        Assert.Contains("game_over_1", output + Play.Do("wait 3"));
        Assert.Contains("CauseOfDeath: monster discovered your hideout\ndon't sit in a place for too long", Play.Do("wait 3.5", "screen"));
    }

    [Fact]
    public void NurseComesBackToTheHideoutWhereSheFoundThePlayer()
    {
        MonsterMind nurse = Wake("Nurse");
        // The high limit and checksEveryOpenRoom set to false rule out the other ways of finding
        // the player, so only her return to this hideout can end the game.
        nurse.maxPlayerHidingTime = 1000;
        nurse.checksEveryOpenRoom = false;
        Play.Player.position = new Vector3(38, 0, 6);
        Place(nurse, 42, 6, 38, 6);
        Play.Do("wait 1.1");
        Hide(33.5f, 3.9f);
        NavMeshAgent agent = nurse.GetComponent<NavMeshAgent>();
        string output = Play.Do("wait 6");
        Assert.Contains("Door0ALeaf: door_open", output);
        // Waits in 0.1 s steps, up to 400 of them (40 s), for the game-over sound.
        for (int i = 0; i < 400 && !output.Contains("game_over_1"); i++) output += Play.Do("wait 0.1");
        Assert.Contains("game_over_1", output);
        Assert.Contains("monster discovered your hideout", Play.Do("wait 3.5", "screen"));
    }

    [Fact]
    public void MoansComeEveryFewSteps()
    {
        foreach (string greeter in new[] { "Nurse", "Neighbour" })
        {
            // The sound-line prefix follows the woken monster's name, while the step ranges below
            // follow the requested greeter.
            string[] sounds = Wake(greeter).name == "Nurse"
                ? Play.Do("wait 60").Split('\n').Where(l => l.StartsWith("[sound] Nurse")).ToArray()
                : Play.Do("wait 60").Split('\n').Where(l => l.StartsWith("[sound] Neighbour")).ToArray();
            // Indexes of the Mouth lines; the lines between two moans count as steps, so moans at
            // 3 and 12 give 8 steps.
            int[] moans = sounds.Select((l, i) => l.Contains("Mouth") ? i : -1).Where(i => i >= 0).ToArray();
            Assert.True(moans.Length >= 3);
            for (int i = 1; i < moans.Length; i++)
            {
                int steps = moans[i] - moans[i - 1] - 1;
                // The Nurse takes 7 to 10 steps between moans and the Neighbour 12 to 15.
                Assert.InRange(steps, greeter == "Nurse" ? 7 : 12, greeter == "Nurse" ? 10 : 15);
            }
            string[] steps2 = sounds.Where(l => l.Contains("Feet")).ToArray();
            // No two consecutive Feet lines may be identical.
            for (int i = 1; i < steps2.Length; i++) Assert.NotEqual(steps2[i - 1], steps2[i]);
        }
    }
}
