/*
 * When triggered, waits 1.5 seconds of scaled time, then plays this object's AudioSource and calls
 * BotTrigger(false) on every door in DoorsManager.Instance.doors0. Triggering again during the
 * wait restarts it.
 */
using UnityEngine;

public class GirlGreetSpecial : Triggerable
{
    float waitForIt;
    public override void Trigger()
    {
        waitForIt = 1.5f;
    }
    void Update () 
    {
        if (waitForIt > 0)
        {
            waitForIt -= Time.deltaTime;
            if (waitForIt <= 0)
            {
                gameObject.GetComponent<AudioSource>().Play();
                foreach (DoorScript door in DoorsManager.Instance.doors0)
                {
                    door.BotTrigger(false);
                }
            }
        }
    }
}
