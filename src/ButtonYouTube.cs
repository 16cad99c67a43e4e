/*
 * Opens one fixed YouTube channel page from a button handler.
 */
using UnityEngine;

public class ButtonYouTube : MonoBehaviour
{
	public void OpenUrlYouTube()
	{
		Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
	}
}
