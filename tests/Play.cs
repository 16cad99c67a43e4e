using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example host afresh, as a new user would, and feeds it commands.
/// </summary>
public static class Play
{
    static StringWriter output;

    public static void Start(params string[] args)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Input.axes.Clear();
        Screen.width = 1280;
        Application.companyName = Application.productName = Application.bundleIdentifier = GBNHZinit.privacyPolicyUrl = "";
        output = new StringWriter();
        Console.SetOut(output);
        UnityEngine.Random.InitState(1);
        Host.Start(args.Length > 0 ? args : new[] { "--seed", "1" });
    }

    public static void StartGame(params string[] args)
    {
        Start(args);
        Do("wait 1.5", "click Level1", "click Start", "wait 0.1");
    }

    /// <summary>
    /// Loads the scene again, so it reads what a test saved first.
    /// </summary>
    public static string Reload()
    {
        int from = output.GetStringBuilder().Length;
        Engine.LoadNow(Engine.sceneName);
        Engine.Frame();
        return output.ToString().Substring(from);
    }

    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Command(command);
        return output.ToString().Substring(from);
    }

    public static string Output() { return output.ToString(); }

    public static string Show() { return Host.Show(); }

    public static GameObject Obj(string name) { return GameObject.Find(name); }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static Transform Player { get { return GameObject.Find("Player").transform; } }

    /// <summary>
    /// Walks the player in a straight line to x, z at full stick.
    /// </summary>
    public static string WalkTo(float x, float z, float push = 1)
    {
        Vector3 to = new Vector3(x, 0, z) - Player.position;
        float seconds = to.magnitude / (PlayerBoosters.Instance.speedUp_on ? 5f : 2.5f) / push;
        Vector3 dir = Quaternion.Inverse(Player.rotation) * to.normalized * push;
        return Do(FormattableString.Invariant($"hold {dir.x} {dir.z}"), FormattableString.Invariant($"wait {seconds}"), "hold 0 0", "wait 0.1");
    }
}
