/*
 * In Awake, picks one random entry of floor2, marks it inCharge, and activates its GameObject
 * unless shouldActivateBody is set. Instance finds the scene object on first use.
 */
using System;
using System.Linq;
using UnityEngine;

public class MonstersManager : MonoBehaviour
{
    static MonstersManager _instance;
    public static MonstersManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MonstersManager>();
            }
            return _instance;
        }
    }

    public MonsterGreet[] floor2;

    void Awake()
    {
        // Random sort keys followed by First select one entry, so floor2 must not be empty.
        MonsterGreet shouldBeActive = floor2.OrderBy(random => UnityEngine.Random.Range(0,2f)).First();
        shouldBeActive.inCharge = true;
        if (!shouldBeActive.shouldActivateBody)
        {
            shouldBeActive.gameObject.SetActive(true);
        }
    }
}
