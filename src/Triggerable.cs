/*
 * Base for objects that respond to a Trigger call, which DoorScript implements.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class Triggerable : MonoBehaviour
{
	public abstract void Trigger();
}
