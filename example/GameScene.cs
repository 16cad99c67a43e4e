/*
 * Builds the playable level from code: a canvas with HUD, end-of-level and pause panels, a
 * first-person player with mobile controls, a minimap and map panel, then three floors with lamps,
 * stair triggers, doors, key spots, hideouts and two monsters. Build creates each manager object
 * first and then fills its fields with the objects it makes. The helpers below each make one kind
 * of object at local coordinates under the given parent. Door and Monster return components that
 * later steps pass on, so doors exist before the key spots and hideouts that list them, and
 * monsters before the wake-up zone that holds them. Stairs objects have no parent and sit in world
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The "Game" scene as its scene file would hold it: three floors side by side (floor 2 at x 0-20,
/// z 0-20, floor 1 north of it at z 30-50, floor 0 east of it at x 30-50), each with a corridor
/// along z at local x 10.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Two shared materials: every lamp made by Lamp gets these same two instances for its on and
    /// off looks, and being static they are reused by each call to Build.
    /// </summary>
    static Material lampOn = new Material("lamp_on"), lampOff = new Material("lamp_off");

    public static void Build()
    {
        // The canvas is the root of all UI built here; the managers are created next so their
        // fields can be filled as each UI piece is made.
        Transform canvas = Make.Ui("Canvas", null).transform;
        GameManager game = Make.Obj("GameManager", null).AddComponent<GameManager>();
        UIManager ui = Make.Obj("UIManager", null).AddComponent<UIManager>();
        TutorialManager tutorial = Make.Obj("TutorialManager", null).AddComponent<TutorialManager>();

        GameObject hud = Make.Ui("HUD", canvas);
        game.timers = new[] { Make.Ui("Timer", hud.transform, "00:00").GetComponent<Text>() };
        GameObject win = Make.Ui("WinPanel", canvas, "Level complete", false);
        GameObject lose = Make.Ui("LosePanel", canvas, "You were caught", false);
        GameObject pause = Make.Ui("PausePanel", canvas, "Paused", false);
        // Three gold labels, one on the HUD and one on each end panel, and two income labels; the
        // win panel also holds the secrets label.
        game.totalMoneys = new[] { Text("Gold", hud), Text("WinGold", win), Text("LoseGold", lose) };
        game.incomeMoneys = new[] { Text("Income", hud), Text("WinIncome", win) };
        game.scerets = Text("Secrets", win);
        // These messages start hidden, with their text fixed here.
        game.timedMessage = Make.Ui("TimedMessage", canvas, "+5 gold: another minute survived", false);
        game.msgDoorLocked = Make.Ui("MsgDoorLocked", canvas, "The door is locked", false);
        game.msgDoorUnlocked = Make.Ui("MsgDoorUnlocked", canvas, "The door is unlocked", false);
        game.MonstersFound = new List<GameObject>();
        game.notMonstersFound = new List<GameObject>();
        // Trace: i from 1 to 5 gives hidden texts Secret1 to Secret5 under the HUD, and i = 6
        // gives AllSecrets, so the list holds six hidden objects.
        for (int i = 1; i <= 6; i++) game.notMonstersFound.Add(Make.Ui(i < 6 ? "Secret" + i : "AllSecrets", hud.transform, i < 6 ? "secret " + i + " is somewhere here" : "every secret found", false));
        // Five zero counters, as many as the numbered Secret texts.
        game.notMonstersFoundint = new List<int> { 0, 0, 0, 0, 0 };

        // Both tutorial hints start hidden.
        tutorial.startGameHint = Make.Ui("HintStart", canvas, "Find the keys and get out; Use opens doors and hideouts", false);
        tutorial.doorLockedHint = Make.Ui("HintDoorLocked", canvas, "Locked doors need a key", false);

        // ui.panels holds only the HUD.
        ui.panels = new[] { hud };
        ui.loadingPanel = Make.Ui("LoadingPanel", canvas, "Loading panel", false);
        ui.winPanel = win;
        ui.losePanel = lose;
        ui.causeOfDeath = Text("CauseOfDeath", lose);
        // Each of the three panels gets Menu, Shop and Restart buttons, named from the panel name
        // without "Panel", such as WinMenu or PauseRestart; fromPause is declared inside the loop
        // so each lambda keeps its own value, true only for the pause panel.
        foreach (GameObject panel in new[] { win, lose, pause })
        {
            bool fromPause = panel == pause;
            string p = panel.name.Replace("Panel", "");
            Make.Btn(p + "Menu", panel.transform, "Menu", () => game.ToMenu(fromPause));
            Make.Btn(p + "Shop", panel.transform, "Shop", () => game.ToShop(fromPause));
            Make.Btn(p + "Restart", panel.transform, "Restart", () => game.Restart(fromPause));
        }
        // Resume undoes what the Pause button below does: it hides the panel and sets the time
        // scale back to 1.
        Make.Btn("Resume", pause.transform, "Resume", () => { pause.SetActive(false); Time.timeScale = 1; });

        PlayerAudio audio = Make.Obj("PlayerAudio", null).AddComponent<PlayerAudio>();
        Transform a = audio.transform;
        audio.keyPickUp = Make.Sound("KeyPickUpSound", a, "key_pickup");
        audio.hideout = Make.Sound("HideoutSound", a, "hideout");
        audio.footLeft = Make.Sound("FootLeft", a);
        audio.footRight = Make.Sound("FootRight", a);
        audio.footstepsNormal = new[] { new AudioClip("step_1"), new AudioClip("step_2"), new AudioClip("step_3") };
        audio.gameOverSounds = Make.Sound("GameOverSound", a);
        audio.gameOver1 = new AudioClip("game_over_1");
        audio.gameOver2 = new AudioClip("game_over_2");
        audio.levelComplete = new AudioClip("level_complete");
        audio.gameComplete = new AudioClip("game_complete");
        // One audio source per booster, in the same order as the booster buttons made below, so
        // index 0 is speed up in both.
        audio.boosterAudios = new[] { "speed_up", "invisible", "silent", "invincible" }.Select(n => Make.Sound("Booster_" + n, a, "booster_" + n)).ToArray();
        audio.boosterEnd = Make.Sound("BoosterEndSound", a, "booster_end");
        audio.music = Make.Sound("Music", a);
        audio.levels_1_2 = new AudioClip("music_levels_1_2");
        audio.level_3 = new AudioClip("music_level_3");

        // The player has no parent, so (10, 0, 2) is a world position: on floor 2, at the south
        // end of its corridor at x 10.
        GameObject player = Make.Obj("Player", null, 10, 0, 2);
        NavMeshAgent agent = player.AddComponent<NavMeshAgent>();
        agent.speed = 2.5f;
        player.AddComponent<NavMeshObstacle>().enabled = false;
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        movement.speed = 2.5f;
        PlayerBoosters boosters = player.AddComponent<PlayerBoosters>();
        // Solid box tagged Player on the body; a smaller trigger box sits on the PlayerTriggers
        // child below.
        Make.Box(player, 0.6f, 2, 0.6f, false, "Player");
        GameObject head = Make.Obj("Head", player.transform, 0, 1.6f, 0);
        // Tagged MainCamera so Camera.main finds this head; Host.Show reads its position and yaw
        // from there. The head is at height 1.6, the same height the hideout points use.
        head.tag = "MainCamera";
        head.AddComponent<Camera>();
        head.AddComponent<Renderer>().size = new Vector3(0.3f, 0.3f, 0.3f);
        GameObject triggers = Make.Obj("PlayerTriggers", player.transform);
        PlayerTriggers playerTriggers = triggers.AddComponent<PlayerTriggers>();
        Make.Box(triggers, 0.4f, 1.8f, 0.4f, true);

        GameObject controls = Make.Ui("MobileControl", canvas);
        ui.mobileControl = controls;
        Make.Btn("Use", controls.transform, "Use", playerTriggers.Use);
        string[] boosterNames = { "SpeedUp", "Invisible", "Silent", "Invincible" };
        // All lambdas made in this for loop share the loop variable, so index copies it; without
        // the copy every booster button would call UseBooster(4).
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            Make.Btn(boosterNames[i], controls.transform, boosterNames[i], () => boosters.UseBooster(index));
        }
        GameObject look = Make.Ui("LookArea", controls.transform);
        SimpleSwipe swipe = look.AddComponent<SimpleSwipe>();
        swipe.isOn = false;
        // Holding a pointer on the look area turns the swipe on and releasing turns it off; it
        // starts off from the line above.
        Make.Pointer(look, () => swipe.SetIsOn(true), () => swipe.SetIsOn(false));
        movement.swipe = swipe;
        Make.Btn("Pause", controls.transform, "Pause", () => { pause.SetActive(true); Time.timeScale = 0; });
        // The Reveal button sits on the canvas, outside the mobile controls, and starts hidden.
        ui.revealBtn = Make.Btn("Reveal", canvas, "Reveal", playerTriggers.Reveal).gameObject;
        ui.revealBtn.SetActive(false);

        GameObject minimap = Make.Ui("Minimap", hud.transform);
        MinimapManager mm = minimap.AddComponent<MinimapManager>();
        mm.mmFloor2 = Make.Img("MinimapFloor2", minimap.transform, "map_floor_2").gameObject;
        mm.mmFloor1 = Make.Img("MinimapFloor1", minimap.transform, "map_floor_1").gameObject;
        mm.mmFloor0 = Make.Img("MinimapFloor0", minimap.transform, "map_floor_0").gameObject;
        // The script lives on the floor 2 image; the centre values 10, 10 are the middle of floor
        // 2's square from 0 to 20.
        MinimapScript mmScript = mm.mmFloor2.AddComponent<MinimapScript>();
        mmScript.pxForUnityMeter = 10;
        mmScript.mapCenterX = 10;
        mmScript.mapCenterZ = 10;
        // The enemy marker starts hidden; its RectTransform and its GameObject are both handed to
        // the script.
        mmScript.enemyRect = (RectTransform)Make.Img("EnemyMarker", minimap.transform, "enemy_marker", false).transform;
        mmScript.minimapEnemy = mmScript.enemyRect.gameObject;
        GameObject map = Make.Ui("MapPanel", canvas, "Map", false);
        MapManager mapManager = map.AddComponent<MapManager>();
        mapManager.mmManager = mm;
        mapManager.mapImage = Make.Img("MapImage", map.transform, "");
        mapManager.mapPlayer = (RectTransform)Make.Img("MapPlayer", map.transform, "player_marker").transform;
        Make.Btn("MapClose", map.transform, "Close", () => map.SetActive(false));
        Make.Btn("Map", controls.transform, "Map", () => map.SetActive(true));

        // Prefabs is switched off, so the key models built under it stay out of the active scene
        // while KeysManager holds them.
        Transform prefabs = Make.Obj("Prefabs", null).transform;
        prefabs.gameObject.SetActive(false);
        GameObject[] keyModels = { Model("Key", prefabs, "key"), Model("BrassKey", prefabs, "brass key") };
        GameObject cardModel = Model("CardKey", prefabs, "card key");

        // Array index equals floor number: Floor0 at world x 30, Floor1 at z 30, Floor2 at the
        // origin. FloorsManager gets them in the same order.
        Transform[] floors = { Make.Obj("Floor0", null, 30).transform, Make.Obj("Floor1", null, 0, 0, 30).transform, Make.Obj("Floor2", null).transform };
        FloorsManager floorsManager = Make.Obj("FloorsManager", null).AddComponent<FloorsManager>();
        floorsManager.floors = floors.Select(t => t.gameObject).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // Walls centred at local (10, 10) with a 20 by 20 footprint cover each floor's square;
            // the two lamps sit on the corridor line x 10 at z 6 and z 14.
            Make.Obj("Walls" + i, floors[i], 10, 0, 10).AddComponent<Renderer>().size = new Vector3(20, 3, 20);
            Lamp("Lamp" + i + "A", floors[i], 10, 6);
            Lamp("Lamp" + i + "B", floors[i], 10, 14);
        }
        // World coordinates, with each box centred on x and z. Stairs21 spans x 0 to 20, z 25 to
        // 27, between floor 2 and floor 1; Floor1Hall spans z 30.5 to 31.5 just inside floor 1;
        // Stairs10 spans x 24 to 26, z 0 to 50, beside floors 0 and 1; Floor0Hall spans x 28.5 to
        // 29.5 just inside floor 0. The flags are copied to FloorTrigger as floor0, floor1 and
        // floor2.
        Stairs("Stairs21", 10, 26, 20, 2, false, true, true);
        Stairs("Floor1Hall", 10, 31, 20, 1, false, true, false);
        Stairs("Stairs10", 25, 25, 2, 50, true, true, false);
        Stairs("Floor0Hall", 29, 10, 1, 20, true, false, false);

        DoorsManager doors = Make.Obj("DoorsManager", null).AddComponent<DoorsManager>();
        doors.door_open = new AudioClip("door_open");
        doors.door_close = new AudioClip("door_close");
        doors.locked_door = new AudioClip("locked_door");
        doors.unlock_door = new AudioClip("unlock_door");
        // Each floor has its own Doors holder; only floor 0's is handed to DoorsManager.
        Transform doors2 = Make.Obj("Doors", floors[2]).transform, doors1 = Make.Obj("Doors", floors[1]).transform;
        doors.floor0 = Make.Obj("Doors", floors[0]).transform;
        // Door positions are local to the floor's Doors holder, which sits at the floor's origin.
        DoorScript d2a = Door("Door2A", doors2, 8, 6, -1), d2b = Door("Door2B", doors2, 12, 8, 1), d2c = Door("Door2C", doors2, 8, 16, -1);
        DoorScript d1a = Door("Door1A", doors1, 8, 6, -1), d1b = Door("Door1B", doors1, 12, 10, 1), d1c = Door("Door1C", doors1, 15, 14, 1);
        DoorScript d0a = Door("Door0A", doors.floor0, 8, 6, -1), d0b = Door("Door0B", doors.floor0, 12, 10, 1);
        DoorScript d0c = Door("Door0C", doors.floor0, 8, 14, -1), d0d = Door("Door0D", doors.floor0, 1, 14, 1);
        // Door2D is not kept in a variable: it is only marked lockedForever and nothing later
        // refers to it.
        Door("Door2D", doors2, 8, 11, -1).lockedForever = true;
        // The exit sits on floor 0's north edge at local z 20 with two leaves; the Finish trigger
        // at z 23 lies 3 m past it.
        DoorScript exit = Door("ExitDoor", doors.floor0, 10, 20, 2, true);
        exit.gameDoor = true;
        GameObject finish = Make.Obj("Exit", floors[0], 10, 0, 23);
        Make.Box(finish, 3, 0.5f, 2, true, "Finish");

        KeysManager keys = Make.Obj("KeysManager", null).AddComponent<KeysManager>();
        keys.normalKeyPrefabs = keyModels;
        keys.cardKeyPrefab = cardModel;
        keys.key_pickup = new AudioClip("key_pickup");
        keys.floor2 = Make.Obj("Keys", floors[2]).transform;
        keys.floor1 = Make.Obj("Keys", floors[1]).transform;
        keys.floor0 = Make.Obj("Keys", floors[0]).transform;
        // Each key spot lists doors after its position; KeySpot2C, 1D and 0D list none and get an
        // empty array, while KeySpot1C and 0C list two each.
        KeySpot("KeySpot2A", keys.floor2, 4, 6, d2a);
        KeySpot("KeySpot2B", keys.floor2, 16, 8, d2b);
        KeySpot("KeySpot2C", keys.floor2, 16, 14);
        KeySpot("KeySpot1A", keys.floor1, 4, 6, d1a);
        KeySpot("KeySpot1B", keys.floor1, 16, 9, d1b);
        KeySpot("KeySpot1C", keys.floor1, 17, 16, d1b, d1c);
        KeySpot("KeySpot1D", keys.floor1, 10, 18);
        KeySpot("KeySpot0A", keys.floor0, 4, 6, d0a);
        KeySpot("KeySpot0B", keys.floor0, 16, 10, d0b);
        KeySpot("KeySpot0C", keys.floor0, 3, 14, d0c, d0d);
        KeySpot("KeySpot0D", keys.floor0, 10, 4);

        HideoutManager hideouts = Make.Obj("HideoutManager", null).AddComponent<HideoutManager>();
        hideouts.floor0 = Make.Obj("Hideouts", floors[0]).transform;
        // Locker2 is parented straight to floor 2 with no nearest door, while the two wardrobes go
        // under floor 0's Hideouts holder handed to HideoutManager.
        Hideout("Locker2", floors[2], 14, 5, null, 0);
        Hideout("Wardrobe0A", hideouts.floor0, 3, 3, d0a, 0);
        Hideout("Wardrobe0B", hideouts.floor0, 17, 12, d0b, 1);

        MonstersManager monsters = Make.Obj("MonstersManager", null).AddComponent<MonstersManager>();
        // Both monsters stand on floor 2; only the nurse gets true, which picks every
        // isNurse-dependent setting in Monster.
        MonsterGreet nurse = Monster("Nurse", floors[2], 14, 18, true);
        MonsterGreet neighbour = Monster("Neighbour", floors[2], 4, 16, false);
        monsters.floor2 = new[] { nurse, neighbour };
        // The special object stands at the nurse's spot, local (14, 18) on floor 2.
        GameObject special = Make.Obj("GirlGreetSpecial", floors[2], 14, 0, 18);
        GirlGreetSpecial girl = special.AddComponent<GirlGreetSpecial>();
        special.AddComponent<AudioSource>().clip = new AudioClip("girl_laugh");
        // The wake-up trigger at local z 22 lies north of floor 2's square and before Stairs21 at
        // z 25; its box covers x 8 to 12 and z 21.25 to 22.75.
        GameObject wake = Make.Obj("WakeUpZone", floors[2], 10, 0, 22);
        Make.Box(wake, 4, 0.5f, 1.5f, true);
        // The zone's correspondents are both monsters, Door2C and the special object; the array
        // compiles only because MonsterGreet, DoorScript and GirlGreetSpecial each convert to
        // Triggerable.
        wake.AddComponent<MonsterWakeUp>().correspondents = new Triggerable[] { nurse, neighbour, d2c, girl };
    }

    static Text Text(string name, GameObject parent)
    {
        // An empty string, not null, is passed so Make.Ui adds a Text component for GetComponent
        // to return; with null it would return null.
        return Make.Ui(name, parent.transform, "").GetComponent<Text>();
    }

    static GameObject Model(string name, Transform parent, string label)
    {
        // Models sit 0.8 above their parent with a 0.1 box renderer and a Text naming them.
        GameObject model = Make.Obj(name, parent, 0, 0.8f, 0);
        model.AddComponent<Renderer>().size = new Vector3(0.1f, 0.1f, 0.1f);
        model.AddComponent<Text>().text = label;
        return model;
    }

    static void Lamp(string name, Transform floor, float x, float z)
    {
        // Lamps hang at y 2.8, just under the 3 m tall walls; the LampLight gets the light, the
        // renderer and both shared materials.
        GameObject lamp = Make.Obj(name, floor, x, 2.8f, z);
        LampLight light = lamp.AddComponent<LampLight>();
        light.targetLight = lamp.AddComponent<Light>();
        light.lampRenderer = lamp.AddComponent<Renderer>();
        light.lampOn = lampOn;
        light.lampOff = lampOff;
        lamp.AddComponent<Text>().text = "lamp";
    }

    static void Stairs(string name, float x, float z, float sizeX, float sizeZ, bool floor0, bool floor1, bool floor2)
    {
        // No parent: x and z are world coordinates, unlike in the other helpers.
        GameObject stairs = Make.Obj(name, null, x, 0, z);
        // A trigger box 0.5 tall; sizeX and sizeZ are full widths centred on the position.
        Make.Box(stairs, sizeX, 0.5f, sizeZ, true);
        FloorTrigger trigger = stairs.AddComponent<FloorTrigger>();
        trigger.floor0 = floor0;
        trigger.floor1 = floor1;
        trigger.floor2 = floor2;
    }

    /// <summary>
    /// A door across a room's doorway; side is -1 for a room west of it, 1 east, 2 north.
    /// </summary>
    static DoorScript Door(string name, Transform parent, float x, float z, int side, bool twoLeaves = false)
    {
        // The 3 by 3 trigger tagged Door is centred on the doorway position.
        GameObject door = Make.Obj(name, parent, x, 0, z);
        Make.Box(door, 3, 0.5f, 3, true, "Door");
        DoorScript script = door.AddComponent<DoorScript>();
        // The first leaf sits 0.5 south of centre, turned to yaw 270 for sides 1 and 2 and to 90
        // for side -1.
        script.doorPositive = Make.Obj(name + "Leaf", door.transform, 0, 0, -0.5f, side > 0 ? 270 : 90).transform;
        script.doorPositive.gameObject.AddComponent<AudioSource>();
        script.doorPositive.gameObject.AddComponent<Renderer>();
        if (twoLeaves)
        {
            // Only two-leaved doors get a second leaf, 0.5 north of centre with the same yaw; it
            // has a sound source but no renderer.
            script.doorNegative = Make.Obj(name + "LeafB", door.transform, 0, 0, 0.5f, side > 0 ? 270 : 90).transform;
            script.doorNegative.gameObject.AddComponent<AudioSource>();
        }
        // Offset of the inside trigger: side 2 puts it 0.8 north, otherwise side times 0.8 along
        // x. Trace: Door2A at (8, 6) with side -1 gets DoorIn at floor position (7.2, 6) and
        // DoorOut at (8.8, 6).
        Vector3 inside = side == 2 ? new Vector3(0, 0, 0.8f) : new Vector3(side * 0.8f, 0, 0);
        // Both triggers are 2.5 wide across the doorway and 0.8 deep along the passage, so for
        // side 2 the x and z sizes swap.
        Make.Box(Make.Obj("DoorIn", door.transform, inside.x, 0, inside.z), side == 2 ? 2.5f : 0.8f, 0.5f, side == 2 ? 0.8f : 2.5f, true, "DoorIn");
        Make.Box(Make.Obj("DoorOut", door.transform, -inside.x, 0, -inside.z), side == 2 ? 2.5f : 0.8f, 0.5f, side == 2 ? 0.8f : 2.5f, true, "DoorOut");
        return script;
    }

    static void KeySpot(string name, Transform parent, float x, float z, params DoorScript[] path)
    {
        GameObject spot = Make.Obj(name, parent, x, 0, z);
        // The params array keeps the doors in the order given at the call site.
        spot.AddComponent<KeyScript>().pathFromOperatingRoom = path;
        Make.Box(spot, 1, 0.5f, 1, true);
        spot.AddComponent<Text>().text = "something lies here";
    }

    /// <summary>
    /// A wardrobe whose doorway faces the corridor: in through the doorway, out back to the
    /// corridor or, by the alternative route, through its back into the room.
    /// </summary>
    static void Hideout(string name, Transform parent, float x, float z, DoorScript nearest, int facesBack)
    {
        // Everything below is local to the hideout; its doorway leaf is at z -0.8.
        GameObject hideout = Make.Obj(name, parent, x, 0, z);
        HideoutScript script = hideout.AddComponent<HideoutScript>();
        script.nearestDoor = nearest;
        // A 2 by 2 trigger tagged Hideout.
        Make.Box(hideout, 2, 0.5f, 2, true, "Hideout");
        Transform leaf = Make.Obj(name + "Door", hideout.transform, 0, 1, -0.8f).transform;
        script.routeIn = Make.Obj("In", hideout.transform).transform;
        // Route in: first to z -0.9 just outside the leaf while opening it, then to the centre
        // while closing it. The second yaw depends on facesBack: 1 gives 0, 0 gives 180.
        Point("In1", script.routeIn, 0, -0.9f, 0, leaf, true);
        Point("In2", script.routeIn, 0, 0, facesBack == 1 ? 0 : 180, leaf, false);
        script.routeOut = Make.Obj("Out", hideout.transform).transform;
        // Route out: back to z -0.9 facing 180 while opening the leaf, then to z -2 while closing
        // it.
        Point("Out1", script.routeOut, 0, -0.9f, 180, leaf, true);
        Point("Out2", script.routeOut, 0, -2f, 180, leaf, false);
        script.routeOutAlt = Make.Obj("OutAlt", hideout.transform).transform;
        // Alternative route out through the back: z 0.9 then z 2, facing 0, with no door.
        Point("OutAlt1", script.routeOutAlt, 0, 0.9f, 0, null, false);
        Point("OutAlt2", script.routeOutAlt, 0, 2f, 0, null, false);
    }

    static void Point(string name, Transform route, float x, float z, float yaw, Transform door, bool opening)
    {
        // Each point is at height 1.6, the player's head height, and takes yaw as its rotation.
        HideoutPoint point = Make.Obj(name, route, x, 1.6f, z, yaw).AddComponent<HideoutPoint>();
        point.timeToPos = 0.5f;
        // hasCorrespondingDoor follows the door argument, so the back-route points get false.
        point.hasCorrespondingDoor = door != null;
        point.correspondingDoor = door;
        point.isOpening = opening;
        // Turn direction, opening limit and time to reach the point are the same for every point.
        point.isPositiveTurn = true;
        point.limitOpenRotation = 90;
    }

    static MonsterGreet Monster(string name, Transform floor, float x, float z, bool isNurse)
    {
        // The body faces yaw 180 and is created inactive.
        GameObject body = Make.Obj(name, floor, x, 0, z, 180);
        body.tag = "Enemy";
        body.SetActive(false);
        body.AddComponent<Renderer>().size = new Vector3(0.6f, 1.8f, 0.6f);
        NavMeshAgent agent = body.AddComponent<NavMeshAgent>();
        agent.stoppingDistance = 0.5f;
        Animator animator = body.AddComponent<Animator>();
        animator.eventBool = "Walking";
        animator.eventMethod = "PlayFootStep";
        animator.eventInterval = 0.5f;
        MonsterAudio sounds = body.AddComponent<MonsterAudio>();
        sounds.footstep = Make.Sound(name + "Feet", body.transform);
        sounds.mouth = Make.Sound(name + "Mouth", body.transform);
        sounds.footstepsNormal = new[] { new AudioClip("monster_step_1"), new AudioClip("monster_step_2"), new AudioClip("monster_step_3") };
        sounds.footstepsBig = new[] { new AudioClip("big_step_1"), new AudioClip("big_step_2") };
        // The nurse is not big and moans often, with an alternate moan; the other monster is big
        // and has no alternate moan.
        sounds.isBigMonster = !isNurse;
        sounds.doesMoanOften = isNurse;
        // Clip name from the lower-cased name: Nurse gives nurse_moan, Neighbour gives
        // neighbour_moan.
        sounds.moanSound = new AudioClip(name.ToLower() + "_moan");
        sounds.moanSoundAlt = isNurse ? new AudioClip("nurse_moan_alt") : null;

        MonsterMind mind = body.AddComponent<MonsterMind>();
        // The mind starts disabled on every monster, and myMainFloor 2 matches floor 2, where both
        // are placed.
        mind.enabled = false;
        mind.myMainFloor = 2;
        mind.checkPlayerWhileChasingPeriod = 1;
        mind.newRouteSwitchPeriod = 30;
        mind.patrolSpeed = 1.5f;
        // isNurse picks between two values. The nurse gets chase 2.2, reveal chance 1, hiding
        // limit 20, door opening while chasing and patrol door chance 0.5. The other gets 2, 0.5,
        // 10, fakes opening doors, 0.3, and closes doors while passing by.
        mind.chaseSpeed = isNurse ? 2.2f : 2f;
        mind.chanceToRevealHidingPlayer = isNurse ? 1 : 0.5f;
        mind.maxPlayerHidingTime = isNurse ? 20 : 10;
        mind.opensDoorWhileChasing = isNurse;
        mind.timeToOpenDoorWhileChasing = 3;
        mind.fakesOpeningTheDoor = !isNurse;
        mind.chanceToOpenDoorWhilePatroling = isNurse ? 0.5f : 0.3f;
        mind.checksEveryOpenRoom = isNurse;
        mind.closesDoorWhileExitingRoom = true;
        mind.closesDoorWhilePassingBy = !isNurse;
        mind.noticeSoundDistance = 8;
        mind.iAmNurse = isNurse;

        // The eyes are at height 1.7, with a camera reaching 12 m.
        GameObject eyes = Make.Obj(name + "Eyes", body.transform, 0, 1.7f, 0);
        Camera camera = eyes.AddComponent<Camera>();
        camera.farClipPlane = 12;
        eyes.AddComponent<MonsterVision>();
        GameObject triggers = Make.Obj(name + "Triggers", body.transform);
        MonsterTriggers monsterTriggers = triggers.AddComponent<MonsterTriggers>();
        monsterTriggers.distanceRay = 1.5f;
        monsterTriggers.heightRay = 1;
        // A 0.8 by 0.8 trigger on the Triggers child, next to the ray settings 1.5 and 1.
        Make.Box(triggers, 0.8f, 0.5f, 0.8f, true);

        MonsterGreet greet = body.AddComponent<MonsterGreet>();
        greet.brain = mind;
        // brain links the greet component to the disabled mind; only the nurse gets
        // shouldActivateBody.
        greet.shouldActivateBody = isNurse;
        return greet;
    }
}
