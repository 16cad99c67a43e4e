/*
 * Drives a NavMeshAgent monster through patrol, chase, door-opening and relax states, all advanced
 * from Update each frame. Patrol targets come from a list of door, key and hideout transforms.
 * MakeNewRoute picks one of them at random, or, after a door was opened or an open room noticed, a
 * key or hideout tied to that door. Sight checks through MonsterVision, loud steps passed in by
 * PlayerAudio through NoticeSound, and hideout contacts passed in by MonsterTriggers through
 * CheckHideout can start a chase or kill the player. A five-flag nurse sequence, used only when
 * iAmNurse is set, follows a player into a room, records the hideout it checked and returns there
 * later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public class MonsterMind : MonoBehaviour
{
    public int myMainFloor;
    public float checkPlayerWhileChasingPeriod;
    public float newRouteSwitchPeriod;
    public float patrolSpeed;

    public float chaseSpeed;

    /// <summary>
    /// Probability, compared with a fresh Random.Range(0, 1) in CheckHideout, that a monster
    /// touching the player's hideout kills them once the hiding-time condition holds.
    /// </summary>
    [Range(0, 1)] public float chanceToRevealHidingPlayer;
    /// <summary>
    /// Hiding longer than this makes the player discoverable in CheckHideout. At or below 0.01 the
    /// death message says hideouts do not work against this monster.
    /// </summary>
    public float maxPlayerHidingTime;

    /// <summary>
    /// Set to true when this monster kills the player, both by catching them and by revealing their
    /// hideout.
    /// </summary>
    public bool watchOnMe;
    public bool opensDoorWhileChasing;
    public float timeToOpenDoorWhileChasing;
    /// <summary>
    /// Rolled once per closed door met on patrol. Values at or below 0.001 turn the roll off
    /// entirely.
    /// </summary>
    [Range(0, 1)] public float chanceToOpenDoorWhilePatroling;
    public bool checksEveryOpenRoom;
    public bool closesDoorWhileExitingRoom;
    public bool closesDoorWhilePassingBy;
    public bool fakesOpeningTheDoor;
    public float noticeSoundDistance;
    public bool iAmNurse;
    /// <summary>
    /// Nurse progress flags, all reset together by replacing the array: [0] began opening a door
    /// after a chase, [1] that door opened, [2] player found in the chosen hideout, [3] ten-second
    /// wait started, [4] returning to that hideout.
    /// </summary>
    bool[] nurseStates;
    Transform realHideoutInsideThisRoom;
    /// <summary>
    /// Counts down from 10 once nurseStates[3] is set; reaching zero sets nurseStates[4].
    /// </summary>
    float tenSecondsTimer;

    const float relaxTime = 2.0f;
    const float lookUpPeriod = 1f;
    const float distanceToCatchPlayer = 1f;

    List<Transform> allThePossibleRoutePoints;

    DoorScript particularDoorForNewRoute;
    DoorScript doorWhichJustTriedToOpenWhilePatroling;
    DoorScript openDoorWhichAlreadyInspecting;

    /// <summary>
    /// Shared countdown whose meaning depends on the state: rest time, interval between sight
    /// checks in a chase, door-opening delay, or patrol time before a route is dropped. Each
    /// countdown runs only while the value is at or above zero, so it fires once and then stops.
    /// </summary>
    float currentActionTimer;
    float constantLookUpTimer;
    bool canSeePlayer, isChasingPlayer, isRelaxing, isOpeningTheDoor;

    Transform player;
    Animator anim;
    NavMeshAgent myAgent;
    MonsterVision myVision;
    MonsterTriggers myTriggers;

    private void OnEnable()
    {
        // Registers with the minimap, the player's active list and the loud-step event before
        // route setup. A Player-tagged object and these singletons must already exist.
        player = GameObject.FindGameObjectWithTag("Player").transform;
        FindObjectOfType<MinimapScript>().initEnemy();
        PlayerMovement.Instance.active.Add(this);
        myAgent = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        myVision = GetComponentInChildren<MonsterVision>();
        myTriggers = GetComponentInChildren<MonsterTriggers>();
        PlayerAudio.Instance.SubscribeMonsterEars(this);

        if (iAmNurse)
        {
            nurseStates = new bool[5];
        }

        // Passing true loads the floor-0 points whatever myMainFloor is.
        GetAllRoutePoints(true);

        // A monster that already sees the player starts chasing and skips the first patrol route.
        CheckIfSeePlayer();

        if (!canSeePlayer)
        {
            MakeNewRoute();
        }
    }

    /// <summary>
    /// The floor-0 doors, key spots and hideouts. With isTraversing false and a non-zero floor, the
    /// list stays empty.
    /// </summary>
    void GetAllRoutePoints(bool isTraversing)
    {
        allThePossibleRoutePoints = new List<Transform>();

        if (isTraversing || myMainFloor == 0)
        {
            allThePossibleRoutePoints.AddRange(DoorsManager.Instance.doors0.Select(d => d.transform));
            allThePossibleRoutePoints.AddRange(KeysManager.Instance.keys0.Select(k => k.transform));
            allThePossibleRoutePoints.AddRange(HideoutManager.Instance.hideouts0);
        }
    }

    public void NoticeSound()
    {
        // Every loud step reaches every subscribed monster. Only those closer than
        // noticeSoundDistance react, even a resting one, and they switch straight to a chase
        // toward the player's current position.
        if(Vector3.Distance(player.position, transform.position) < noticeSoundDistance)
        {
            Debug.Log("Monster hears your step");
            isRelaxing = false;
            isChasingPlayer = true;
            currentActionTimer = checkPlayerWhileChasingPeriod;
            myAgent.speed = chaseSpeed;
            myAgent.SetDestination(player.position);
        }
    }

    void CheckIfSeePlayer()
    {
        // Seeing the player, meaning not hiding and visible to the vision camera, starts or renews
        // a chase. Not seeing them changes nothing here, so a running chase continues until the
        // agent's path runs out.
        canSeePlayer = myVision.CheckForPlayer();

        if (canSeePlayer)
        {
            isChasingPlayer = true;
            currentActionTimer = checkPlayerWhileChasingPeriod;
            myAgent.speed = chaseSpeed;
            myAgent.SetDestination(player.position);

            // Seeing the player after a nurse sequence has started with [0] abandons the sequence.
            if (iAmNurse)
            {
                if (nurseStates[0])
                {
                    nurseStates = new bool[5];
                }
            }
        }
    }

    void MakeNewRoute()
    {
        myAgent.speed = patrolSpeed;

        if (iAmNurse)
        {
            // In the returning phase the nurse walks back to the recorded hideout instead of
            // choosing a new point.
            if (nurseStates[4])
            {
                myAgent.SetDestination(realHideoutInsideThisRoom.position);
                currentActionTimer = newRouteSwitchPeriod;
                constantLookUpTimer = lookUpPeriod;
                return;
            }
            // The first route after the player was confirmed hiding starts the ten-second wait,
            // only once. The destination is then chosen as usual.
            if (nurseStates[2])
            {
                if (!nurseStates[3])
                {
                    tenSecondsTimer = 10;
                    nurseStates[3] = true;
                }
            }
        }

        if (particularDoorForNewRoute == null)
        {
            // Sorting by random keys and taking the first picks one point at random. The list must
            // not be empty, or First throws.
            myAgent.SetDestination(allThePossibleRoutePoints.OrderBy(random => UnityEngine.Random.Range(0f, 1f)).First().position);

            currentActionTimer = newRouteSwitchPeriod;
            constantLookUpTimer = lookUpPeriod;

        }
        else
        {
            Debug.Log("выбираем точку за дверью");
            // Points behind the chosen door: keys whose pathFromOperatingRoom includes the door,
            // or hideouts whose nearestDoor is that door. Doors themselves are excluded.
            IEnumerable<Transform> potentialTargets = allThePossibleRoutePoints.Where(point => !point.GetComponent<DoorScript>() && ((point.GetComponent<KeyScript>() != null && point.GetComponent<KeyScript>().pathFromOperatingRoom.Contains(particularDoorForNewRoute)) || (point.GetComponent<HideoutScript>() != null && point.GetComponent<HideoutScript>().nearestDoor == particularDoorForNewRoute)));
            Transform targetPoint = null;
            if (potentialTargets.Count() > 0)
            {
                targetPoint = potentialTargets.OrderBy(random => UnityEngine.Random.Range(0f, 1f)).First();
            }

            if (iAmNurse)
            {
                // After the nurse opened a door following a chase, only that room's hideouts
                // qualify and keys are dropped. If the room has no hideout, the sequence resets.
                if (nurseStates[1])
                {
                    if (!nurseStates[2])
                    {
                        potentialTargets = allThePossibleRoutePoints.Where(point => !point.GetComponent<DoorScript>() && point.GetComponent<KeyScript>() == null && point.GetComponent<HideoutScript>() != null && point.GetComponent<HideoutScript>().nearestDoor == particularDoorForNewRoute);
                        targetPoint = null;
                        if (potentialTargets.Count() > 0)
                        {
                            targetPoint = potentialTargets.OrderBy(random => UnityEngine.Random.Range(0f, 1f)).First();
                        }

                        if (targetPoint == null)
                        {
                            Debug.Log("сброс медсестры, причина: в помещении нет укрытий");
                            nurseStates = new bool[5];
                        }
                    }
                }
            }

            // The door is used up here, so the recursive call below takes the random branch and
            // cannot repeat this one.
            particularDoorForNewRoute = null;
            if (targetPoint != null)
            {
                if (iAmNurse)
                {
                    // Recorded so that later checks can compare it with the player's hiding place,
                    // and so that the nurse can walk back to it.
                    realHideoutInsideThisRoom = targetPoint;
                }
                myAgent.SetDestination(targetPoint.position);
                currentActionTimer = newRouteSwitchPeriod;
                constantLookUpTimer = lookUpPeriod;
            }
            else
            {
                MakeNewRoute();
            }
        }
    }
    
    /// <summary>
    /// Stops the agent and idles for the given number of seconds. Update only counts this down and
    /// then calls MakeNewRoute. Relax(10000) after a kill holds the monster still for the rest of
    /// play.
    /// </summary>
    void Relax(float time = relaxTime)
    {
        myAgent.ResetPath();
        anim.SetBool("Walking", false);
        isRelaxing = true;
        currentActionTimer = time;
    }

    bool CheckDistanceToPlayer()
    {
        // A catch needs all three: the player is not hiding, is closer than distanceToCatchPlayer
        // (1 unit), and is hit by the forward sensor ray in MonsterTriggers.
        return !PlayerTriggers.Instance.isHiding && Vector3.Distance(transform.position, player.position) < distanceToCatchPlayer && myTriggers.isSeePlayer;
    }

    private void Update()
    {
        // Resting blocks all other behaviour, including door handling and sight checks.
        if (isRelaxing)
        {
            if (currentActionTimer >= 0)
            {
                currentActionTimer -= Time.deltaTime;
                if (currentActionTimer <= 0f)
                {
                    MakeNewRoute();
                    isRelaxing = false;
                }
            }
            return;
        }

        anim.SetBool("Walking", true);
        anim.speed = 1;
        anim.SetFloat("Speed", myAgent.velocity.magnitude);

        // Door handling runs in every state except resting. A monster inside a room opens a closed
        // door it approaches and, if configured, closes it after passing both side triggers.
        if (myTriggers.approachingTheDoorFromInside && !myTriggers.isDoorOpened)
        {
            if (!myTriggers.DoorInteract(true))
            {
                Debug.LogError("Монстр не может выйти из комнаты! Как он оказался в запертой комнате?");
            }
        }
        if (closesDoorWhileExitingRoom && myTriggers.exitingTheRoom && myTriggers.isDoorOpened)
        {
            if (!myTriggers.DoorInteract(false))
            {
                Debug.LogError("Это очень странно, но монстр не может закрыть дверь");
            }
        }

        if (isChasingPlayer)
        {
            // The invincible booster only prevents the catch. Sight is still rechecked every
            // checkPlayerWhileChasingPeriod seconds, and each check points the agent at the
            // player's current position.
            if (!PlayerBoosters.Instance.invincible_on)
            {
                if (CheckDistanceToPlayer())
                {
                    Relax(10000);
                    watchOnMe = true;
                    anim.SetFloat("Speed", 0);
                    PlayerMovement.Instance.Die();
                    UIManager.Instance.CauseOfDeath("Neighbour reached you");
                    return;
                }
            }

            if (currentActionTimer >= 0)
            {
                currentActionTimer -= Time.deltaTime;

                if (currentActionTimer <= 0f)
                {
                    currentActionTimer = checkPlayerWhileChasingPeriod;
                    CheckIfSeePlayer();
                }
            }

            // Reaching the end of the chase path ends the chase. A closed door ahead leads to
            // opening it after timeToOpenDoorWhileChasing, to a 3 s fake attempt, or to an
            // ordinary 2 s rest.
            if (!myAgent.hasPath && !myAgent.pathPending)
            {
                isChasingPlayer = false;
                if (myTriggers.approachingTheDoorFromOutside && !myTriggers.isDoorOpened && opensDoorWhileChasing)
                {
                    currentActionTimer = timeToOpenDoorWhileChasing;
                    isOpeningTheDoor = true;
                    if (iAmNurse)
                    {
                        nurseStates[0] = true;
                    }
                }
                else if (myTriggers.approachingTheDoorFromOutside && !myTriggers.isDoorOpened && fakesOpeningTheDoor)
                {
                    Relax(3);
                }
                else
                {
                    Relax();
                }
            }
            return;
        }

        // When the delay runs out, the door is tried once. On success, the next route after a 1 s
        // rest goes to a point behind it. Patrol sets the delay to 0, so its attempt happens on
        // the next frame.
        if (isOpeningTheDoor)
        {
            if (currentActionTimer >= 0)
            {
                currentActionTimer -= Time.deltaTime;
                if (currentActionTimer <= 0f)
                {
                    if (myTriggers.DoorInteract(true))
                    {
                        particularDoorForNewRoute = myTriggers.GetTheDoor();

                        if (iAmNurse)
                        {
                            if (nurseStates[0])
                            {
                                nurseStates[1] = true;
                            }
                        }
                    }
                    else if (iAmNurse)
                    {
                        if (nurseStates[0])
                        {
                            nurseStates = new bool[5];
                        }
                    }
                    isOpeningTheDoor = false;
                    Relax(1);
                }
            }
            return;
        }

        if (closesDoorWhilePassingBy && myTriggers.approachingTheDoorFromOutside && myTriggers.isDoorOpened)
        {
            myTriggers.DoorInteract(false);
            Relax(1);
            return;
        }

        // The door is remembered even when the roll fails, so standing at it does not reroll every
        // frame. With a chance of 0.3, about three doors in ten get opened.
        if (chanceToOpenDoorWhilePatroling > 0.001f && myTriggers.approachingTheDoorFromOutside && !myTriggers.isDoorOpened && myTriggers.GetTheDoor() != doorWhichJustTriedToOpenWhilePatroling)
        {
            doorWhichJustTriedToOpenWhilePatroling = myTriggers.GetTheDoor();
            if (UnityEngine.Random.Range(0, 1f) < chanceToOpenDoorWhilePatroling)
            {
                currentActionTimer = 0;
                isOpeningTheDoor = true;
                return;
            }
        }

        // Each open room is inspected once. Its door becomes the target of the next route, after a
        // 1 s rest.
        if (checksEveryOpenRoom && myTriggers.approachingTheDoorFromOutside && myTriggers.isDoorOpened && myTriggers.GetTheDoor() != openDoorWhichAlreadyInspecting)
        {
            openDoorWhichAlreadyInspecting = myTriggers.GetTheDoor();
            particularDoorForNewRoute = myTriggers.GetTheDoor();
            Relax(1);
            return;
        }

        // Every lookUpPeriod (1 s) of patrol the monster checks for the player, and that frame
        // skips the remaining checks.
        if (constantLookUpTimer >= 0)
        {
            constantLookUpTimer -= Time.deltaTime;
            if (constantLookUpTimer <= 0f)
            {
                constantLookUpTimer = lookUpPeriod;
                CheckIfSeePlayer();
                return;
            }
        }

        // A patrol route lasts at most newRouteSwitchPeriod seconds before the monster rests and
        // picks another.
        if (currentActionTimer >= 0)
        {
            currentActionTimer -= Time.deltaTime;

            if (currentActionTimer <= 0f)
            {
                Relax();
                return;
            }
        }

        if (iAmNurse)
        {
            // The ten seconds pass only on frames that reach this point. When they run out, the
            // nurse switches to returning and heads for the hideout at once.
            if (nurseStates[3])
            {
                if (tenSecondsTimer > 0)
                {
                    tenSecondsTimer -= Time.deltaTime;
                    if (tenSecondsTimer <= 0f)
                    {
                        nurseStates[4] = true;
                        MakeNewRoute();
                        return;
                    }
                }
            }
        }

        // At the route's end, in the checking phase, the nurse confirms that the player hides in
        // the hideout it walked to; otherwise the sequence resets. Arriving back in the returning
        // phase ends the sequence.
        if (!myAgent.hasPath && !myAgent.pathPending)
        {
            if (iAmNurse)
            {
                if (nurseStates[1])
                {
                    if (!nurseStates[2])
                    {
                        if (PlayerTriggers.Instance.placeOfHiding != null && PlayerTriggers.Instance.placeOfHiding.transform == realHideoutInsideThisRoom)
                        {
                            nurseStates[2] = true;
                        }
                        else
                        {
                            Debug.Log("сброс медсестры, причина: игрок по факту не был в укрытии при первой проверке");
                            nurseStates = new bool[5];
                        }
                    }
                }
                if (nurseStates[4])
                {
                    nurseStates = new bool[5];
                }
            }

            Relax();
        }
    }

    /// <summary>
    /// Called by MonsterTriggers when this monster touches a hideout. A kill needs all of these:
    /// the player hides in that exact hideout, has no invincible or invisible booster, and has
    /// hidden longer than maxPlayerHidingTime (or the nurse is returning); the
    /// chanceToRevealHidingPlayer roll succeeds; and the sensor ray hits the player.
    /// </summary>
    public void CheckHideout(GameObject hideout)
    {
        if (PlayerTriggers.Instance.isHiding && !PlayerBoosters.Instance.invincible_on && !PlayerBoosters.Instance.invisible_on && PlayerTriggers.Instance.placeOfHiding == hideout.GetComponentInParent<HideoutScript>())
        {
            if (PlayerTriggers.Instance.timeOfHiding > maxPlayerHidingTime || (iAmNurse && nurseStates[4]))
            {
                if (UnityEngine.Random.Range(0, 1f) < chanceToRevealHidingPlayer && myTriggers.isSeePlayer)
                {
                    Relax(10000);
                    watchOnMe = true;
                    anim.SetFloat("Speed", 0);
                    PlayerMovement.Instance.Die();
                    UIManager.Instance.CauseOfDeath(maxPlayerHidingTime>0.01f?"monster discovered your hideout\ndon't sit in a place for too long":"monster discovered your hideout\nhideouts are not effective against it\ntry different ways to escape");
                    return;
                }
            }
        }
    }
}
