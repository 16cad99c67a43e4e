/*
 * Checks how the world is shown through Play: which floors appear as the player crosses floor
 * triggers, lamp flicker timing, minimap and map markers following the player and the monster, and
 * footstep sounds. Shown treats a floor as visible when its Lamp A object exists and the first
 * child Renderer under its Floor object is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    static bool Shown(int floor)
    {
        return GameObject.Find("Lamp" + floor + "A") != null && GameObject.Find("Floor" + floor).GetComponentInChildren<Renderer>().enabled;
    }

    [Fact]
    public void FloorTriggersShowJustTheFloorsTheyFlag()
    {
        Play.StartGame();
        // At start floors 2 and 1 are shown and floor 0 hidden; each walk crosses a trigger and
        // changes that set.
        Assert.True(Shown(2) && Shown(1) && !Shown(0));
        Play.WalkTo(2, 8);
        Play.WalkTo(2, 28);
        Assert.True(Shown(2) && Shown(1) && !Shown(0));
        Play.WalkTo(2, 33);
        Assert.True(!Shown(2) && Shown(1) && !Shown(0));
        Assert.Contains("Lamp1A: lamp", Play.Show());
        Assert.DoesNotContain("Lamp2A", Play.Show());
        Play.WalkTo(27, 33);
        Assert.True(!Shown(2) && Shown(1) && Shown(0));
        Play.WalkTo(31, 10);
        Assert.True(!Shown(2) && !Shown(1) && Shown(0));
        Assert.Contains("Lamp0B: lamp", Play.Show());
        Play.WalkTo(20, 10);
        Assert.True(!Shown(2) && Shown(1) && Shown(0));
    }

    [Fact]
    public void LampsStayDarkThenFlickerThreeToFiveTimes()
    {
        Play.StartGame();
        Light[] lights = { Play.Get<Light>("Lamp2A"), Play.Get<Light>("Lamp2B"), Play.Get<Light>("Lamp1A") };
        Renderer lamp = Play.Get<Renderer>("Lamp2A");
        List<float>[] changes = lights.Select(l => new List<float>()).ToArray();
        bool[] was = new bool[lights.Length];
        // Samples all three lights every 0.02 s for 5000 frames (100 s), recording the time of
        // each on/off change.
        for (int frame = 1; frame <= 5000; frame++)
        {
            Play.Do("wait 0.02");
            for (int i = 0; i < lights.Length; i++)
                if (lights[i].enabled != was[i]) { was[i] = lights[i].enabled; changes[i].Add(frame * 0.02f); }
            // Whenever Lamp2A's light is on its material must be lamp_on.
            if (was[0]) Assert.Equal("lamp_on", lamp.material.name);
        }
        foreach (List<float> c in changes)
        {
            // The first change comes between 10 and 40.1 s.
            Assert.InRange(c[0], 10, 40.1f);
            // The first even index whose gap exceeds 5 s ends the first burst: changes 12, 12.3,
            // 12.6, 12.9, 13.2, 13.5, 20 give end 6, so 3 flickers over 1.5 s.
            int end = Enumerable.Range(1, c.Count / 2 - 1).Select(k => 2 * k).FirstOrDefault(k => c[k] - c[k - 1] > 5, c.Count);
            Assert.InRange(end / 2, 3, 5);
            Assert.InRange(c[end - 1] - c[0], 1.2f, 5);
            // Changes after the burst show a second round.
            Assert.True(c.Count > end, "a second round of flickers follows");
        }
    }

    [Fact]
    public void MinimapFollowsThePlayerAndTheEnemy()
    {
        Play.StartGame();
        Assert.Contains("MinimapFloor2: [map_floor_2] at (0.00, -80.00)", Play.Show());
        Assert.DoesNotContain("EnemyMarker", Play.Show());
        foreach (Vector3 place in new[] { new Vector3(14, 0, 6), new Vector3(10, 0, 22.5f) })
        {
            Play.WalkTo(place.x, place.z, 0.4f);
            Vector3 p = Play.Player.position;
            Vector2 floor = ((RectTransform)Play.Obj("MinimapFloor2").transform).anchoredPosition;
            // The floor map is offset by 10 × (player − 10) per axis, so the player at (14, 6)
            // gives (40, −40).
            Assert.Equal(10 * (p.x - 10), floor.x, 2);
            Assert.Equal(10 * (p.z - 10), floor.y, 2);
            Assert.Contains("MapImage: [map_floor_2]", Play.Do("click Map", "screen"));
            Vector2 marker = ((RectTransform)Play.Obj("MapPlayer").transform).anchoredPosition;
            // On the full map the player marker sits at the negative of that offset.
            Assert.Equal(-floor.x, marker.x, 2);
            Assert.Equal(-floor.y, marker.y, 2);
            Play.Do("click MapClose");
        }
        Transform enemy = Object.FindObjectOfType<MonsterMind>().transform;
        Vector2 enemyMarker = ((RectTransform)Play.Obj("EnemyMarker").transform).anchoredPosition;
        // The enemy marker is −10 × (enemy − player) per axis, within 1.0.
        Assert.Equal(-10 * (enemy.position.x - Play.Player.position.x), enemyMarker.x, 1.0);
        Assert.Equal(-10 * (enemy.position.z - Play.Player.position.z), enemyMarker.y, 1.0);
        Assert.Null(Play.Obj("MinimapFloor1"));
    }

    [Fact]
    public void StepsAlternateFeetAndNeverRepeatAClip()
    {
        Play.StartGame();
        Assert.Contains("[sound] Music: music_levels_1_2", Play.Output());
        string[] steps = Play.Do("hold 0 1", "wait 6", "hold 0 0.5", "wait 6", "hold 0 0")
            .Split('\n').Where(l => l.StartsWith("[sound] Foot")).ToArray();
        Assert.True(steps.Length > 20);
        for (int i = 1; i < steps.Length; i++)
        {
            // Consecutive steps must come from different sources before the colon and use
            // different clips, the word after the colon.
            Assert.NotEqual(steps[i - 1].Split(':')[0], steps[i].Split(':')[0]);
            Assert.NotEqual(steps[i - 1].Split(':')[1].Split(' ')[1], steps[i].Split(':')[1].Split(' ')[1]);
        }
        // The half-push stretch gives steps at volume 0.50; the full-push stretch gives steps with
        // no volume text.
        Assert.Contains(steps, s => s.EndsWith("(volume 0.50)"));
        Assert.Contains(steps, s => !s.Contains("volume"));
    }
}
