/*
 * Moves the player through a hideout in timed steps. StartHiding follows the HideoutPoint children
 * of routeIn. StartRevealing follows routeOut, or routeOutAlt when present, whichever ends more in
 * front of the camera. While moving, player navigation, movement, triggers and UI are switched
 * off, and each step may swing a linked door. StartHiding must run before StartRevealing because
 * it captures the player transform and the camera offset both routes use. Hiding and revealing
 * share step and progress, so only one should be active at a time.
 */
using UnityEngine;
using UnityEngine.AI;

public class HideoutScript : MonoBehaviour
{
    public Transform routeIn;
    public Transform routeOut;
    public Transform routeOutAlt;
    public DoorScript nearestDoor;

    private HideoutPoint[] inPoints;
    private HideoutPoint[] outPoints;
    private HideoutPoint[] outPointsAlt;
    private HideoutPoint[] finalOutPoints;
    private Transform player;
    private Vector3 cameraOffset;

    private bool isHiding;
    private bool isRevealing;

    private int step;
    private float progress;
    private Vector3 initStepPos;
    private Quaternion initStepRot;

    void Awake()
    {
        // Child order under each route sets the step order; every child needs a HideoutPoint.
        inPoints = new HideoutPoint[routeIn.childCount];
        outPoints = new HideoutPoint[routeOut.childCount];
        if (routeOutAlt != null) outPointsAlt = new HideoutPoint[routeOutAlt.childCount];

        for (int i = 0; i < routeIn.childCount; i++)
            inPoints[i] = routeIn.GetChild(i).GetComponent<HideoutPoint>();
        for (int i = 0; i < routeOut.childCount; i++)
            outPoints[i] = routeOut.GetChild(i).GetComponent<HideoutPoint>();

        if (routeOutAlt != null)
            for (int i = 0; i < routeOutAlt.childCount; i++)
                outPointsAlt[i] = routeOutAlt.GetChild(i).GetComponent<HideoutPoint>();
    }

    public void StartHiding()
    {
        UIManager.Instance.SetActiveAll(false);
        PlayerMovement.Instance.ResetHeadTilt();
        PlayerAudio.Instance.PlayHideout();

        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Added to each waypoint so that the camera, not the player root, ends on the point.
        cameraOffset = player.position - Camera.main.transform.position;
        player.GetComponent<NavMeshAgent>().enabled = false;
        player.GetComponent<PlayerMovement>().enabled = false;
        PlayerTriggers.Instance.gameObject.SetActive(false);

        // To align exit position on the same axis as entry position
        outPoints[outPoints.Length - 1].transform.position = new Vector3(
            outPoints[outPoints.Length - 1].transform.position.x,
            Camera.main.transform.position.y,
            outPoints[outPoints.Length - 1].transform.position.z);

        if (routeOutAlt != null)
            outPointsAlt[outPointsAlt.Length - 1].transform.position = new Vector3(
                outPointsAlt[outPointsAlt.Length - 1].transform.position.x,
                Camera.main.transform.position.y,
                outPointsAlt[outPointsAlt.Length - 1].transform.position.z);

        isHiding = true;
        progress = 0;
        step = 0;
        initStepPos = player.position;
        initStepRot = player.rotation;
    }

    /// <summary>
    /// Enables the NavMeshObstacle while hidden. StartRevealing switches it off again before any
    /// movement, and the NavMeshAgent comes back only in StopRevealing.
    /// </summary>
    private void StopHiding()
    {
        player.GetComponent<NavMeshObstacle>().enabled = true;
        UIManager.Instance.SetActiveAll(true);
        UIManager.Instance.mobileControl.SetActive(false);
        UIManager.Instance.revealBtn.SetActive(true);
        isHiding = false;
    }

    /// <summary>
    /// Chooses the exit route first, since Update reads finalOutPoints from the first frame.
    /// </summary>
    public void StartRevealing()
    {
        DefineRouteOut();
        player.GetComponent<NavMeshObstacle>().enabled = false;
        UIManager.Instance.SetActiveAll(false);
        PlayerAudio.Instance.PlayHideout();
        isRevealing = true;
        progress = 0;
        step = 0;
        initStepPos = player.position;
        initStepRot = player.rotation;
    }

    private void StopRevealing()
    {
        UIManager.Instance.SetActiveAll(true);
        isRevealing = false;
        player.GetComponent<NavMeshAgent>().enabled = true;
        player.GetComponent<PlayerMovement>().enabled = true;
        PlayerTriggers.Instance.gameObject.SetActive(true);
    } 
    
