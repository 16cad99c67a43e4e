/*
 * Cycles a Text component through the strings in texts, one every delta seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingAnim : MonoBehaviour
{
	public string[] texts;

	public float delta = 0.5f;

	private float nextTime;

	private int i;

	private Text txt;

	private void Awake()
	{
		this.txt = GetComponent<Text>();
		this.txt.text = this.texts[this.i];
		// Unscaled time keeps the cycle running even when Time.timeScale is 0.
		this.nextTime = Time.unscaledTime + this.delta;
	}

	private void Update()
	{
		if (this.nextTime < Time.unscaledTime)
		{
			// Wraps to the start: with three texts the index goes 0, 1, 2, 0.
			this.i = ++this.i % this.texts.Length;
			this.txt.text = this.texts[this.i];
			this.nextTime = Time.unscaledTime + this.delta;
		}
	}
}
