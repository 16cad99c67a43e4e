/*
 * Passes its three Inspector flags to FloorsManager to choose which floors are shown.
 */
using UnityEngine;

public class FloorTrigger : MonoBehaviour
{
	public bool floor0;

	public bool floor1;

	public bool floor2;

	public void Trigger()
	{
		FloorsManager.Instance.NeedFloor(this.floor0, this.floor1, this.floor2);
	}
}
