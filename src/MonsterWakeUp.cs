/*
 * Fires every listed Triggerable, then deactivates its own GameObject.
 */
using UnityEngine;

public class MonsterWakeUp : MonoBehaviour
{
    public Triggerable[] correspondents;

    public void Trigger()
    {
        foreach(Triggerable trigger in correspondents)
        {
            trigger.Trigger();
        }
        this.gameObject.SetActive(false);
    }
}
