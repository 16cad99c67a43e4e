/*
 * A MonoBehaviour that only stores Inspector-set button GameObject references and runs no logic.
 */
using UnityEngine;

public class GBNHZShowButtons : MonoBehaviour {

	public GameObject[] youtubeButtons;

	public GameObject[] crosspromoButtons;

	public GameObject[] rewardButtons;

	public GameObject policyButton;
}
