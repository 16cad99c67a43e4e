/*
 * Tracks the door the monster is passing through from its trigger contacts and turns that into
 * direction flags for MonsterMind. A door is a Door-tagged trigger whose children carry DoorIn and
 * DoorOut triggers. Touching one side and later leaving both tells an approach apart from walking
 * through. Hideout contacts are passed on to MonsterMind.CheckHideout, and every physics step a
 * short forward ray sets isSeePlayer.
 */
using UnityEngine;

public class MonsterTriggers : MonoBehaviour
{
    Collider currentDoor, currentDoorIn, currentDoorOut;
    bool passedDoorIn, passedDoorOut;

    public bool approachingTheDoorFromInside
    {
        get
        {
            return currentDoor != null && currentDoorIn != null && !passedDoorOut;
        }
    }
    public bool approachingTheDoorFromOutside
    {
        get
        {
            return currentDoor != null && currentDoorOut != null && !passedDoorIn;
        }
    }
    /// <summary>
    /// True once both side triggers have been left while the monster is still in the door zone,
    /// that is, it walked through.
    /// </summary>
    public bool exitingTheRoom
    {
        get
        {
            return currentDoor != null && passedDoorOut && passedDoorIn;
        }
    }
    public bool isDoorOpened
    {
        get
        {
            return currentDoor != null && currentDoor.GetComponent<DoorScript>().isOpened;
        }
    }

    public DoorScript GetTheDoor()
    {
        if(currentDoor != null)
        {
            return currentDoor.GetComponent<DoorScript>();
        }
        return null;
    }

    public bool DoorInteract(bool toOpen)
    {
        // False when no door is current, or when the door's BotTrigger returns false.
        return currentDoor != null && GetTheDoor().BotTrigger(toOpen);
    }

    [Header("SensorRay")]
    public float distanceRay = 1;
    public float heightRay;
    public bool isSeePlayer = false;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Door"))
        {
            currentDoor = other;

            // Clears side triggers that belong to a different door, so overlapping door zones
            // don't mix.
            if (currentDoorIn != null && currentDoorIn.transform.parent.GetComponent<Collider>() != other)
            {
                currentDoorIn = null;
                passedDoorIn = false;
            }
            if (currentDoorOut != null && currentDoorOut.transform.parent.GetComponent<Collider>() != other)
            {
                currentDoorOut = null;
                passedDoorOut = false;
            }
        }
        if (other.CompareTag("DoorIn"))
        {
            currentDoorIn = other;
        }
        if (other.CompareTag("DoorOut"))
        {
            currentDoorOut = other;
        }
        if (other.CompareTag("Hideout"))
        {
            GetComponentInParent<MonsterMind>().CheckHideout(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only leaving the current door resets the state; leaving another overlapping door does
        // not.
        if (other.CompareTag("Door") && currentDoor == other)
        {
            currentDoor = null;
            currentDoorIn = null;
            currentDoorOut = null;
            passedDoorIn = false;
            passedDoorOut = false;
        }
        if (other.CompareTag("DoorIn"))
        {
            passedDoorIn = true;
        }
        if (other.CompareTag("DoorOut"))
        {
            passedDoorOut = true;
        }
    }

    private void FixedUpdate()
    {
        SensorRay();
    }

    void SensorRay()
    {
        // The ray starts heightRay above the pivot and reaches distanceRay forward. Only the first
        // hit counts, so anything in between blocks it.
        Vector3 positionRay = new Vector3(transform.position.x, transform.position.y + heightRay, transform.position.z);
        RaycastHit hit;

        if (Physics.Raycast(positionRay, transform.forward, out hit, distanceRay) && hit.collider.gameObject.CompareTag("Player"))
        {
            isSeePlayer = true;
        }
        else
        {
            isSeePlayer = false;
        }
    }
}
