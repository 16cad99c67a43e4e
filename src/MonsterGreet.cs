/*
 * Trigger hands control to the MonsterMind. When inCharge is set, it disables this component,
 * enables brain and, if shouldActivateBody is set, activates this GameObject. Start caches the
 * Animator.
 */
using UnityEngine;
 
public class MonsterGreet : Triggerable
{
    private const string greet1 = "left_turn_2";
    private const string greet2 = "right_turn_2";
    private const string idle = "idle";

    private bool triggered;
    private bool startedAnim;
 
    public MonsterMind brain;
    public bool inCharge;
    
    public float delayBeforeActivation;
    public bool shouldActivateBody;
 
    public Camera zoomerCam;
    public float minFOV;
    public float playerEndRotationY;
    private float playerStartRotationY;
    private float playerCamStartRotationX;

    float waitTimer;
    float oneSecTimer;
 
    Transform playerTr;
    Camera playerCam;
    Animator anim;
 
    public void Start()
    {
        anim = GetComponent<Animator>();
 
        waitTimer = 9999999.0f;
    }

    public override void Trigger()
    {
        // A greeter that is not in charge ignores the trigger and leaves brain as it is.
        if(!inCharge) return;
        enabled = false;
        brain.enabled = true;
        if(shouldActivateBody) gameObject.SetActive(true);
    }

 
    void Update()
    {
        if(triggered == true) {
            return;
        }
    }
}
