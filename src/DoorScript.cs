/*
 * Animates a door of one or two leaves that swing about their local Y axis, with lock rules and
 * sounds. Trigger, BotTrigger and PlayerTrigger only set isOpened and inProcess and play a clip.
 * Update then turns the leaves each frame until the swing reaches max or returns to zero, and then
 * clears inProcess. Clips come from the DoorsManager instance, so one must be in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoorScript : Triggerable
{
	private float max = 85f;

	/// <summary>
	/// In degrees per second; at 100 a leaf covers the 85 degree swing in 0.85 seconds.
	/// </summary>
	private float speed = 100f;

	[Tooltip("Positive Rot Direction")]
	public Transform doorPositive;

	[Tooltip("Negative Rot Direction")]
	public Transform doorNegative;

	public bool lockedForever;

	public bool gameDoor;

	public bool floorDoor;

	public bool locked;

	private List<AudioSource> soundDoor;

	public KeyScript opensMe;

	private float negativeStartY;

	private float positiveStartY;

	/// <summary>
	/// How far the door is open in degrees, from 0 when closed to max when fully open; both leaves
	/// share it.
	/// </summary>
	private float relative;

	[HideInInspector]
	public bool isOpened;

	[HideInInspector]
	public bool inProcess;

	private void Awake()
	{
		this.soundDoor = new List<AudioSource>();
		if (this.doorNegative != null)
		{
			this.soundDoor.Add(this.doorNegative.GetComponent<AudioSource>());
			this.negativeStartY = this.doorNegative.localRotation.eulerAngles.y;
		}
		if (this.doorPositive != null)
		{
			this.soundDoor.Add(this.doorPositive.GetComponent<AudioSource>());
			this.positiveStartY = this.doorPositive.localRotation.eulerAngles.y;
		}
		this.relative = 0f;
	}

	private void Update()
	{
		if (this.inProcess)
		{
			Vector3 negativeAngles = Vector3.zero;
			Vector3 positiveAngles = Vector3.zero;
			if (this.doorNegative != null)
			{
				negativeAngles = this.doorNegative.localRotation.eulerAngles;
			}
			if (this.doorPositive != null)
			{
				positiveAngles = this.doorPositive.localRotation.eulerAngles;
			}
			if (this.isOpened)
			{
				if (this.doorNegative != null)
				{
					// While opening, the negative leaf turns toward lower Y and is the one that
					// advances relative when both leaves exist.
					float negativeY = negativeAngles.y - Time.deltaTime * this.speed;
					this.relative += Time.deltaTime * this.speed;
					// Example: at 50 frames per second each step is 2 degrees, so relative reaches
					// 86 on the 43rd frame, passes 85, and the leaf snaps to its start angle minus
					// 85.
					if (this.relative > this.max)
					{
						negativeY = this.negativeStartY - this.max;
						this.relative = this.max;
						this.inProcess = false;
					}
					this.doorNegative.localRotation = Quaternion.Euler(negativeAngles.x, negativeY, negativeAngles.z);
				}
				if (this.doorPositive != null)
				{
					float positiveY = positiveAngles.y + Time.deltaTime * this.speed;
					// Only a door without a negative leaf advances relative here, so a two-leaf
					// door is not counted twice per frame.
					if (this.doorNegative == null)
					{
						this.relative += Time.deltaTime * this.speed;
					}
					if (this.relative > this.max)
					{
						positiveY = this.positiveStartY + this.max;
						this.relative = this.max;
						this.inProcess = false;
					}
					this.doorPositive.localRotation = Quaternion.Euler(positiveAngles.x, positiveY, positiveAngles.z);
				}
			}
			else
			{
				if (this.doorNegative != null)
				{
					float negativeY = negativeAngles.y + Time.deltaTime * this.speed;
					this.relative -= Time.deltaTime * this.speed;
					if (this.relative < 0f)
					{
						negativeY = this.negativeStartY;
						this.relative = 0f;
						this.inProcess = false;
					}
					this.doorNegative.localRotation = Quaternion.Euler(negativeAngles.x, negativeY, negativeAngles.z);
				}
				if (this.doorPositive != null)
				{
					float positiveY = positiveAngles.y - Time.deltaTime * this.speed;
					if (this.doorNegative == null)
					{
						this.relative -= Time.deltaTime * this.speed;
					}
					if (this.relative < 0f)
					{
						positiveY = this.positiveStartY;
						this.relative = 0f;
						this.inProcess = false;
					}
					this.doorPositive.localRotation = Quaternion.Euler(positiveAngles.x, positiveY, positiveAngles.z);
				}
			}
		}
	}

	/// <summary>
	/// Opens a closed door without checking locked or lockedForever; an already open door ignores
	/// the call.
	/// </summary>
	public override void Trigger()
	{
		if (this.isOpened)
		{
			return;
		}
		this.PlayAudioOpenDoor();
		this.isOpened = true;
		this.inProcess = true;
	}

	/// <summary>
	/// The state changes only when the door is unlocked and currently the opposite of toOpen, but
	/// every call plays a sound. Returns true whenever the door is unlocked, even if it was already
	/// in the requested state.
	/// </summary>
	public bool BotTrigger(bool toOpen = true)
	{
		if (!this.lockedForever && !this.locked && this.isOpened == !toOpen)
		{
			this.isOpened = toOpen;
			this.inProcess = true;
		}
		if (this.lockedForever || this.locked)
		{
			this.PlayAudioLockedDoor();
		}
		else if (toOpen)
		{
			this.PlayAudioOpenDoor();
		}
		else
		{
			this.PlayAudioCloseDoor();
		}
		return !this.lockedForever && !this.locked;
	}

	/// <summary>
	/// A door locked forever only reports being locked. A locked door whose key opensMe is picked
	/// up unlocks and, in the same call, opens. An unlocked door toggles. opensMe is read only
	/// while locked is set.
	/// </summary>
	public void PlayerTrigger()
	{
		if (this.lockedForever)
		{
			this.PlayAudioLockedDoor();
			TutorialManager.Instance.ShowDoorLocked();
			GameManager.Instance.msgDoorLocked.SetActive(true);
			return;
		}
		if (this.locked)
		{
			if (this.opensMe.isPickedUp)
			{
				this.PlayAudioUnlockDoor();
				this.locked = false;
				GameManager.Instance.msgDoorUnlocked.SetActive(true);
			}
			else
			{
				this.PlayAudioLockedDoor();
				TutorialManager.Instance.ShowDoorLocked();
				GameManager.Instance.msgDoorLocked.SetActive(true);
			}
		}
		if (!this.locked)
		{
			this.isOpened = !this.isOpened;
			if (this.isOpened)
			{
				this.PlayAudioOpenDoor();
			}
			else
			{
				this.PlayAudioCloseDoor();
			}
			this.inProcess = true;
		}
	}

	private void PlayAudioOpenDoor()
	{
		foreach (AudioSource current in this.soundDoor)
		{
			// Stopping a clip that is still playing keeps the new door sound from overlapping the
			// previous one on this source.
			if (current.isPlaying)
			{
				current.Stop();
			}
			current.PlayOneShot(DoorsManager.Instance.door_open);
		}
	}

	private void PlayAudioCloseDoor()
	{
		foreach (AudioSource current in this.soundDoor)
		{
			if (current.isPlaying)
			{
				current.Stop();
			}
			current.PlayOneShot(DoorsManager.Instance.door_close);
		}
	}

	private void PlayAudioLockedDoor()
	{
		foreach (AudioSource current in this.soundDoor)
		{
			if (current.isPlaying)
			{
				current.Stop();
			}
			current.PlayOneShot(DoorsManager.Instance.locked_door);
		}
	}

	private void PlayAudioUnlockDoor()
	{
		foreach (AudioSource current in this.soundDoor)
		{
			if (current.isPlaying)
			{
				current.Stop();
			}
			current.PlayOneShot(DoorsManager.Instance.unlock_door);
		}
	}
}
