/*
 * Checks the numeric rules beneath the jobs: police pace, the minimum drift, the top-five cutoff,
 * the exact purchase cost and the siren volume steps. Each one runs the scene and reads static
 * state or saved values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, each through the scene as the program runs it.</summary>
public class Rules : Play
{
    /// <summary>The gap over 10 s at speed 10 (4 a second), from this distance and car level.</summary>
    static int GapChange(int carLevel, float distance)
    {
        Save("CarLv", carLevel);
        Open("Main");
        Wait(2.1f);
        // The distance is set directly after the intro. One step lets the scene apply it before
        // the gap is sampled.
        mainCar.myKyori = distance;
        Wait(Program.Step);
        int gap = GameController.Kyori;
        Wait(10);
        // At speed 10 the car gains 40 in 10 s, so police pace shows as the term subtracted. For
        // example, distance 100 at level 0 gives 40 − 136 = −96.
        return GameController.Kyori - gap;
    }

    [Fact]
    public void Police_speed_climbs_with_distance_and_is_capped_by_car_level()
    {
        Assert.InRange(GapChange(0, 100), 40 - 136 - 1, 40 - 136 + 1);
        Assert.InRange(GapChange(0, 2000), 40 - 152 - 1, 40 - 152 + 1);
        Assert.InRange(GapChange(0, 7600), 40 - 154 - 1, 40 - 154 + 1);
        // Car level 10 raises the cap: 192.4 at distance 7600, against 154 at level 0.
        Assert.InRange(GapChange(10, 7600), 40 - 192.4 - 1, 40 - 192.4 + 1);
        Assert.InRange(GapChange(10, 7000), 40 - 192 - 1, 40 - 192 + 1);
    }

    [Fact]
    public void A_drift_under_a_second_scores_nothing()
    {
        Open("Main");
        Wait(2.1f);
        Hold("z");
        Wait(3);
        Hold("z", "right");
        Wait(0.6f);
        Assert.Equal(1, mainCar.kisekiOn);
        Hold("z");
        // The drift ends when kisekiOn returns to 0. Without drift points, no label or sound
        // follows.
        WaitFor(() => mainCar.kisekiOn == 0);
        Wait(0.1f);
        Assert.DoesNotContain("Nice Drift", Labels);
        Assert.False(Playing("SEgetpts"));
        GameOver();
        Assert.Contains("Drift total pts: 0", Labels);
    }

    [Fact]
    public void A_score_below_the_top_five_is_dropped_and_bests_stay()
    {
        // The seeded bests are 500 down to 100. The quick run's score stays below them and below
        // the distance and drift bests, yet it is still added to TotalPts.
        for (int i = 1; i <= 5; i++) Save("Best" + i, 600 - 100 * i);
        Save("BestDistance", 1000);
        Save("BestDrift", 999);
        Open("Main");
        Wait(2.1f);
        GameOver();
        int score = (int)mainCar.myKyori;
        Assert.Equal(new[] { 500, 400, 300, 200, 100 }, Enumerable.Range(1, 5).Select(i => Saved("Best" + i)));
        Assert.Equal(1000, Saved("BestDistance"));
        Assert.Equal(999, Saved("BestDrift"));
        Assert.Equal(score, Saved("TotalPts"));
        Assert.DoesNotContain("← New Record !", Labels);
    }

    [Fact]
    public void Buying_takes_exactly_the_cost()
    {
        // With 99999 coins, one short, the purchase is refused. With exactly 100000 it succeeds
        // and leaves 0.
        foreach (var (coins, level, left) in new[] { (99999, 0, 99999), (100000, 1, 0) })
        {
            Save("TotalPts", coins);
            Open("Garage");
            Click("BUY");
            Assert.Equal(level == 0, Labels.Contains("Not enough Coin"));
            Assert.Equal(level, Saved("CarLv"));
            Assert.Equal(left, Saved("TotalPts"));
        }
    }

    [Fact]
    public void Siren_volume_steps_up_as_the_gap_closes()
    {
        Open("Main");
        Wait(2.1f);
        mainCar.myKyori = 60;
        var volumes = new Dictionary<int, float>();
        // Only the last volume seen for each gap value is kept. An indexed gap that was never
        // reached makes the lookup throw.
        while (GameController.gameMode == 0)
        {
            Wait(Program.Step);
            volumes[GameController.Kyori] = GameObject.Find("SEsiren").audio.volume;
        }
        // The steps are: above 100 silent, then 0.2, 0.4, 0.6 and 0.8 at 100, 70, 40 and 20, and
        // full volume by 10.
        var expected = new Dictionary<int, float> { [101] = 0, [100] = 0.2f, [71] = 0.2f, [70] = 0.4f, [41] = 0.4f, [40] = 0.6f,
            [21] = 0.6f, [20] = 0.8f, [11] = 0.8f, [10] = 1 };
        Assert.All(expected, step => Assert.Equal(step.Value, volumes[step.Key]));
    }
}
