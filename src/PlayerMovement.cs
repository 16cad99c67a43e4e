/*
 * Moves the player each frame from the stick axes through the NavMeshAgent, relative to the body's
 * yaw and at double speed while the speed-up booster is on. It then turns the body by the swipe's
 * horizontal delta and tilts the child camera by its vertical delta. Walked distance adds up into
 * footstep sounds scaled by stick push. Die clears the agent's path and disables this component
 * before handing over to the audio and game managers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks the player with the stick through the agent, turns with the swipe and sounds a step every
/// stepLength metres.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    private static PlayerMovement _instance;
    public static PlayerMovement Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerMovement>();
            }
            return _instance;
        }
    }

    public List<MonsterMind> active = new List<MonsterMind>();
    public SimpleSwipe swipe;
    public float speed = 2f;
    public float turnSpeed = 20f;
    public float stepLength = 0.7f;

    NavMeshAgent agent;
    Transform head;
    float headTilt;
    float walked;

    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        head = GetComponentInChildren<Camera>().transform;
    }

    void Update()
    {
        Vector3 stick = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
        // A diagonal stick can exceed length 1. Capping the push at 1 while the direction is
        // normalized makes a full diagonal move no faster than full forward.
        float push = Mathf.Min(stick.magnitude, 1);
        float currentSpeed = PlayerBoosters.Instance.speedUp_on ? speed * 2 : speed;
        Vector3 move = transform.rotation * stick.normalized * push * currentSpeed * Time.deltaTime;
        agent.Move(move);

        walked += move.magnitude;
        // The remainder is dropped on reset, so steps come slightly more than stepLength apart: at
        // speed 2 and a 0.02 s frame, 0.04 per frame reaches 0.72 on the 18th frame.
        if (walked >= stepLength)
        {
            walked = 0;
            PlayerAudio.Instance.PlayFootStep(push);
        }

        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y + swipe.dx * turnSpeed, 0);
        // The tilt is kept in a field, not read back from the camera, so that it can be clamped to
        // plus or minus 60 degrees.
        headTilt = Mathf.Clamp(headTilt - swipe.dy * turnSpeed, -60, 60);
        head.localRotation = Quaternion.Euler(headTilt, 0, 0);
    }

    public void Die()
    {
        agent.ResetPath();
        enabled = false;
        PlayerAudio.Instance.PlayGameOver();
        GameManager.Instance.GameOver();
    }

    public void ResetHeadTilt()
    {
        headTilt = 0;
        head.localRotation = Quaternion.identity;
    }
}
