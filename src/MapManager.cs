/*
 * Shows the minimap's current floor image on the full map and places the player marker at the
 * negated offset of that floor image.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour {
	public Image mapImage;
	public RectTransform mapPlayer;
	public MinimapManager mmManager;

	void OnEnable () {
		RectTransform mmFloor = mmManager.GetFloor();
		mapImage.sprite = mmFloor.GetComponent<Image>().sprite;
		mapPlayer.anchoredPosition = -1.0f * mmFloor.anchoredPosition;
	}
}
