/*
 * Scene-wide lookup that, on Awake, collects the transform of each active Collider under floor0,
 * including floor0 itself. An object holding two colliders is listed twice.
 */
using UnityEngine;
using System.Linq;

public class HideoutManager : MonoBehaviour
{
    #region Singleton
    private static HideoutManager _instance;
    public static HideoutManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<HideoutManager>();
            }
            return _instance;
        }
    }
    #endregion

   
    public Transform floor0;
    public Transform[] hideouts0;



    void Awake()
    {
        hideouts0 =
            floor0.GetComponentsInChildren<Collider>()
                .Select(h => h.transform)
                .ToArray();
    }
}
