/*
 * Reports whether the monster's camera sees the player, treating a hiding player as unseen unless
 * ignoreHideouts is set.
 */
using UnityEngine;

public class MonsterVision : MonoBehaviour
{
    Camera myEyes;
    Renderer playerHead;

    void OnEnable()
    {
        myEyes = GetComponent<Camera>();
        playerHead = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<Renderer>();
    }

    public bool CheckForPlayer(bool ignoreHideouts = false)
    {
        // Sets itself up on demand when called before OnEnable has run.
        if (myEyes == null)
        {
            OnEnable();
        }

        return (!PlayerTriggers.Instance.isHiding || ignoreHideouts) && playerHead.IsVisibleFrom(myEyes);
    }
}
