/*
 * Shows or hides three floors by switching their renderers and lamp objects. Awake caches each
 * child Renderer and each object carrying a LampLight for the first three entries of floors. The
 * f0active to f2active setters then switch all of them at once. Start shows floors 1 and 2 and
 * hides floor 0, and NeedFloor later sets all three from its arguments.
 */
using System;
using UnityEngine;

public class FloorsManager : MonoBehaviour
{
	private static FloorsManager _instance;

	public GameObject[] floors;

	private Renderer[][] f_renders;

	private GameObject[][] f_lamps;

	private bool f2;

	private bool f1;

	private bool f0;

	public static FloorsManager Instance
	{
		get
		{
			if (FloorsManager._instance == null)
			{
				FloorsManager._instance = UnityEngine.Object.FindObjectOfType<FloorsManager>();
			}
			return FloorsManager._instance;
		}
	}

	private bool f2active
	{
		get
		{
			return this.f2;
		}
		set
		{
			this.f2 = value;
			foreach (Renderer renderer in this.f_renders[2])
			{
				renderer.enabled = value;
			}
			foreach (GameObject lamp in this.f_lamps[2])
			{
				lamp.SetActive(value);
			}
		}
	}

	private bool f1active
	{
		get
		{
			return this.f1;
		}
		set
		{
			this.f1 = value;
			foreach (Renderer renderer in this.f_renders[1])
			{
				renderer.enabled = value;
			}
			foreach (GameObject lamp in this.f_lamps[1])
			{
				lamp.SetActive(value);
			}
		}
	}

	private bool f0active
	{
		get
		{
			return this.f0;
		}
		set
		{
			this.f0 = value;
			foreach (Renderer renderer in this.f_renders[0])
			{
				renderer.enabled = value;
			}
			foreach (GameObject lamp in this.f_lamps[0])
			{
				lamp.SetActive(value);
			}
		}
	}

	private void Awake()
	{
		// Fixed at three, so floors needs at least three entries.
		this.f_renders = new Renderer[3][];
		this.f_lamps = new GameObject[3][];
		for (int i = 0; i < 3; i++)
		{
			this.f_renders[i] = this.floors[i].GetComponentsInChildren<Renderer>();
			LampLight[] lamps = this.floors[i].GetComponentsInChildren<LampLight>();
			this.f_lamps[i] = new GameObject[lamps.Length];
			for (int j = 0; j < this.f_lamps[i].Length; j++)
			{
				this.f_lamps[i][j] = lamps[j].gameObject;
			}
		}
	}

	private void Start()
	{
		this.f2active = true;
		this.f1active = true;
		this.f0active = false;
	}

	public void NeedFloor(bool floor0, bool floor1, bool floor2)
	{
		// Every call writes all three floors, so a floor passed false is hidden even if it was
		// showing.
		this.f2active = floor2;
		this.f1active = floor1;
		this.f0active = floor0;
	}
}
