/*
 * Moves the listed objects horizontally so their layout follows the screen's aspect ratio relative
 * to a w:h design ratio.
 */
using UnityEngine;

public class Resizer : MonoBehaviour
{
	public GameObject[] btn;

	public float w = 4f;

	public float h = 3f;

	private float designAspect = 1f;

	private Vector3[] startPositions;

	private float screenWidth;

	private float screenHeight;

	private float screenAspect;

	public void ResizeGUI()
	{
		this.designAspect = this.w / this.h;
		this.screenWidth = Screen.width;
		this.screenHeight = Screen.height;
		this.screenAspect = this.screenWidth / this.screenHeight;
		for (int i = 0; i < this.btn.Length; i++)
		{
			// Only x is scaled, by screenAspect / designAspect. Example: a 4:3 design (1.333) on a
			// 1920x1080 screen (1.778) gives a factor of 1.333, so a start x of 3 becomes 4.
			this.btn[i].transform.position = new Vector3(this.startPositions[i].x * this.screenAspect / this.designAspect, this.startPositions[i].y, this.startPositions[i].z);
		}
	}

	public void Awake()
	{
		this.startPositions = new Vector3[this.btn.Length];
		for (int i = 0; i < this.btn.Length; i++)
		{
			// Positions are saved once, so each ResizeGUI call scales from the original layout
			// instead of compounding earlier moves.
			this.startPositions[i] = this.btn[i].transform.position;
		}
		this.ResizeGUI();
	}

	public void Update()
	{
		if (Input.GetKeyDown(KeyCode.U))
		{
			this.ResizeGUI();
		}
	}
}
