/*
 * Runs timed boosters. UseBooster spends an owned booster stored in PlayerPrefs, raises its flag
 * for other scripts to read and starts its countdown. Update ticks each running countdown down by
 * frame time, then lowers the flag and plays the end sound at zero. The names, timers and SetOn
 * branches share the same four indices.
 */
using UnityEngine;

/// <summary>
/// Starts an owned booster from the game buttons, spends it and ends it after duration seconds.
/// Index order is speedUp, invisible, silent, invincible, as in MenuManager.
/// </summary>
public class PlayerBoosters : MonoBehaviour
{
    private static PlayerBoosters _instance;
    public static PlayerBoosters Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerBoosters>();
            }
            return _instance;
        }
    }

    public bool speedUp_on;
    public bool invisible_on;
    public bool silent_on;
    public bool invincible_on;
    public float duration = 15f;

    string[] names = { "speedUp", "invisible", "silent", "invincible" };
    float[] timers = new float[4];

    public void UseBooster(int index)
    {
        // Only a stored 1 counts as owned; a missing key reads as 0, so the call returns with
        // nothing spent or started.
        if (PlayerPrefs.GetInt(names[index], 0) != 1) return;
        PlayerPrefs.SetInt(names[index], 0);
        SetOn(index, true);
        timers[index] = duration;
        PlayerAudio.Instance.PlayBooster(index);
    }

    void Update()
    {
        for (int i = 0; i < timers.Length; i++)
        {
            // Idle slots sit at 0 and are skipped, so each booster ends once: 0.01 s left minus a
            // 0.02 s frame gives -0.01, which fires the end and then stays idle.
            if (timers[i] > 0)
            {
                timers[i] -= Time.deltaTime;
                if (timers[i] <= 0f)
                {
                    SetOn(i, false);
                    PlayerAudio.Instance.PlayBoosterEnd();
                }
            }
        }
    }

    void SetOn(int index, bool on)
    {
        if (index == 0) speedUp_on = on;
        if (index == 1) invisible_on = on;
        if (index == 2) silent_on = on;
        if (index == 3) invincible_on = on;
    }
}
