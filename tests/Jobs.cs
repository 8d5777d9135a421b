/*
 * Acceptance checks that drive the menu, chase and garage scenes as a player would. Each one seeds
 * saved integers with Save, loads a scene with Open, then moves simulated time with Wait or
 * WaitFor while holding keys, touching or clicking. Afterwards it reads drawn labels, transforms,
 * sounds, static fields of GameController, mainCar and GarageController, and saved values. The
 * Play base gives every case a fresh save file, time scale 1 and no held input, so no case relies
 * on another's leftovers.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of shared/JOBS.md, driven as a user drives the program.</summary>
public class Jobs : Play
{
    [Fact]
    public void Menu_shows_the_saved_records()
    {
        // Best2 to Best4 are never saved, so the menu shows them as 0.
        Save("Best1", 900);
        Save("Best5", 100);
        Save("BestDistance", 321);
        Save("BestDrift", 175);
        Save("TotalPts", 4321);
        Save("CarLv", 3);
        Open("Menu");
        // Skip(2) passes over the first two labels drawn. Only the first rank line has a leading
        // space, so the strings must match the menu's text exactly.
        Assert.Equal(new[] { " 1 : 900", "2 : 0", "3 : 0", "4 : 0", "5 : 100", "Best Distance Record: 321", "Best Drift Record: 175",
            "Total Coin ＄ 4321", "Your Car Lv. 3" }, Labels.Skip(2).Take(9));
    }

    [Fact]
    public void Menu_buttons_play_the_push_sound_and_act_half_a_second_later()
    {
        // Both buttons share a half-second delay. At 0.4 s the scene is still Menu and by 0.6 s
        // the target is loaded, which brackets the delay.
        foreach (var (button, scene) in new[] { ("START", "Main"), ("GARAGE", "Garage") })
        {
            Open("Menu");
            Click(button);
            Assert.True(Playing("SEpush"));
            Wait(0.4f);
            Assert.Equal("Menu", Application.loadedLevelName);
            Wait(0.2f);
            Assert.Equal(scene, Application.loadedLevelName);
        }
        // EXIT keeps the same delay, which is seen through Application.quitting instead of a scene
        // change.
        Open("Menu");
        Click("EXIT");
        Wait(0.4f);
        Assert.False(Application.quitting);
        Wait(0.2f);
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Menu_icon_opens_the_store_address()
    {
        // The store link is reported by printing to the console. Console.Out is swapped for a
        // StringWriter and restored in finally, even if a lookup throws.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Open("Menu");
            // The icon is the only button with empty text, so it is clicked by position, one unit
            // inside its rect. Single fails if zero or several such buttons are drawn.
            Rect icon = GUI.drawn.Single(item => item.kind == "button" && item.text == "").rect;
            Program.Click(icon.x + 1, icon.y + 1);
        }
        finally { Console.SetOut(console); }
        Assert.True(Playing("SEpush"));
        Assert.StartsWith("OpenURL: https://", printed.ToString());
    }

    [Fact]
    public void Menu_backdrop_moves()
    {
        Open("Menu");
        Wait(0.1f);
        // After 0.1 s the tire stands at 70° and the siren light at 20°, and the ground has moved
        // to z -2.5.
        Assert.Equal(70, Find("tire").localRotation.eulerAngles.x, 1);
        Assert.Equal(20, Find("sirenLight").rotation.eulerAngles.y, 1);
        Assert.Equal(-2.5, Find("ground").position.z, 3);
        Wait(2.9f);
        Assert.Equal(-4.5, Find("ground").position.z, 3);
        // The remaining parts follow sine waves of Time.time, so the expected values use the same
        // instant. For example, the body bobs ±0.02 around 1.7745 at 30 rad/s.
        float time = Time.time;
        Assert.Equal(Mathf.Sin(time), Find("car").position.x, 4);
        Assert.Equal(1.7745f + Mathf.Sin(time * 30) * 0.02f, Find("body").position.y, 4);
        Assert.Equal(-2.2f + Mathf.Sin(time * 2) * 2, Find("poliCar").position.x, 4);
        Assert.Equal(-1.5f + Mathf.Sin(time * 3) * 3, Find("poliCar2").position.x, 4);
    }

    [Fact]
    public void Chase_runs_from_the_intro_to_game_over_and_retry()
    {
        Open("Main");
        // At 1.1 s the intro shows "Get away". By 2.1 s gameMode is 0 and the chase labels read
        // gap, distance and speed.
        Wait(1.1f);
        Assert.Contains("Get away", Labels);
        Assert.True(Playing("SEgetaway"));
        Wait(1);
        Assert.Equal(0, GameController.gameMode);
        Assert.Equal(new[] { GameController.Kyori + "m", (int)mainCar.myKyori + "m", "20km/h" }, Labels);
        // Hold() with no keys releases everything. The police then close in, and mode 2 comes with
        // a gap of 0 and four police-car roots.
        Hold();
        WaitFor(() => GameController.gameMode == 2);
        Assert.Equal(0, GameController.Kyori);
        Assert.Equal(4, Roots("poliCar").Count);
        WaitFor(() => GameController.gameMode == 3);
        int distance = (int)mainCar.myKyori;
        // With no drift, the score equals the distance plus 0 drift points.
        Assert.Equal(new[] { "0m", distance + "m", "20km/h", "Game Over", "Distance pts: " + distance, "+", "Drift total pts: 0", "=",
            "Score pts: " + distance, "(Best drift pts: 0)", "← New Record !", "← New Record !", "← New Record !" }, Labels);
        // The record marks blink: they are gone 0.5 s later and back after another 0.5 s.
        Wait(0.5f);
        Assert.DoesNotContain("← New Record !", Labels);
        Wait(0.5f);
        Assert.Contains("← New Record !", Labels);
        // After RETRY, gameMode is -1 within 0.6 s. The run is then played to game over again to
        // reach MENU.
        Click("RETRY");
        Wait(0.6f);
        Assert.Equal(-1, GameController.gameMode);
        GameOver();
        Click("MENU");
        Wait(0.6f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void Keys_drive_the_car()
    {
        Save("CarLv", 2);
        Open("Main");
        // 2.1 s passes the intro, so input takes effect from here.
        Wait(2.1f);
        Hold("z");
        // At car level 2, four seconds of z bring the speed into 42–42.3.
        Wait(4);
        Assert.InRange(mainCar.speed, 42, 42.3);
        float distance = mainCar.myKyori;
        // Released, the car slows to about 32 within 1 s while covering 14–15 units, then bottoms
        // out near 10 after 3 s more.
        Hold();
        Wait(1);
        Assert.InRange(mainCar.speed, 31.5, 32.5);
        Assert.InRange(mainCar.myKyori - distance, 14, 15);
        Wait(3);
        Assert.InRange(mainCar.speed, 9.8, 10);
        Hold("right");
        Wait(0.5f);
        Assert.Equal(0, mainCar.kisekiOn);
        // At speed 10 there is no drift, and the yaw is 110 × 10 / 41 × 0.5 ≈ 13.4°, checked to
        // whole degrees.
        Assert.Equal(110 * 10 / 41f * 0.5f, Find("mainCar").rotation.eulerAngles.y, 0);
        Hold("z");
        Wait(3.5f);
        // After 3.5 s of throttle, 0.6 s of left turn sets kisekiOn to 1.
        Hold("z", "left");
        Wait(0.6f);
        Assert.Equal(1, mainCar.kisekiOn);
        Vector3 before = Find("mainCar").position;
        Wait(0.1f);
        Vector3 moved = Find("mainCar").position - before, ahead = Find("mainCar").forward;
        // This 2D cross product is positive when the car moves to the right of its facing. For
        // facing (0,0,1) and movement (1,0,0) it gives 1. Here the car must slide over 0.5 units
        // outward in 0.1 s.
        Assert.True(moved.x * ahead.z - moved.z * ahead.x > 0.5f, "the car slides out of the left turn");
        Open("Main");
        // Reopening Main resets the speed to 10.
        Assert.Equal(10, mainCar.speed);
    }

    [Fact]
    public void Touches_drive_the_car_on_Android()
    {
        // The base constructor restores the desktop value, so only this case runs as Android.
        SystemInfo.operatingSystem = "Android OS";
        Open("Main");
        Wait(2.1f);
        Hold("z", "right");
        // One touch at (800, 100) for 1 s keeps the speed within 19.8–20.2.
        Input.touches.Add(new Touch { position = new Vector2(800, 100) });
        Wait(1);
        Assert.InRange(mainCar.speed, 19.8, 20.2);
        // A second touch at (200, 50) turns the car and gives positive body lean and tire angle.
        // Swapping it for (50, 50) flips both signs negative.
        Input.touches.Add(new Touch { position = new Vector2(200, 50) });
        Wait(0.2f);
        Assert.InRange(Find("mainCar").rotation.eulerAngles.y, 1, 90);
        Assert.True(Find("body").localRotation.z > 0.01f);
        Assert.True(Find("frontTire").localRotation.y > 0.1f);
        Input.touches.RemoveAt(1);
        Input.touches.Add(new Touch { position = new Vector2(50, 50) });
        Wait(0.1f);
        Assert.True(Find("body").localRotation.z < -0.01f);
        Assert.True(Find("frontTire").localRotation.y < -0.1f);
    }

    [Fact]
    public void A_long_drift_scores_points()
    {
        Open("Main");
        // Drift reproduces the 175-point sample. FontSize reads the last drawn item with that
        // text, so the growing size shows the points label animating.
        Drift();
        WaitFor(() => Labels.Contains("Nice Drift"));
        Assert.True(Playing("SEgetpts"));
        int small = FontSize("175pts");
        Wait(0.2f);
        Assert.True(FontSize("175pts") > small);
        GameOver();
        Assert.Contains("Drift total pts: 175", Labels);
        Assert.Contains("(Best drift pts: 175)", Labels);
    }

    [Fact]
    public void Game_over_saves_the_records_that_the_menu_reads()
    {
        // The seeded top five is descending. The new score, distance + 175, is at least 175, so it
        // takes first place and the old fifth (1) drops out.
        int[] best = { 50, 40, 10, 5, 1 };
        for (int i = 0; i < 5; i++) Save("Best" + (i + 1), best[i]);
        Save("BestDistance", 5);
        Save("TotalPts", 1000);
        Open("Main");
        Drift();
        GameOver();
        int score = (int)mainCar.myKyori + 175;
        Assert.Equal(new[] { score, 50, 40, 10, 5 }, Enumerable.Range(1, 5).Select(i => Saved("Best" + i)));
        Assert.Equal((int)mainCar.myKyori, Saved("BestDistance"));
        Assert.Equal(175, Saved("BestDrift"));
        // The total adds the score. For example, distance 300 gives a score of 475 and a total of
        // 1475.
        Assert.Equal(1000 + score, Saved("TotalPts"));
        Click("MENU");
        Wait(0.6f);
        Assert.Contains(" 1 : " + score, Labels);
        Assert.Contains("Total Coin ＄ " + (1000 + score), Labels);
    }

    [Fact]
    public void Pause_stops_the_chase_until_resume_and_menu_saves_the_run()
    {
        Open("Main");
        Wait(2.5f);
        // Clicking (30, 120) pauses: timeScale becomes 0, the siren and engine go quiet, and the
        // "Back Menu ?" panel appears.
        Program.Click(30, 120);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Playing("SEsiren") || Playing("SEengine"));
        Assert.Contains("Back Menu ?", Labels);
        // One step is taken before sampling. Six seconds later the mode, gap and car position are
        // all unchanged.
        Wait(Program.Step);
        int gap = GameController.Kyori;
        Vector3 place = Find("mainCar").position;
        Wait(6);
        Assert.Equal(0, GameController.gameMode);
        Assert.Equal(gap, GameController.Kyori);
        Assert.Equal(place, Find("mainCar").position);
        // RESUME restores timeScale and the sounds, and the gap then shrinks within 0.5 s.
        Click("RESUME");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Playing("SEsiren") && Playing("SEengine") && Playing("SEpush"));
        Wait(0.5f);
        Assert.True(GameController.Kyori < gap);
        // Pausing again and choosing MENU saves the run at once. With an empty save file, the
        // distance is both Best1 and TotalPts, and the scene switches between 0.4 s and 0.6 s.
        Program.Click(30, 120);
        Click("MENU");
        Assert.Equal((int)mainCar.myKyori, Saved("Best1"));
        Assert.Equal((int)mainCar.myKyori, Saved("TotalPts"));
        Wait(0.4f);
        Assert.Equal("Main", Application.loadedLevelName);
        Wait(0.2f);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void The_road_goes_on_with_four_segments()
    {
        Open("Main");
        Wait(0.1f);
        // The road starts as four 70-unit segments. The first is jimen1, and the rest are numbered
        // 1–5, with the second not jimen1.
        Assert.Equal(new[] { 0f, 70, 140, 210 }, Roots("jimen").Select(segment => segment.transform.position.z));
        Assert.Equal("jimen1", Roots("jimen")[0].name);
        Assert.All(Roots("jimen"), segment => Assert.InRange(int.Parse(segment.name.Substring(5)), 1, 5));
        Assert.NotEqual("jimen1", Roots("jimen")[1].name);
        Assert.Equal(-70, Roots("Cube").Single().transform.position.z);
        Hold("z");
        Wait(9.9f);
        float car = Find("mainCar").position.z;
        Assert.Equal(4, Roots("jimen").Count);
        Assert.All(Roots("jimen"), segment => Assert.InRange(car - segment.transform.position.z, -250, 55));
        // The Cube stays on the 70-grid behind the car. For example, car z 200 gives floor(161 /
        // 70) = 2, so the Cube is at 140.
        Assert.Equal(70 * Math.Floor((car - 39) / 70), Roots("Cube").Single().transform.position.z);
        Wait(35);
        // The number of the last segment rises with progress: 6–10 after 35 s more, then 11–15
        // after 40 s more.
        Assert.InRange(int.Parse(Roots("jimen").Last().name.Substring(5)), 6, 10);
        Wait(40);
        Assert.InRange(int.Parse(Roots("jimen").Last().name.Substring(5)), 11, 15);
    }

    [Fact]
    public void Cubes_stop_the_car_and_remove_police_cars()
    {
        Open("Main");
        Wait(2.1f);
        // Turning right with no throttle ends the run with crashOn still 0 and three police-car
        // roots at game over.
        Hold("right");
        Wait(1);
        GameOver();
        Assert.Equal(0, mainCar.crashOn);
        Assert.Equal(3, Roots("poliCar").Count);
        Open("Main");
        Wait(2.1f);
        Hold("z", "right");
        WaitFor(() => mainCar.crashOn == 1);
        Assert.InRange(mainCar.speed, 10, 10.2);
        Assert.True(Playing("SEcrash"));
        // Stopping the sound and waiting shows it is not restarted while crashOn stays 1. Only a
        // new hit after crashOn returns to 0 plays it again.
        GameObject.Find("SEcrash").audio.Stop();
        Hold();
        Wait(0.1f);
        Assert.Equal(1, mainCar.crashOn);
        Assert.False(Playing("SEcrash"));
        WaitFor(() => mainCar.crashOn == 0);
        Hold("z", "right");
        WaitFor(() => mainCar.crashOn == 1);
        Assert.True(Playing("SEcrash"));
    }

    [Fact]
    public void Car_parts_move_with_the_driving()
    {
        Open("Main");
        Wait(0.1f);
        // Every "kanban" child of a road segment uses a material whose name starts with
        // "billboard".
        Assert.All(Roots("jimen").SelectMany(segment => segment.transform.Cast<Transform>()).Where(part => part.name == "kanban"),
            billboard => Assert.StartsWith("billboard", billboard.renderer.material.name));
        Assert.Equal(30, Find("tire").localRotation.eulerAngles.x, 1);
        Wait(2);
        Hold("z", "right");
        Wait(0.1f);
        // During the chase the body bobs around 1.85, compared with 1.7745 on the menu.
        Assert.Equal(1.85f + Mathf.Sin(Time.time * 30) * 0.02f, Find("body").position.y, 4);
        Assert.True(Find("body").localRotation.z > 0.01f);
        Assert.True(Find("frontTire").localRotation.y > 0.1f);
        Assert.False(Find("kiseki").renderer.enabled);
        Hold("z");
        Wait(3);
        Hold("z", "right");
        Wait(0.6f);
        // The kiseki trail shows only while drifting. One second after straightening, it is hidden
        // and the front tire is straight.
        Assert.True(Find("kiseki").renderer.enabled);
        Hold("z");
        Wait(1);
        Assert.False(Find("kiseki").renderer.enabled);
        Assert.Equal(0, Find("frontTire").localRotation.y);
    }

    [Fact]
    public void Sounds_follow_the_chase()
    {
        Open("Main");
        Wait(2.1f);
        Hold("z");
        Wait(2);
        // The engine pitch equals speed / 20 exactly.
        Assert.Equal(mainCar.speed / 20, GameObject.Find("SEengine").audio.pitch);
        Wait(1.5f);
        Hold("z", "right");
        Wait(0.6f);
        Assert.True(Playing("SEskid"));
        Hold("z");
        Wait(1);
        Assert.False(Playing("SEskid"));
        Assert.False(Playing("SEsiren2"));
        Hold();
        // With no input until gameMode reaches 1, one step later the siren has switched to
        // SEsiren2.
        WaitFor(() => GameController.gameMode == 1);
        Wait(Program.Step);
        Assert.False(Playing("SEsiren"));
        Assert.True(Playing("SEsiren2"));
    }

    [Fact]
    public void Garage_sells_levels_for_coins()
    {
        Save("TotalPts", 150000);
        Open("Garage");
        // At level 0 with 150000 coins, the first upgrade costs 100000. No box is drawn before a
        // purchase.
        Assert.Equal(new[] { "GARAGE", "== Car Lv.0 ==", "Your Total Coin ＄ 150000", "Upgrade Lv.0 ⇒ Lv.1", "⇒ Max Speed : 82km/h",
            "⇒ Steering Power : 1", "Need Coins ＄ 100000" }, Labels);
        Assert.DoesNotContain(GUI.drawn, item => item.kind == "box");
        // After buying, the level is 1, the coins drop to 50000 and the next cost is 200000.
        Click("BUY");
        Wait(Program.Step);
        Assert.Equal(1, Saved("CarLv"));
        Assert.Equal(50000, Saved("TotalPts"));
        Assert.Contains("Need Coins ＄ 200000", Labels);
        Assert.Contains(GUI.drawn, item => item.kind == "box");
        // MENU does nothing while the upgrade show runs. After 5.5 s more, BUY with 50000 of the
        // 200000 needed shows a message that clears within 2.1 s.
        Click("MENU");
        Wait(0.6f);
        Assert.Equal("Garage", Application.loadedLevelName);
        Wait(5.5f);
        Click("BUY");
        Assert.Contains("Not enough Coin", Labels);
        Assert.Equal(1, Saved("CarLv"));
        Wait(2.1f);
        Assert.DoesNotContain("Not enough Coin", Labels);
        Click("MENU");
        Wait(0.6f);
        Assert.Equal("Menu", Application.loadedLevelName);
        // At level 10 the sheet shows final stats and no BUY button.
        Save("CarLv", 10);
        Open("Garage");
        Assert.Equal(new[] { "GARAGE", "== Car Lv.10 ==", "Your Total Coin ＄ 50000", "Lv.10", "Max Speed : 100km/h", "Steering Power : 10" }, Labels);
        Assert.DoesNotContain(GUI.drawn, item => item.text == "BUY");
    }

    [Fact]
    public void Buying_plays_the_upgrade_show()
    {
        Save("TotalPts", 100000);
        Open("Garage");
        Vector3 camera = Find("Camera").position;
        Click("BUY");
        Wait(Program.Step);
        Assert.True(Playing("SEfanfare"));
        // Around 2.9 s the car is lifted to 6.5–7 and turned. By 4.5 s it is back down while buyON
        // is still 1, and buyON clears by 6.1 s.
        Wait(2.9f);
        Assert.InRange(Find("garageCar").position.y, 6.5, 7);
        Assert.NotEqual(0, Find("garageCar").rotation.eulerAngles.y);
        Wait(0.6f);
        Assert.Contains("Car Lv.1", Labels);
        int small = FontSize("Car Lv.1");
        Wait(1);
        Assert.True(FontSize("Car Lv.1") > small);
        Assert.True(Find("garageCar").position.y <= 0.1f);
        Assert.Equal(1, GarageController.buyON);
        Wait(1.6f);
        Assert.Equal(0, GarageController.buyON);
        Vector3 around = Find("Camera").position - new Vector3(0, 1, 0), start = camera - new Vector3(0, 1, 0);
        Assert.NotEqual(camera, Find("Camera").position);
        // The camera has moved but kept its horizontal distance from the vertical axis through the
        // origin.
        Assert.Equal(start.x * start.x + start.z * start.z, around.x * around.x + around.z * around.z, 2);
    }
}