    /// <summary>
    /// A larger dot product with the camera forward means the exit lies further ahead. Forward
    /// (0,0,1) with exit offsets (0,0,5) and (3,0,-2) gives 5 and -2, so routeOut wins. Ties choose
    /// routeOutAlt.
    /// </summary>
    private void DefineRouteOut()
    {
        if (routeOutAlt == null)
        {
            finalOutPoints = outPoints;
            return;
        }

        Transform pointOut = outPoints[outPoints.Length - 1].transform;
        Transform pointOutAlt = outPointsAlt[outPointsAlt.Length - 1].transform;

        var fw = Camera.main.transform.forward.normalized;

        var dirToOut = pointOut.position - Camera.main.transform.position;
        var dirToOutAlt = pointOutAlt.position - Camera.main.transform.position;

        var dotOut = Vector3.Dot(fw, dirToOut);
        var dotOutAlt = Vector3.Dot(fw, dirToOutAlt);

        finalOutPoints = dotOut > dotOutAlt ? outPoints : outPointsAlt;
    }

    void Update()
    {
        if (isHiding)
        {
            // Advances by deltaTime / timeToPos, so a step lasts timeToPos seconds: 0.5 s at 60
            // fps adds about 0.033 per frame, roughly 30 frames. Clamping at 1 guarantees the
            // 0.999 threshold is reached.
            progress += Time.deltaTime / inPoints[step].timeToPos;
            progress = Mathf.Min(progress, 1);

            // Lerps from the pose captured at the step's start, so motion within a step is linear.
            player.position =
                Vector3.Lerp(initStepPos, inPoints[step].transform.position + cameraOffset, progress);
            player.rotation =
                Quaternion.Lerp(initStepRot, inPoints[step].transform.rotation, progress);

            if (inPoints[step].hasCorrespondingDoor)
            {
                // The door lerps from its current rotation each frame, so it eases in and reaches
                // the target when progress hits 1.
                var rot = inPoints[step].correspondingDoor.localRotation;
                if (inPoints[step].isOpening)
                {
                    var openAngle = inPoints[step].limitOpenRotation;
                    // isPositiveTurn picks the swing direction: a limitOpenRotation of 90 becomes
                    // -90 when it is false.
                    if (!inPoints[step].isPositiveTurn) openAngle *= -1;

                    inPoints[step].correspondingDoor.localRotation =
                        Quaternion.Lerp(rot, Quaternion.Euler(rot.eulerAngles.x, openAngle, rot.eulerAngles.z), progress);
                }
                else
                {
                    // Closing returns the door to identity local rotation.
                    inPoints[step].correspondingDoor.localRotation = Quaternion.Lerp(rot, Quaternion.identity, progress);
                }
            }

            // Reaching the last step ends the route; otherwise the current pose seeds the next
            // step.
            if (progress >= 0.999f)
            {
                step++;
                progress = 0;
                if (step == inPoints.Length) StopHiding();
                else
                {
                    initStepPos = player.position;
                    initStepRot = player.rotation;
                }
            }
        }

        // Same stepping as hiding, over the exit route that DefineRouteOut chose.
        if (isRevealing)
        {
            progress += Time.deltaTime / finalOutPoints[step].timeToPos;
            progress = Mathf.Min(progress, 1);

            player.position =
                Vector3.Lerp(initStepPos, finalOutPoints[step].transform.position + cameraOffset, progress);
            player.rotation =
                Quaternion.Lerp(initStepRot, finalOutPoints[step].transform.rotation, progress);

            if (finalOutPoints[step].hasCorrespondingDoor)
            {
                var rot = finalOutPoints[step].correspondingDoor.localRotation;
                if (finalOutPoints[step].isOpening)
                {
                    var openAngle = finalOutPoints[step].limitOpenRotation;
                    if (!finalOutPoints[step].isPositiveTurn) openAngle *= -1;

                    finalOutPoints[step].correspondingDoor.localRotation =
                        Quaternion.Lerp(rot, Quaternion.Euler(rot.eulerAngles.x, openAngle, rot.eulerAngles.z), progress);
                }
                else
                {
                    finalOutPoints[step].correspondingDoor.localRotation = Quaternion.Lerp(rot, Quaternion.identity, progress);
                }
            }

            if (progress >= 0.999f)
            {
                step++;
                progress = 0;
                if (step == finalOutPoints.Length) StopRevealing();
                else
                {
                    initStepPos = player.position;
                    initStepRot = player.rotation;
                }
            }
        }
    }
}
