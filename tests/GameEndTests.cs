/*
 * Tests how a level ends: reaching the exit, being caught by the monster, the buttons on the end
 * and pause panels, and boosters owned beforehand. Each test drives the game through Play commands
 * such as "hold x z", "wait s" and "click Name". It then checks the printed ad, event and sound
 * lines, the Play.Show screen text, PlayerPrefs keys and Time.timeScale. GetCaught starts its own
 * game, but Win plays on in whatever game is running, so callers must start one first.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameEndTests
{
    /// <summary>
    /// Walks two legs, first to (10, 8) and then to the exit at (40, 22.5); only the second leg's
    /// output is returned, so the win lines must appear there.
    /// </summary>
    static string Win()
    {
        Play.WalkTo(10, 8);
        return Play.WalkTo(40, 22.5f);
    }

    /// <summary>
    /// Wakes the monster and walks towards it until it catches the player; returns once the
    /// game-over sound has played.
    /// </summary>
    static string GetCaught()
    {
        Play.StartGame();
        string output = Play.WalkTo(10, 22.5f);
        Transform monster = UnityEngine.Object.FindObjectOfType<MonsterMind>().transform;
        // Moves in steps of 0.1 s, at most 200 of them (20 s), and stops as soon as game_over_1 is
        // printed; if it never is, the helper still returns and the callers' assertions fail.
        for (int i = 0; i < 200 && !output.Contains("game_over_1"); i++)
        {
            // Turns the world direction to the monster into the player's own frame so the stick
            // points at it: facing yaw 90°, a monster due +x gives (0, 0, 1), so "hold 0 1".
            Vector3 to = Quaternion.Inverse(Play.Player.rotation) * (monster.position - Play.Player.position).normalized;
            output += Play.Do(FormattableString.Invariant($"hold {to.x} {to.z}"), "wait 0.1");
        }
        return output + Play.Do("hold 0 0");
    }

    [Fact]
    public void ReachingTheExitWinsAndPays()
    {
        Play.StartGame();
        // Exactly one of Secret1 to Secret5 is placed in the level; First throws if none is.
        string secret = Enumerable.Range(0, 5).Select(i => "Secret" + (i + 1)).First(n => Play.Obj(n) != null);
        string output = Win();
        Assert.Contains("[ad] win", output);
        Assert.Contains("[event] Win Level 1", output);
        Assert.Contains("[sound] GameOverSound: level_complete", output);
        string screen = Play.Show();
        Assert.Contains("WinPanel: Level complete", screen);
        Assert.Contains("Secrets: YOU FOUND 1 / 5 SECRETS", screen);
        Assert.Contains("WinIncome: 70", screen);
        Assert.Contains("WinGold: 70", screen);
        Assert.Null(Play.Obj("Use"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // secret[6] is the digit after "Secret": Secret3 gives '3' - '1' = 2, so the found flag is
        // monster2.
        Assert.Equal(1, PlayerPrefs.GetInt("monster" + (secret[6] - '1')));

        Play.Do("click WinRestart", "wait 0.1");
        // Restarts while the found secret stays absent, up to ten times; the assertion after the
        // loop fails if any restart brings it back.
        for (int i = 0; i < 10 && Play.Obj(secret) == null; i++) Play.Do("click Pause", "click PauseRestart", "wait 0.1");
        Assert.Null(Play.Obj(secret));
        Win();
        Assert.Contains("Secrets: YOU FOUND 2 / 5 SECRETS", Play.Show());
        Assert.Contains("WinGold: 140", Play.Show());
    }

    [Fact]
    public void CaughtPlayerLosesAfterThreeSeconds()
    {
        string output = GetCaught();
        Assert.Null(Play.Obj("Use"));
        Assert.Null(Play.Obj("HUD"));
        float facing = Camera.main.transform.rotation.eulerAngles.y;
        output = Play.Do("wait 1.1");
        Assert.Contains("[sound] GameOverSound: game_over_2", output);
        // The camera has turned by 1.1 s after the catch, along with game_over_2.
        Assert.NotEqual(facing, Camera.main.transform.rotation.eulerAngles.y);
        // The lose ad and panel appear between 2.8 s and 3.1 s after GetCaught returns.
        output += Play.Do("wait 1.7");
        Assert.DoesNotContain("[ad] lose", output);
        Assert.Null(Play.Obj("LosePanel"));
        output = Play.Do("wait 0.3");
        Assert.Contains("[ad] lose", output);
        Assert.Contains("[event] Lose Level 1", output);
        Assert.Contains("CauseOfDeath: Neighbour reached you", Play.Show());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PanelsLeaveForTheMenuShopOrAgain()
    {
        Play.StartGame();
        Win();
        // Invoked directly with no wait, so the loading panel is checked before the menu scene
        // loads.
        Play.Get<UnityEngine.UI.Button>("WinMenu").onClick.Invoke();
        Assert.NotNull(Play.Obj("LoadingPanel"));
        Play.Do("wait 0.02");
        Assert.Contains("[event] Tap Main Menu WW", Play.Output());
        Assert.Equal(1, PlayerPrefs.GetInt("MenuWindowN"));
        Assert.Equal("Menu", Engine.sceneName);
        Assert.NotNull(Play.Obj("MainScreen"));
        Assert.Equal(1, Time.timeScale);

        // The 3.5 s wait gets past the lose delay so that LoseShop exists when clicked;
        // MenuWindowN 2 then opens the shop.
        string output = GetCaught() + Play.Do("wait 3.5", "click LoseShop", "wait 0.1");
        Assert.Contains("[event] Tap Main Menu LW", output);
        Assert.Equal(2, PlayerPrefs.GetInt("MenuWindowN"));
        Assert.NotNull(Play.Obj("ShopScreen"));

        Play.Do("wait 1.5", "click Back", "click Level1", "click Start", "wait 0.1");
        output = Play.Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PausePanel: Paused", Play.Show());
        output = Play.Do("click PauseRestart");
        Assert.Contains("[event] Tap Restart PW", output);
        Assert.Contains("[event] Replay Level 1", output);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Game", Engine.sceneName);
        Assert.Null(Play.Obj("PausePanel"));
        Assert.Contains("[event] Tap Main Menu PW", Play.Do("click Pause", "click PauseShop", "wait 0.1"));
        Assert.Equal(2, PlayerPrefs.GetInt("MenuWindowN"));
    }

    [Fact]
    public void OwnedBoostersAreSpentAndEnd()
    {
        Play.Start();
        PlayerPrefs.SetInt("speedUp", 1);
        PlayerPrefs.SetInt("silent", 1);
        Play.Do("wait 1.5", "click Level1", "click Start", "wait 0.1");
        string output = Play.Do("click SpeedUp");
        Assert.Contains("[sound] Booster_speed_up: booster_speed_up", output);
        Assert.Equal(0, PlayerPrefs.GetInt("speedUp"));
        Assert.True(PlayerBoosters.Instance.speedUp_on);
        float z = Play.Player.position.z;
        Play.Do("hold 0 1", "wait 1", "hold 0 0");
        // The player covers 5 units in 1 s with speedUp and 2.5 after it ends, so the booster
        // doubles walking speed; the last argument compares to one decimal place.
        Assert.Equal(5, Play.Player.position.z - z, 1);

        output = Play.Do("click Silent", "hold 0 -1", "wait 1", "hold 0 0");
        Assert.Contains("[sound] Booster_silent: booster_silent", output);
        Assert.DoesNotContain("step_", output);

        // Neither of these boosters is owned, so both clicks do nothing and play no sound.
        output = Play.Do("click Invisible", "click Invincible");
        Assert.DoesNotContain("[sound]", output);
        Assert.False(PlayerBoosters.Instance.invisible_on);
        Assert.False(PlayerBoosters.Instance.invincible_on);

        output = Play.Do("wait 14");
        Assert.Contains("[sound] BoosterEndSound: booster_end", output);
        Assert.False(PlayerBoosters.Instance.speedUp_on);
        z = Play.Player.position.z;
        Play.Do("hold 0 1", "wait 1", "hold 0 0");
        Assert.Equal(2.5, Play.Player.position.z - z, 1);
        Assert.False(PlayerBoosters.Instance.silent_on);
        Assert.Contains("step_", Play.Do("hold 0 1", "wait 1", "hold 0 0"));
    }
}
