/*
 * Hides every assigned object in cheats on Awake, skipping empty array slots.
 */
using UnityEngine;

public class CheatActivator : MonoBehaviour
{
	public GameObject[] cheats;

	private void Awake()
	{
		for (int i = 0; i < this.cheats.Length; i++)
		{
			if (this.cheats[i] != null)
			{
				this.cheats[i].SetActive(false);
			}
		}
	}
}
