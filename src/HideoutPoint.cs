/*
 * Per-waypoint settings for one hideout route step: its duration and an optional door swing.
 */
using UnityEngine;

public class HideoutPoint : MonoBehaviour
{
    public float timeToPos;
    public bool hasCorrespondingDoor;
    public Transform correspondingDoor;
    public bool isPositiveTurn;
    public bool isOpening;
    public float limitOpenRotation;
}
