/*
 * Plays the game through text commands and checks what it prints, its saved PlayerPrefs values and
 * the state of scene objects. Every test gets a fresh engine, prefs unbound from any file and
 * random seed 1 from the Play constructor. It loads a scene with Load, then drives play through
 * Run and lets time pass with frames or drag commands. Count and Log read everything printed since
 * construction, so earlier output stays in the totals. Dispose fails the test if the engine
 * recorded errors, and parallel runs are disabled because the console and engine are shared.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Free play, bazooka, people, traffic, upgrades, stats, rate us, links, small triggers, saved progress.
/// </summary>
public class MoreTests : Play
{
    /// <summary>
    /// Height is fixed at 0.5 and only x and z vary; the goat object is looked up anew on every
    /// call.
    /// </summary>
    static void Place(float x, float z) => Goat.transform.position = new Vector3(x, 0.5f, z);

    /// <summary>
    /// Steps next to a person and presses the hit button.
    /// </summary>
    string Hit(string person)
    {
        // Standing one unit along +x from the person puts the goat next to them rather than inside
        // them; the returned text is the output of the hit call alone.
        Goat.transform.position = At(person) + Vector3.right;
        Run("frames 2");
        return Run("call PLAYER HitEnemy");
    }

    // Free play
    [Fact]
    public void FreePlayScoreRaisesThePlayerLevel()
    {
        // Starting at 495, the ten coins from the drag give 505, which crosses 500, so the level
        // goes from 1 to 2.
        PlayerPrefs.SetInt("scores", 495);
        Load("suburbScene");
        string s = Run("drag 0 60 40");
        Assert.Contains("coins 505", s);
        Assert.Contains("LevelUpText: New Level: 2", s);
        Assert.True(Obj("LevelUp").activeSelf);
        Assert.Contains("[sound] level_up", Log);
        Run("frames 130");
        // Count scans the whole log, so this total also includes any interstitial shown before the
        // level-up.
        Assert.Equal(2, Count("[ad] interstitial"));
        Assert.Equal(2, PlayerPrefs.GetInt("playerLevel"));
        Assert.Equal(505, PlayerPrefs.GetInt("scores"));
    }

    [Fact]
    public void LevelUpComesOnlyInFreePlayAtEachThreshold()
    {
        Load("suburbScene");
        // Traced totals are 10, then 500 (level 2), then 510 (no new level), then 1010 (level 3),
        // so the thresholds fall every 500 coins.
        Run("call Control AddScores 10");
        Assert.Equal(1, PlayerPrefs.GetInt("playerLevel"));
        Assert.False(Obj("LevelUp").activeSelf);
        Assert.Contains("New Level: 2", Run("call Control AddScores 490"));
        Run("call Control AddScores 10");
        Assert.Equal(1, Count("[sound] level_up"));
        Assert.Contains("New Level: 3", Run("call Control AddScores 500"));
        // Prefs survive a reload inside one test, so playerLevel is still 3 here; mission 1 is not
        // free play, so adding 600 gives no level-up.
        Load("suburbScene", 1);
        Run("call Control AddScores 600");
        Assert.False(Obj("LevelUp").activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("playerLevel"));
        Assert.Equal(2, Count("[sound] level_up"));
    }

    // Bazooka
    [Fact]
    public void BazookaShotDestroysTheTarget()
    {
        Load("suburbScene", 17);
        Assert.Contains("Ammo: 3/5", Run("call Control AddAmmo 3"));
        Assert.True(Obj("FireButton").activeSelf && Obj("Bazooka").activeSelf);
        string s = Run("call Bazooka Shot");
        Assert.Contains("Ammo: 2/5", s);
        Assert.Contains("Progress: 1", s);
        Assert.Contains("[sound] shot", Log);
        // Time for the projectile to reach the target before its removal is checked.
        Run("frames 90");
        Assert.Null(Obj("Target"));
        Assert.Contains("[sound] explosion", Log);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Run("frames 120");
        Assert.Null(GameObject.Find("Explosion(Clone)"));
        Assert.Null(GameObject.Find("Projectile(Clone)"));
    }

    [Fact]
    public void BazookaFiresOnceASecondAndHidesWhenEmpty()
    {
        Load("suburbScene");
        // Nine requested rounds are capped at the magazine size of 5; taking away 3 then leaves 2.
        Assert.Contains("Ammo: 5/5", Run("call Control AddAmmo 9"));
        Run("call Control AddAmmo -3");
        // This shot leaves 1. The one fired immediately after is refused, so the count stays at 1
        // until 60 frames have passed.
        Run("call Bazooka Shot");
        Assert.Contains("Ammo: 1/5", Run("call Bazooka Shot"));
        Run("frames 60");
        Assert.Contains("Ammo: 0/5", Run("call Bazooka Shot"));
        Assert.False(Obj("FireButton").activeSelf || Obj("Bazooka").activeSelf);
        // The added round is fired after the wait, ending at 0 again. That gives three shot sounds
        // in total: the first shot, the one after the first wait and this one.
        Run("call Control AddAmmo 1");
        Run("frames 60");
        Assert.Contains("Ammo: 0/5", Run("call Bazooka Shot"));
        Assert.Equal(3, Count("[sound] shot"));
    }

    // People on paths
    [Fact]
    public void PeopleWalkTheirPathsRunWhenHitAndHideFarFromTheGoat()
    {
        Load("suburbScene");
        Run("frames 60");
        Assert.InRange(At("Man").z, 13.5f, 14.5f);
        Assert.InRange(At("Walker").z, -2.5f, -1.5f);
        // A hit on the man is worth 50 coins.
        Assert.Contains("coins 50", Hit("Man"));
        Assert.Contains("[sound] man_hit2", Log);
        float z = At("Man").z;
        Run("frames 60");
        // Over 60 frames after the hit, the man covers 3 to 3.5 units toward lower z, which is
        // faster than his walk.
        Assert.InRange(z - At("Man").z, 3f, 3.5f);
        // Distance has two tiers. At z 50 the people are hidden but their AI stays on; at (200,
        // 200) the AI is switched off as well; back at the origin both are restored.
        Place(0, 50);
        Run("frames 40");
        Assert.False(Obj("Man").activeSelf || Obj("Walker").activeSelf);
        Assert.True(Obj("Man").GetComponent<PeopleAI>().on);
        Place(200, 200);
        Run("frames 40");
        Assert.False(Obj("Man").GetComponent<PeopleAI>().on || Obj("Walker").GetComponent<PeopleAISimple>().on);
        Place(0, 0);
        Run("frames 40");
        Assert.True(Obj("Man").activeSelf && Obj("Walker").activeSelf && Obj("Man").GetComponent<PeopleAI>().on);
    }

    [Fact]
    public void AHitWalkerRunsToItsPathsEndAndBackAndCanBeHitAgain()
    {
        Load("suburbScene");
        Run("frames 60");
        Hit("Walker");
        // Moving the goat away keeps it from touching the walker during its run out and back.
        Place(-20, 0);
        Run("frames 420");
        Assert.InRange(At("Walker").z, 0f, 6f);
        Hit("Walker");
        // Health of 1 shows that both hits were counted, including the one after the walker
        // returned.
        Assert.Equal(1, Obj("Walker").GetComponent<PeopleAISimple>().health);
    }

    [Fact]
    public void AKickCountsOnceForTheKickMission()
    {
        // On mission 23, one kick counts as progress 1 but is not enough to win.
        Load("suburbScene", 23);
        Hit("Man");
        string s = Run("frames 60");
        Assert.Contains("Progress: 1", s);
        Assert.False(Obj("WinScreen").activeSelf);
    }

    [Fact]
    public void KnockedDownPeopleComeBackWalkingLater()
    {
        // Three hits on each person knock them down; the 60 frames between hits let each hit
        // finish before the next.
        Load("suburbScene", 5);
        foreach (string person in new[] { "Man", "Walker" })
        {
            for (int i = 0; i < 3; i++)
            {
                Hit(person);
                Run("frames 60");
            }
        }
        Assert.Contains("Progress: 1", Run("frames 60"));
        // Keeping the goat far away for 14700 frames gives the people time to recover without the
        // goat nearby.
        Place(100, 0);
        Run("frames 14700");
        Place(0, 0);
        Run("frames 60");
        // Two positions taken 60 frames apart must differ, which shows walking rather than
        // standing.
        Vector3 man = At("Man"), walker = At("Walker");
        Run("frames 60");
        Assert.True(Obj("Man").activeSelf && Obj("Walker").activeSelf);
        Assert.True(Vector3.Distance(man, At("Man")) > 1, "the man walks again");
        Assert.True(Vector3.Distance(walker, At("Walker")) > 0.5f, "the walker walks again");
    }

    [Fact]
    public void KnockedDownPeopleComeBackOnceSoALaterHitHolds()
    {
        Load("suburbScene");
        string[] people = { "Man", "Walker" };
        foreach (string person in people)
        {
            for (int i = 0; i < 3; i++)
            {
                Hit(person);
                Run("frames 60");
            }
        }
        Run("frames 600");
        Place(100, 0);
        Run("frames 14000");
        foreach (string person in people)
        {
            // Standing on the person first, then letting Hit step one unit aside, makes sure the
            // goat is near them when the blow lands.
            Goat.transform.position = At(person);
            Run("frames 60");
            Hit(person);
        }
        Place(100, 0);
        Run("frames 60");
        // Health 2 after a single hit means each person came back once with full health and was
        // not reset again afterwards.
        Assert.Equal(2, Obj("Man").GetComponent<PeopleAI>().health);
        Assert.Equal(2, Obj("Walker").GetComponent<PeopleAISimple>().health);
    }

    [Fact]
    public void BrokenThingsAreReplacedByWholeOnes()
    {
        // On mission 4, 130 frames at this spot are enough for the broken bench and the fallen
        // lamp to be gone. Each later drag earns 20 coins, 40 in total, with progress 1.
        Load("suburbScene", 4);
        Place(-8, -3);
        Run("frames 130");
        Assert.Null(Obj("BrokenBench"));
        Assert.Null(Obj("FallenLamp"));
        Assert.Contains("coins 20", Run("drag 0 60 40"));
        Place(8, -3);
        string s = Run("drag 0 60 40");
        Assert.Contains("coins 40", s);
        Assert.Contains("Progress: 1", s);
    }

    // Trains and traffic
    [Fact]
    public void TrainRunsItsRouteWithWagonsAndStartsAgain()
    {
        Load("suburbScene");
        Run("frames 300");
        float train = At("Train").z, wagon1 = At("Wagon1").z, wagon2 = At("Wagon2").z;
        // The engine's z band after 300 frames in free play; the wagons must sit at lower z than
        // the engine and keep the same order.
        Assert.InRange(train, -12f, -8f);
        Assert.True(train > wagon1 && wagon1 > wagon2, "the wagons trail the engine");
        Assert.Equal(1, Count("[sound] train_horn"));
        Run("frames 720");
        Assert.InRange(At("Train").z, -60f, -40f);
        Assert.True(At("Wagon2").z < At("Train").z);
        Assert.Equal(1, Count("[sound] train_horn"));
        // The second horn marks the route starting again after the first run.
        Run("frames 120");
        Assert.Equal(2, Count("[sound] train_horn"));
        Assert.True(Obj("RoadBlock").activeSelf);
    }

    [Fact]
    public void TrainSlowerOnLevel4AndRoadBlockOffOnLevel2()
    {
        Load("suburbScene", 4);
        Run("frames 300");
        // The same 300 frames leave the train in a different z band on mission 4 than on levels 0
        // and 2. The road block is on for mission 4 and off for mission 2.
        Assert.InRange(At("Train").z, -32f, -28f);
        Assert.True(Obj("RoadBlock").activeSelf);
        Load("suburbScene", 2);
        Run("frames 300");
        Assert.InRange(At("Train").z, -12f, -8f);
        Assert.False(Obj("RoadBlock").activeSelf);
    }

    [Fact]
    public void CarDrivesAroundTheLinkedNodes()
    {
        Load("suburbScene");
        // Every node starts at 99, far above the 0.5 limit, so a node the car never approaches
        // fails.
        float[] nearest = { 99, 99, 99, 99 };
        for (int f = 0; f < 1500; f++)
        {
            Run("frames 1");
            for (int i = 0; i < 4; i++)
            {
                nearest[i] = Math.Min(nearest[i], Vector3.Distance(At("Car"), At("Node" + (i + 1))));
            }
        }
        Assert.All(nearest, d => Assert.True(d < 0.5f, "the car reaches every node"));
    }

    // Upgrades
    [Fact]
    public void UpgradesBuyMaxHealthAndTheAdEarnsCoins()
    {
        // The shown prices fit 1100 + 10 × (stat − 100): 100 gives 1100, 110 gives 1200 and 190
        // gives 2000. The fill shows (stat − 100) / 100, so 110 gives 0.1.
        PlayerPrefs.SetInt("scores", 1500);
        Load("menu");
        string s = Run("call Upgrades SetGoldsText");
        Assert.Contains("MenuCoins: 1500", s);
        Assert.Contains("HealthPrice: 1100", s);
        Assert.Contains("EnergyPrice: 1100", s);
        Assert.Contains("HungerPrice: 1100", s);
        s = Run("call Upgrades UpHealth");
        Assert.Contains("MenuCoins: 400", s);
        Assert.Contains("HealthPrice: 1200", s);
        Assert.Equal(0.1f, Obj("HealthFill").GetComponent<Image>().fillAmount, 3);
        Assert.Equal(110, PlayerPrefs.GetInt("maxHealth"));
        // The rewarded ad adds 150 coins: 400 becomes 550.
        Assert.Contains("MenuCoins: 550", Run("call Upgrades EarnButton"));
        Assert.Contains("[ad] rewarded", Log);
        Assert.Equal(550, PlayerPrefs.GetInt("scores"));
    }

    [Fact]
    public void UpgradeNeedsEnoughCoinsAndStopsAt200()
    {
        PlayerPrefs.SetInt("scores", 2500);
        PlayerPrefs.SetInt("maxHunger", 190);
        // The key "maxEnegry" is used as it stands, and it must match the game's key for this
        // setup to count.
        PlayerPrefs.SetInt("maxEnegry", 200);
        Load("menu");
        string s = Run("call Upgrades SetGoldsText");
        Assert.Contains("HungerPrice: 2000", s);
        Assert.False(Obj("EnergyButton").activeSelf);
        // Energy is already at 200, so the energy button is hidden and this call spends nothing.
        Assert.Contains("MenuCoins: 2500", Run("call Upgrades UpEnergy"));
        // 2500 − 2000 leaves 500, hunger reaches the limit of 200 and its button hides.
        Assert.Contains("MenuCoins: 500", Run("call Upgrades UpHanger"));
        Assert.False(Obj("HungerButton").activeSelf);
        Assert.Equal(1f, Obj("HungerFill").GetComponent<Image>().fillAmount);
        // At 500 coins the health price of 1100 cannot be paid, so maxHealth stays at 100.
        Assert.Contains("MenuCoins: 500", Run("call Upgrades UpHealth"));
        Assert.Equal(200, PlayerPrefs.GetInt("maxHunger"));
        Assert.Equal(200, PlayerPrefs.GetInt("maxEnegry"));
        Assert.Equal(100, PlayerPrefs.GetInt("maxHealth"));
    }

    // Stats panel
    [Fact]
    public void StatsPanelShowsLevelStatsAndMission()
    {
        PlayerPrefs.SetInt("playerLevel", 3);
        PlayerPrefs.SetInt("maxHealth", 150);
        PlayerPrefs.SetInt("maxEnegry", 120);
        PlayerPrefs.SetInt("maxHunger", 130);
        string s = Load("suburbScene", 5);
        Assert.Contains("StatLevel: 3 | StatHealth: 150 | StatEnergy: 120 | StatSatiety: 130 | StatMission: Mission 5", s);
        // A jump uses 10 energy, which takes the 120 shown in the panel down to 110.
        Run("call Control PlayerJump");
        Assert.Contains("StatEnergy: 110", Run("call Stats Show"));
    }

    // Rate us
    [Fact]
    public void RateUsPicksStarsRatesMailsAndCloses()
    {
        Assert.Contains("ShowRating: Show Rating Windows", Load("menu"));
        Assert.Contains("ShowRating: Hide Rating Windows", Run("call ShowRating OnClicked"));
        Assert.True(Obj("RatingWindows").activeSelf);
        // Star index 2 lights the first three stars, which is why the mail body reports 3 stars,
        // with %20 encoding the space.
        Run("call Stars OnClicked 2");
        for (int i = 1; i <= 5; i++)
        {
            Assert.Equal(i <= 3 ? 1f : 0f, Obj("Star" + i).GetComponent<Image>().color.a);
        }
        Run("call RateButton OnClikedRateUs");
        Assert.Contains("[url] https://example.com/goat/rate", Log);
        Run("call EmailButton OnClikedSendEmail");
        Assert.Contains("[url] mailto:feedback@example.com?subject=Feedback&body=Stars:%203", Log);
        Assert.Contains("ShowRating: Show Rating Windows", Run("call CloseButton OnClickedClose"));
        Assert.False(Obj("RatingWindows").activeSelf);
        // The overlay reports every raycast position as invalid, so it does not catch clicks.
        Assert.False(Obj("Overlay").GetComponent<TalroDor.VSRATE.GraphicIgnoreRaycast>().IsRaycastLocationValid(Vector2.zero, null));
    }

    // Links
    [Fact]
    public void LinksOpenTheGamePageAndTheFreeGamesPage()
    {
        Load("suburbScene");
        Run("call GameController OpenGameURL");
        Run("call GameController OpenFreeGamesURL");
        // Removing carriage returns and requiring the newline makes this an exact line match, not
        // a prefix of a longer address.
        Assert.Contains("[url] https://example.com/goat\n", Log.Replace("\r", ""));
        Assert.Contains("[url] https://example.com/free-games", Log);
    }

    // Small triggers and sounds
    [Fact]
    public void MailboxClangsTrapShowsAnAdBinAttacks()
    {
        Load("suburbScene");
        Place(5, -9);
        Run("drag 0 60 60");
        Assert.Equal(1, Count("[sound] mailbox"));
        // Taking the count here leaves out any ad shown earlier, so only the trap can raise it.
        int ads = Count("[ad] interstitial");
        Place(10, -14);
        Run("drag 0 60 60");
        Assert.True(Count("[ad] interstitial") > ads, "the trap shows an ad");
        Assert.True(Obj("TrashBin").GetComponent<Animator>().GetBool("Attack"));
    }

    [Fact]
    public void MailboxClangsOncePerVisit()
    {
        Load("suburbScene");
        Place(5, -4);
        Run("frames 60");
        Assert.Equal(1, Count("[sound] mailbox"));
        // Leaving for a few frames and coming back clangs again, so the sound resets on each
        // visit.
        Place(5, 5);
        Run("frames 5");
        Place(5, -4);
        Run("frames 5");
        Assert.Equal(2, Count("[sound] mailbox"));
    }

    // Saved progress
    [Fact]
    public void ProgressIsKeptAcrossARestart()
    {
        // A unique temp folder keeps the prefs file apart from other runs; the working directory
        // and stdin are saved so the finally block can restore them.
        string dir = Path.Combine(Path.GetTempPath(), "goat-" + Guid.NewGuid().ToString("N")), cwd = Directory.GetCurrentDirectory();
        TextReader stdin = Console.In;
        Directory.CreateDirectory(dir);
        try
        {
            Directory.SetCurrentDirectory(dir);
            // The relative name resolves inside the temp folder set just above.
            PlayerPrefs.UseFile("goat.prefs");
            PlayerPrefs.SetInt("scores", 1200);
            // Load is not used here, so the tutorial flag is set directly, the same way Load's
            // default does.
            PlayerPrefs.SetInt("Help", 1);
            // First run on the menu: buying health turns 1200 coins into 100 with maxHealth 110.
            // The drag then adds 10, so 110 coins should be saved.
            Console.SetIn(new StringReader("call Upgrades UpHealth\nload suburbScene\ndrag 0 60 40\nquit\n"));
            Program.Main(new[] { "menu" });
            // The second run starts from a reset engine with no prefs file bound by the test, so
            // it expects the same values from the first run's saved data.
            Engine.Reset();
            PlayerPrefs.UseFile(null);
            // Only what the second run prints is checked.
            int start = Log.Length;
            Console.SetIn(new StringReader("quit\n"));
            Program.Main(new string[0]);
            string s = Log.Substring(start);
            Assert.Contains("health 110", s);
            Assert.Contains("coins 110", s);
            // 110 coins is under 500, so the level stays at 1.
            Assert.Contains("StatLevel: 1", s);
        }
        finally
        {
            // Restored in finally, so a failed assertion does not leave the console, prefs binding
            // or working directory changed for later tests.
            Console.SetIn(stdin);
            PlayerPrefs.UseFile(null);
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(dir, true);
        }
    }
}
