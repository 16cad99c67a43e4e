// Stand-ins for the ad and analytics SDK: no ad is shown and nothing is sent; each call prints a
// line, and the SDK reports it has loaded a second after a listener is added.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GBNHZinit
{
    public static string privacyPolicyUrl = "";
    static List<Action<bool>> listeners = new List<Action<bool>>();

    public static void AddOnLoadListener(Action<bool> listener)
    {
        listeners.Add(listener);
        new GameObject("GBNHZinit").AddComponent<GBNHZloader>();
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners.Remove(listener); }

    public static string GetPrivacyPolicyUrl() { return privacyPolicyUrl; }

    internal static void Loaded()
    {
        foreach (Action<bool> listener in listeners.ToArray()) listener(true);
    }
}

public class GBNHZloader : MonoBehaviour
{
    float left = 1f;

    void Update()
    {
        left -= Time.unscaledDeltaTime;
        if (left > 0) return;
        Destroy(gameObject);
        GBNHZinit.Loaded();
    }
}

public class GBNHZshow
{
    public static GBNHZshow Instance = new GBNHZshow();
    public void Show(string placement) { Console.WriteLine("[ad] " + placement); }
}

public class LANRIDORFlurry
{
    public static LANRIDORFlurry Instance = new LANRIDORFlurry();
    public void pSetEventStr(string eventName) { Console.WriteLine("[event] " + eventName); }
    public void pSetEventKeyVal(string eventName, string value) { Console.WriteLine("[event] " + eventName + ": " + value); }
}
