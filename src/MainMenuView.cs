/*
 * Unless showTopPanel is set, destroys PanelTop on Awake and zeroes PanelMain's position and
 * sizeDelta, which sizes it to its anchors.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuView : MonoBehaviour 
{
    public bool showTopPanel;
    void Awake()
    {
        if(!showTopPanel)
        {
            Destroy(GameObject.Find("PanelTop"));
            GameObject.Find("PanelMain").GetComponent<RectTransform>().localPosition = Vector3.zero;
            GameObject.Find("PanelMain").GetComponent<RectTransform>().sizeDelta = Vector2.zero;
        }
    }
}
