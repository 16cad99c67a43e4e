/*
 * Marks a key as collected: PickUp plays the pickup sound, sets isPickedUp and hides the key
 * object.
 */
using UnityEngine;

public class KeyScript : MonoBehaviour
{
    public DoorScript[] pathFromOperatingRoom;

    public bool isPickedUp { get; private set; }

    public void PickUp()
    {
        PlayerAudio.Instance.PlayKeyPickUp();
        isPickedUp = true;
        gameObject.SetActive(false);
    }
}
