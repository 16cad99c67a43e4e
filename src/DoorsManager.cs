/*
 * Holds the sound clips that DoorScript plays and gathers the doors under floor0. Instance finds
 * the component in the scene on first use and caches it.
 */
using System;
using UnityEngine;

public class DoorsManager : MonoBehaviour
{
	private static DoorsManager _instance;

	public AudioClip door_open;

	public AudioClip door_close;

	public AudioClip locked_door;

	public AudioClip unlock_door;

	public Transform floor0;

	public DoorScript[] doors0;

	public static DoorsManager Instance
	{
		get
		{
			if (DoorsManager._instance == null)
			{
				DoorsManager._instance = UnityEngine.Object.FindObjectOfType<DoorsManager>();
			}
			return DoorsManager._instance;
		}
	}

	private void Awake()
	{
		// floor0 must be assigned; this replaces any list set in the Inspector.
		this.doors0 = this.floor0.GetComponentsInChildren<DoorScript>();
	}

	private void Update()
	{
	}
}
