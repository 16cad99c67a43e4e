/*
 * Keeps one of three minimap floor objects active and remembers it for GetFloor, which MapManager
 * reads. Update selects mmFloor2 every frame. OnEnable calls Update at once, so a floor is already
 * chosen when GetFloor is asked.
 */
using UnityEngine;

public class MinimapManager : MonoBehaviour {
	 private static MinimapManager _instance;
    public GameObject mmFloor2;
    public GameObject mmFloor1;
    public GameObject mmFloor0;
    private GameObject currentFloor;
    public float topYFloor1;
    public float bottomYFloor1;
 
    private Transform player;
 
    public static MinimapManager Instance {
        get {
            if(_instance == null) {
                _instance = FindObjectOfType<MinimapManager>();
            }
 
            return _instance;
        }
    }
 
    void OnEnable() {
        if(player == null) {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }
 
        Update();
    }
 
    void Update() {
        Toggle(mmFloor2);
    }
 
    void Toggle(GameObject floor)
    {
        currentFloor = floor;
        mmFloor2.SetActive(mmFloor2 == floor);
        mmFloor1.SetActive(mmFloor1 == floor);
        mmFloor0.SetActive(mmFloor0 == floor);
    }
 
    public RectTransform GetFloor()
    {
        // Returns null if the floor object has no RectTransform.
        return currentFloor.transform as RectTransform;
    }
}
