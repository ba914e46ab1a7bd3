/*
 * Drives the suburb scene through commands given to Run, such as load, frames, drag, click, key
 * and call, and checks the status text, sounds, ads and saved prefs that come back. Each test
 * loads the scene, sets prefs or moves the goat directly, advances frames, then asserts on the
 * returned string or the Log. Frame counts take sixty frames as one second, as the timer test
 * bears out: 60 frames take the countdown from 60 to 59.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The suburb scene's start, moves, hits, hazards, stats, missions and pause, played through the example's commands, then the rules they rest on.
/// </summary>
public class GameTests : Play
{
    public GameTests()
    {
        // Pause is set on the Control type rather than on an instance, and xUnit builds a new
        // GameTests for every test, so it is cleared here to keep a paused state from carrying
        // into the next test.
        Control.Pause = false;
    }

    static float Fill(string bar)
    {
        // Gives the bar's fraction from 0 to 1, for example 20/21 when satiety is 20 of a maximum
        // of 21.
        return Obj(bar).GetComponent<Image>().fillAmount;
    }

    /// <summary>
    /// Waits out the second between hits, walks up to someone (a metre before them) and presses the hit button.
    /// </summary>
    string Hit(string name)
    {
        // These 57 frames plus the 3 frames below make 60, one second, so a hit from the previous
        // call no longer blocks this one.
        Run("frames 57");
        Goat.transform.position = At(name) + new Vector3(0, 0, -1);
        Run("frames 3");
        return Run("call PLAYER HitEnemy");
    }

    [Fact]
    public void StartReadsProgressShowsMissionAdAndFirstRunTutorial()
    {
        // With 250 saved coins and a max health of 150 the HUD shows both, and the health bar is
        // full because health starts at the max.
        PlayerPrefs.SetInt("scores", 250);
        PlayerPrefs.SetInt("maxHealth", 150);
        string s = Load("suburbScene", 3, false);
        Assert.Contains("health 150 energy 100 satiety 100 | coins 250 | Coins: 250", s);
        Assert.Contains("Message: Find 1 mushroom", s);
        Assert.Contains("TutorialText", s);
        Assert.Equal(1, Count("[ad] interstitial"));
        Assert.Equal(1, Fill("HealthBar"));
        Assert.Equal(new Vector3(-10, 0.5f, 10), At("Dog"));
        // A second load of the scene drops the tutorial but still shows the mission message.
        s = Run("load suburbScene");
        Assert.DoesNotContain("TutorialText", s);
        Assert.Contains("Message: Find 1 mushroom", s);
    }

    [Fact]
    public void DragMovesAndTurnsTheGoatWithStepsByGroundAndTheCameraAndMarkerFollow()
    {
        Load("suburbScene");
        Assert.Contains("[sound] beton_walk", Log);
        // At z 50 the first drag plays grass_walk instead of the beton_walk heard at the start;
        // the 0 60 drag over 30 frames moves the goat 2 to 4 metres forward.
        Goat.transform.position = new Vector3(0, 0.5f, 50);
        Run("drag 0 60 30");
        Assert.InRange(Goat.transform.position.z, 52, 54);
        Assert.Contains("[sound] grass_walk", Log);
        // A sideways drag turns the goat to about 45 degrees; the camera sits on the goat with the
        // same heading, and the marker stays 100 above it.
        Run("drag 60 0 30");
        Vector3 p = Goat.transform.position;
        Assert.InRange(Goat.transform.eulerAngles.y, 40, 50);
        Assert.InRange(p.x, 0.5f, 1);
        Transform cam = Obj("Main Camera").transform;
        Assert.Equal(p, cam.position);
        Assert.InRange(cam.eulerAngles.y, 40, 50);
        Assert.Equal(new Vector3(p.x, 100, p.z), Obj("Marker").transform.position);
    }

    [Fact]
    public void SpaceAndTheJumpButtonJumpTheButtonFor10Energy()
    {
        Load("suburbScene");
        // Holding Space for 5 frames lifts the goat to 1.7 with energy still 100, and it is back
        // at 0.5 within 30 frames; the button at 720 100 costs 10 energy.
        Assert.Contains("goat (0.0, 1.7, 0.0) | health 100 energy 100", Run("key Space 5"));
        Assert.Contains("[sound] jump", Log);
        Assert.Contains("goat (0.0, 0.5, 0.0)", Run("frames 30"));
        Assert.Contains("energy 90", Run("click 720 100"));
        Assert.Contains("goat (0.0, 1.7, 0.0)", Run("frames 4"));
        Assert.Equal(2, Count("[sound] jump"));
        Run("frames 30");
        // The drag starting at 520 -60 counts as a third jump and leaves energy at 85.
        Assert.Contains("energy 85", Run("drag 520 -60 20"));
        Assert.Equal(3, Count("[sound] jump"));
    }

    [Fact]
    public void TheHornButtonSoundsAndNeitherTouchButtonWorksWhilePaused()
    {
        Load("suburbScene");
        Run("click 600 100");
        Assert.Equal(1, Count("[sound] toot"));
        // With Backdrop hidden, a click that lands on nothing must raise no engine error.
        Obj("Backdrop").SetActive(false);
        Run("click 100 400");
        Assert.Empty(Engine.Errors);
        // The button at 760 440 pauses; while paused, the jump button leaves energy at 100 and the
        // horn stays at one toot.
        Run("click 760 440");
        Assert.Contains("energy 100 satiety 100 | coins 0 | paused", Run("click 720 100"));
        Run("click 600 100");
        Assert.Equal(1, Count("[sound] toot"));
        Assert.DoesNotContain("[sound] jump", Log);
    }

    [Fact]
    public void HittingAPersonSpendsEnergyScoresPopsUpAndSendsThemRunning()
    {
        Load("suburbScene");
        // Hitting Walker takes energy from 100 to 90 and coins from 0 to 50 (40 + 10), with the
        // popups in the order +40, -2, +10.
        string s = Hit("Walker");
        Assert.Contains("energy 90 satiety 100 | coins 50", s);
        Assert.Contains("Popup: +40 | Popup: -2 | Popup: +10", s);
        Assert.Contains("[sound] attack\n[sound] man_hit2", Log);
        Vector3 from = At("Walker");
        Run("frames 60");
        // A Walker 3 to 3.4 metres from where it stood 60 frames earlier shows that it ran off.
        Assert.InRange(Vector3.Distance(from, At("Walker")), 3, 3.4f);
    }

    [Fact]
    public void RammingAnItemPushesScoresCountsAndItComesBackLater()
    {
        // On level 1 Coin1 starts at (0, 0.5, 4), in the path of a forward drag from the origin;
        // ramming it pays 10 coins, sets progress 1 and pushes it past z 4.1.
        Load("suburbScene", 1);
        string s = Run("drag 0 60 30");
        Assert.Contains("coins 10", s);
        Assert.Contains("Popup: +10", s);
        Assert.Contains("Progress: 1", s);
        Assert.Contains("[sound] bump\n[sound] coin", Log);
        Assert.True(Obj("Coin1").transform.position.z > 4.1f);
        Goat.transform.position = new Vector3(0, 0.5f, -10);
        // With the goat 14 metres away, 14400 frames (four minutes) bring the coin back to its
        // exact start.
        Run("frames 14400");
        Assert.Equal(new Vector3(0, 0.5f, 4), Obj("Coin1").transform.position);
    }

    [Fact]
    public void ACarHurtsAndStops3SecondsWaterKillsAndTheLoseMenuAndAnAdFollow()
    {
        Load("suburbScene");
        // The car's path crosses (20, 0.5, 26); one second there costs 10 health.
        Goat.transform.position = new Vector3(20, 0.5f, 26);
        Assert.Contains("health 90", Run("frames 60"));
        Assert.Contains("[sound] hit", Log);
        Vector3 car = Obj("Car").transform.position;
        Run("frames 400");
        Assert.Equal(car, Obj("Car").transform.position);
        Run("frames 200");
        Assert.NotEqual(car, Obj("Car").transform.position);

        Run("load suburbScene");
        int ads = Count("[ad] interstitial");
        // (-10, 0.5, -10) is water: within 130 frames health is 0, the lose menu shows and more
        // interstitials are logged than before.
        Goat.transform.position = new Vector3(-10, 0.5f, -10);
        string s = Run("frames 130");
        Assert.Contains("health 0", s);
        Assert.Contains("LoseMenuText: You lose", s);
        Assert.Contains("[sound] game_over", Log);
        Assert.True(Count("[ad] interstitial") > ads);
    }

    [Fact]
    public void SatietyFallsEvery5SecondsEnergyRefillsBarsFollowAndHungerIsShown()
    {
        // A max satiety of 21 makes the first drop easy to check on the bar: 20/21.
        PlayerPrefs.SetInt("maxHunger", 21);
        Load("suburbScene");
        // A jump costs 10 energy; 60 frames later energy is 95, so it refills 5 a second.
        Assert.Contains("energy 90 satiety 21", Run("call Control PlayerJump"));
        Assert.Equal(0.9f, Fill("EnergyBar"), 3);
        Assert.Contains("energy 95 satiety 21", Run("frames 60"));
        // 310 frames in all, over 5 seconds, drop satiety by one to 20, refill energy to its max
        // of 100 and bring up the hunger message.
        string s = Run("frames 250");
        Assert.Contains("energy 100 satiety 20", s);
        Assert.Contains("Message: You need to eat", s);
        Assert.Equal(20 / 21f, Fill("SatietyBar"), 3);
        Assert.Equal(1, Fill("EnergyBar"));
    }

    [Fact]
    public void CompletingAMissionPaysUnlocksSavesAndTheNextLevelLoads()
    {
        // With highestLevel at 3 and level 3 loaded, a win unlocks level 4.
        PlayerPrefs.SetInt("highestLevel", 3);
        Load("suburbScene", 3);
        Assert.False(Obj("Arrow").activeSelf);
        string s = Run("drag 0 60 80");
        // The 360 coins are the 300 reward plus 60 earned during the drag, and the win leaves the
        // game paused.
        Assert.Contains("coins 360 | paused", s);
        Assert.Contains("WinScreenText: Mission complete | Reward: 300 | Progress: 1", s);
        Assert.Equal(4, PlayerPrefs.GetInt("highestLevel"));
        Assert.Equal(360, PlayerPrefs.GetInt("scores"));
        // 130 frames after the win the run's second interstitial is logged, the first having come
        // with the load.
        Run("frames 130");
        Assert.Equal(2, Count("[ad] interstitial"));
        // NextLevel keeps the coins and loads mission 4.
        s = Run("call GameController NextLevel");
        Assert.Contains("coins 360 | Coins: 360", s);
        Assert.Contains("Message: Break 5 lamps", s);
        Assert.Equal(4, PlayerPrefs.GetInt("missionLevel"));
    }

    [Fact]
    public void FromANewStartLoadLastOpensMission1AndWinningItOpensMission2()
    {
        Load("suburbScene");
        // With no saved progress LoadLast opens mission 1; the six drags below sweep along its
        // coins until 15 are rammed, which pays 100 and unlocks level 2.
        Assert.Contains("Message: Ram 15 coins", Run("call GameController LoadLast"));
        string s = null;
        foreach (string drag in new[] { "-60 0 60", "0 60 160", "-60 0 60", "0 60 300", "-60 0 62", "0 60 350" })
        {
            s = Run("drag " + drag);
        }
        Assert.Contains("WinScreenText: Mission complete | Reward: 100 | Progress: 15", s);
        Assert.Equal(2, PlayerPrefs.GetInt("highestLevel"));
        Assert.Contains("Message: Kick 3 cats", Run("call GameController NextLevel"));
    }

    [Fact]
    public void ATimedLevelCountsDownAndEndsTheGameWhenTimeRunsOut()
    {
        // Level 3 has no timer; level 2 starts one at 60.
        Assert.DoesNotContain("TimerText", Load("suburbScene", 3));
        Assert.Contains("TimerText: 60", Load("suburbScene", 2));
        Assert.Contains("TimerText: 59", Run("frames 60"));
        // 60 + 3530 = 3590 frames is just short of 60 seconds, so there is no loss yet; 10 more
        // frames reach 3600, and the game ends paused with the timer at 0.
        Assert.DoesNotContain("LoseMenuText", Run("frames 3530"));
        string s = Run("frames 10");
        Assert.Contains("paused", s);
        Assert.Contains("LoseMenuText: You lose | TimerText: 0", s);
    }

    [Fact]
    public void PauseResumeAndQuitButtonsAndTheControllersPauseAndPlay()
    {
        Load("suburbScene");
        // Pausing shows resume_btn, and 30 frames later the fader is half transparent.
        Assert.Contains("| paused", Run("click 760 440"));
        Assert.Contains("[sound] button", Log);
        Assert.True(Obj("resume_btn").GetComponent<Renderer>().enabled);
        Run("frames 30");
        SpriteRenderer fader = Obj("Fader").GetComponent<SpriteRenderer>();
        Assert.Equal(0.5f, fader.color.a);
        // A click at 400 300 resumes play; a 0 60 drag over 30 frames then moves the goat to z
        // 2.9.
        Assert.DoesNotContain("paused", Run("click 400 300"));
        Assert.False(Obj("resume_btn").GetComponent<Renderer>().enabled);
        Assert.Contains("goat (0.0, 0.5, 2.9)", Run("drag 0 60 30"));
        Run("click 760 440");
        // After pausing, a click at 400 180 makes the fader opaque within 28 frames, and 2 frames
        // later the goat is back at the origin.
        Run("click 400 180");
        Run("frames 28");
        Assert.Equal(1, fader.color.a);
        Assert.Contains("goat (0.0, 0.5, 0.0)", Run("frames 2"));
        // The controller's Pause keeps the goat at 0 through a drag, and Play lets the same drag
        // move it again.
        Assert.Contains("paused", Run("call GameController Pause"));
        Assert.Contains("goat (0.0, 0.5, 0.0)", Run("drag 0 60 30"));
        Assert.DoesNotContain("paused", Run("call GameController Play"));
        Assert.Contains("goat (0.0, 0.5, 2.9)", Run("drag 0 60 30"));
    }

    [Fact]
    public void AClickWhereTheHiddenResumeButtonSitsChangesNothingThenOrAtAGameOver()
    {
        Load("suburbScene");
        // While playing, the resume button at 400 300 is hidden, so a click there must not pause;
        // after the loss in the water no button sound has been logged either.
        Assert.DoesNotContain("paused", Run("click 400 300"));
        Goat.transform.position = new Vector3(-10, 0.5f, -10);
        string s = Run("frames 5");
        Assert.Contains("paused", s);
        Assert.Contains("LoseMenuText: You lose", s);
        Assert.DoesNotContain("[sound] button", Log);
    }

    [Fact]
    public void BelowTenEnergyNeitherTheJumpButtonNorAHitWorksAndRefillStopsAtTheMax()
    {
        // A max energy of 9 (key maxEnegry) is below the 10 that the button jump and a hit each
        // cost, so both are refused and energy stays at 9 even after 5 frames.
        PlayerPrefs.SetInt("maxEnegry", 9);
        Load("suburbScene");
        Assert.Contains("goat (0.0, 0.5, 0.0) | health 100 energy 9", Run("call Control PlayerJump"));
        Assert.Contains("goat (0.0, 0.5, 0.0) | health 100 energy 9", Run("frames 5"));
        Assert.Contains("energy 9 satiety 100 | coins 0", Hit("Walker"));
        Assert.DoesNotContain("[sound] attack", Log);
        Assert.DoesNotContain("[sound] jump", Log);
    }

    [Fact]
    public void APushThatKillsIsPaidAndCountedOnceAndHitsComeOneASecond()
    {
        Load("suburbScene", 5);
        // The first hit on Man pays 50, and a second HitEnemy with no wait changes nothing. The
        // next hits pay +40 to reach 90, then +40 to reach 130 with the Killed popup; a later hit
        // pays nothing, and progress stays at 1.
        Assert.Contains("energy 90 satiety 100 | coins 50", Hit("Man"));
        Assert.Contains("energy 90 satiety 100 | coins 50", Run("call PLAYER HitEnemy"));
        Assert.Contains("coins 90", Hit("Man"));
        string s = Hit("Man");
        Assert.Contains("coins 130", s);
        Assert.Contains("Popup: +40 | Popup: Killed", s);
        Assert.Contains("Progress: 1", Run("frames 30"));
        s = Hit("Man");
        Assert.Contains("coins 130", s);
        Assert.DoesNotContain("Popup: +", s);
        Assert.Contains("Progress: 1", Run("frames 100"));
    }

    [Fact]
    public void ABotLosesTwoAHitAndTheFifthKillsItPaysOnceAndGoesBackToThePool()
    {
        Load("suburbScene");
        // The dog is looked up before the hits because Find skips inactive objects, and the kill
        // deactivates it.
        GameObject dog = GameObject.Find("Dog");
        // Each of four hits shows -2 and pays nothing; the fifth pays 100 and deactivates the dog,
        // and a hit 60 frames later finds nothing to strike.
        for (int i = 0; i < 4; i++)
        {
            string s = Hit("Dog");
            Assert.Contains("coins 0 | Coins: 0", s);
            Assert.Contains("Popup: -2", s);
        }
        string kill = Hit("Dog");
        Assert.Contains("coins 100 | Coins: 100", kill);
        Assert.Contains("Popup: DogKilled | Popup: +100", kill);
        Assert.False(dog.activeSelf);
        Run("frames 60");
        string after = Run("call PLAYER HitEnemy");
        Assert.Contains("coins 100 | Coins: 100", after);
        Assert.DoesNotContain("Popup", after);
    }

    [Fact]
    public void ARammedItemScoresOnceAndIsPutBackOnlyWhenTheGoatIsAwayThenScoresAgain()
    {
        PlayerPrefs.SetInt("maxHunger", 200);
        Load("suburbScene", 1);
        Run("drag 0 60 30");
        Goat.transform.position = new Vector3(0, 0.5f, -5);
        Run("frames 3");
        // Moving back onto the already rammed coin bumps it a second time but pays no second coin.
        Goat.transform.position = Obj("Coin1").transform.position;
        string s = Run("frames 3");
        Assert.Contains("coins 10", s);
        Assert.Contains("Progress: 1", s);
        Assert.Equal(2, Count("[sound] bump"));
        Assert.Equal(1, Count("[sound] coin"));
        // From 3 metres away the coin is not put back within 14400 frames; from 10 metres away it
        // is, and ramming it again pays another 10.
        Goat.transform.position = Obj("Coin1").transform.position + new Vector3(0, 0, -3);
        Run("frames 14400");
        Assert.NotEqual(new Vector3(0, 0.5f, 4), Obj("Coin1").transform.position);
        Goat.transform.position = new Vector3(0, 0.5f, -10);
        Run("frames 14400");
        Assert.Equal(new Vector3(0, 0.5f, 4), Obj("Coin1").transform.position);
        Goat.transform.position = Vector3.up * 0.5f;
        s = Run("drag 0 60 30");
        Assert.Contains("coins 20", s);
        Assert.Contains("Progress: 2", s);
    }

    [Fact]
    public void TheTrainKillsTheGoatAndEndsTheGame()
    {
        Load("suburbScene");
        // (-30, 0.5, -40) lies on the train's line; within 240 frames the goat dies, and the
        // second interstitial follows the one from loading.
        Goat.transform.position = new Vector3(-30, 0.5f, -40);
        string s = Run("frames 240");
        Assert.Contains("health 0", s);
        Assert.Contains("LoseMenuText: You lose", s);
        Assert.Equal(2, Count("[ad] interstitial"));
    }

    [Fact]
    public void HealthOrSatietyReachingZeroEndsTheGame()
    {
        // With a max health of 10, the car's single 10-point hit kills; after Restart, a max
        // satiety of 1 reaches 0 within 310 frames, at the first drop.
        PlayerPrefs.SetInt("maxHealth", 10);
        PlayerPrefs.SetInt("maxHunger", 1);
        Load("suburbScene");
        Goat.transform.position = new Vector3(20, 0.5f, 26);
        string s = Run("frames 60");
        Assert.Contains("health 0 energy 100 satiety 1 | coins 0 | paused", s);
        Assert.Contains("LoseMenuText: You lose", s);

        Assert.DoesNotContain("LoseMenuText", Run("call GameController Restart"));
        s = Run("frames 310");
        Assert.Contains("health 10 energy 100 satiety 0 | coins 0 | paused", s);
        Assert.Contains("LoseMenuText: You lose", s);
        // Each loss brings one more interstitial within 130 frames.
        int ads = Count("[ad] interstitial");
        Run("frames 130");
        Assert.Equal(ads + 1, Count("[ad] interstitial"));
    }

    [Fact]
    public void WhilePausedSatietyAndEnergyStayAndTheyGoOnAfterResume()
    {
        Load("suburbScene");
        // Energy is 90 after the jump; 600 paused frames change neither stat, then 310 frames
        // after resuming refill energy and take satiety from 100 to 99.
        Run("call Control PlayerJump");
        Run("click 760 440");
        Assert.Contains("energy 90 satiety 100 | coins 0 | paused", Run("frames 600"));
        Run("click 400 300");
        Assert.Contains("energy 100 satiety 99 | coins 0 |", Run("frames 310"));
    }

    [Fact]
    public void AMissionRewardIsPaidOnceAndAReplayedLevelUnlocksNothing()
    {
        // With highestLevel 5 above level 3, the win leaves it at 5 while the 300 reward is still
        // paid once; 130 more frames add nothing.
        PlayerPrefs.SetInt("highestLevel", 5);
        Load("suburbScene", 3);
        Hit("Man");
        Goat.transform.position = new Vector3(0, 0.5f, 7);
        string s = Run("frames 3");
        Assert.Contains("coins 400 | paused", s);
        Assert.Contains("Reward: 300", s);
        Assert.Contains("coins 400 | paused", Run("frames 130"));
        Assert.Equal(5, PlayerPrefs.GetInt("highestLevel"));
        Assert.Equal(2, Count("[ad] interstitial"));
    }

    [Fact]
    public void ApesUmbrellasWorkersFiremenCyclistsTrafficLightsAndLizardsCompleteTheirMissionsAndNextStaysOnTheLast()
    {
        // Each tuple holds a mission level, the item type counted and the goal; IncrementItem is
        // called goal times directly, and one frame then shows the win.
        var missions = new[] { (20, ItemType.Kingkong, 1), (21, ItemType.Zontik, 5), (22, ItemType.Worker, 5),
            (25, ItemType.Pozarn, 5), (28, ItemType.Bicers, 3), (29, ItemType.Svetofor, 10), (30, ItemType.Godzila, 1) };
        foreach ((int mission, ItemType item, int goal) in missions)
        {
            Load("suburbScene", mission);
            TaskController task = Obj("Task").GetComponent<TaskController>();
            for (int i = 0; i < goal; i++)
            {
                task.IncrementItem(item);
            }
            Assert.Matches("WinScreenText: Mission complete \\| Reward: \\d+ \\| Progress: " + goal, Run("frames 1"));
        }
        // Mission 30 is the last one, so NextLevel stays on it.
        Run("call GameController NextLevel");
        Assert.Equal(30, PlayerPrefs.GetInt("missionLevel"));
        Assert.Contains("StatMission: Mission 30", Run("frames 1"));
    }

    [Fact]
    public void TimeRunningOutAfterTheMissionIsDoneLosesNothingAndHidesTheTimer()
    {
        Load("suburbScene", 2);
        // Three cats finish level 2 at once; after Play resumes, 3610 frames run past the
        // 60-second limit with no loss, and the timer is hidden.
        TaskController task = Obj("Task").GetComponent<TaskController>();
        for (int i = 0; i < 3; i++)
        {
            task.IncrementItem(ItemType.Cat);
        }
        Assert.Contains("Reward: 200 | Progress: 3 | TimerText: 60", Run("frames 1"));
        Run("call GameController Play");
        string s = Run("frames 3610");
        Assert.DoesNotContain("LoseMenu", s);
        Assert.DoesNotContain("TimerText", s);
    }

    [Fact]
    public void TheWinScreensRestartShowsAnAdAndReplaysAndMenuSavesAndOpensTheMenu()
    {
        // After a win on level 3, Restart logs the third interstitial, resets the stats and keeps
        // the 360 coins; a second win doubles the coins to 720, and Menu saves 720 and leaves
        // missionLevel at 3.
        Load("suburbScene", 3);
        Run("drag 0 60 80");
        string s = Run("call GameController Restart");
        Assert.Equal(3, Count("[ad] interstitial"));
        Assert.Contains("goat (0.0, 0.5, 0.0) | health 100 energy 100 satiety 100 | coins 360 | Coins: 360", s);
        Assert.Contains("Message: Find 1 mushroom", s);
        Run("drag 0 60 80");
        Assert.Equal("scene menu | coins 720 | ShowRating: Show Rating Windows", Run("call GameController Menu"));
        Assert.Equal(720, PlayerPrefs.GetInt("scores"));
        Assert.Equal(3, PlayerPrefs.GetInt("missionLevel"));
    }

    [Fact]
    public void TheArrowShowsOutsideTheMissionZonePointingAtItAndHidesInside()
    {
        Load("suburbScene", 1);
        Transform arrow = Obj("Arrow").transform;
        Assert.True(arrow.gameObject.activeSelf);
        // From (20, 0.5, 0) the arrow, tilted at 60 degrees, turns to 315 degrees; at (0, 0.5, 17)
        // it hides, and back at the origin it shows again.
        Goat.transform.position = new Vector3(20, 0.5f, 0);
        Run("frames 2");
        Assert.Equal(60, arrow.eulerAngles.x, 1);
        Assert.Equal(315, arrow.eulerAngles.y, 0);
        Goat.transform.position = new Vector3(0, 0.5f, 17);
        Run("frames 3");
        Assert.False(arrow.gameObject.activeSelf);
        Goat.transform.position = Vector3.zero;
        Run("frames 3");
        Assert.True(arrow.gameObject.activeSelf);
    }
}
