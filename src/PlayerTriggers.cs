using UnityEngine;

/// <summary>
/// The player's trigger: picks up keys, fires wake-up zones and floor triggers, finishes the level,
/// and remembers the door or hideout in reach for the action button.
/// </summary>
public class PlayerTriggers : MonoBehaviour
{
    private static PlayerTriggers _instance;
    public static PlayerTriggers Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerTriggers>();
            }
            return _instance;
        }
    }

    public bool isHiding;
    public HideoutScript placeOfHiding;

    float startOfHiding;
    Collider door;
    Collider hideout;

    /// <summary>
    /// Counted from Time.time, since this object is off while the player hides.
    /// </summary>
    public float timeOfHiding
    {
        get { return isHiding ? Time.time - startOfHiding : 0; }
    }

    void OnTriggerEnter(Collider other)
    {
        KeyScript key = other.GetComponent<KeyScript>();
        if (key != null) key.PickUp();
        MonsterWakeUp wakeUp = other.GetComponent<MonsterWakeUp>();
        if (wakeUp != null) wakeUp.Trigger();
        FloorTrigger floor = other.GetComponent<FloorTrigger>();
        if (floor != null) floor.Trigger();
        if (other.CompareTag("Finish")) GameManager.Instance.LevelComplete(GameManager.Instance.gameLevel);
        if (other.CompareTag("Door")) door = other;
        if (other.CompareTag("Hideout")) hideout = other;
    }

    void OnTriggerExit(Collider other)
    {
        if (other == door) door = null;
        if (other == hideout) hideout = null;
    }

    void OnDisable()
    {
        door = null;
        hideout = null;
    }

    public void Use()
    {
        if (hideout != null)
        {
            placeOfHiding = hideout.GetComponentInParent<HideoutScript>();
            placeOfHiding.StartHiding();
            isHiding = true;
            startOfHiding = Time.time;
        }
        else if (door != null)
        {
            door.GetComponent<DoorScript>().PlayerTrigger();
        }
    }

    public void Reveal()
    {
        placeOfHiding.StartRevealing();
        isHiding = false;
        placeOfHiding = null;
    }
}
