/*
 * Checks fighting between units, the patrolling guard, the enemy side, supply crates, the win and
 * loss screens and the bullet. Each test scripts input through Play and reads back health,
 * positions, minerals and the shown text. Units are often hit directly with Damage(100) to skip a
 * fight. The wait times are tied to the game's rates of fire, speeds and payouts. For example, a
 * tank ordered onto the enemy barracks has cut its health to 60 by 3 s, to 20 after 6.2 s more,
 * and has destroyed it after 6.2 s more again.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightingTests
{
    // A tank made by a barracks at (220, 40) and selected, 32 from the enemy barracks at (250, 0).
    static void TankBesideTheEnemyBarracks()
    {
        // The barracks lands at world (220, 40). Its tank appears 30 below in z at (220, 10),
        // which is screen (1180, 550), so the click there selects it. That puts the tank about 32
        // from (250, 0), since the square root of 30² + 10² is about 31.6.
        Play.WithBarracks(1180, 580);
        Play.Then("press CreateTank\nclick 1180 550");
    }

    [Fact]
    public void ATankOrderedOntoAnEnemyDrivesUpAndShootsItDown()
    {
        TankBesideTheEnemyBarracks();
        var target = Play.Health("EnemyBarracks");
        // (1210, 540) is world (250, 0), the enemy barracks. The order is followed by thirty 0.1 s
        // waits, each with a show, so the text holds the shot indicator if it appeared at any of
        // them.
        string screen = Play.Then("rclick 1210 540\n" + string.Concat(Enumerable.Repeat("wait 0.1\nshow\n", 30)));
        Assert.Contains("Tank(Clone)/ShotIndicator", screen);
        Assert.Equal(60, target.getHealth());
        // The tank drives up and halts 8 units from its target.
        Assert.Equal(8, Vector3.Distance(Play.Find("Tank(Clone)").transform.position, target.transform.position), 0.01f);
        Play.Then("wait 6.2");
        Assert.Equal(20, target.getHealth());
        Play.Then("wait 6.2");
        Assert.Null(Play.Find("EnemyBarracks"));

        // A second order on the same enemy starts the cycle again, with no second cycle beside it.
        TankBesideTheEnemyBarracks();
        Play.Then("rclick 1210 540\nwait 3\nrclick 1210 540\nwait 6");
        // 20 left 9 s after the first order matches the first test's pace, where a single cycle
        // left 20 at about 9.2 s.
        Assert.Equal(20, Play.Health("EnemyBarracks").getHealth());
    }

    [Fact]
    public void ARightClickOnTheGroundOrAFriendEndsTheAttack()
    {
        // (1180, 500) is world (220, -40), bare ground, and (1180, 580) is (220, 40), the tank's
        // own barracks.
        foreach (string order in new[] { "rclick 1180 500", "rclick 1180 580" })
        {
            TankBesideTheEnemyBarracks();
            Play.Then("rclick 1210 540\nwait 3\n" + order + "\nwait 10");
            // Either order leaves the health where the first 3 s of attack put it, through the 10
            // s that follow.
            Assert.Equal(60, Play.Health("EnemyBarracks").getHealth());
        }
    }

    [Fact]
    public void TheEnemyBuildsUpThenItsTwoTanksShootTheCommandStructureDown()
    {
        string screen = Play.Start("press Play\nwait 0.1\nshow");
        foreach (string line in new[] { "EnemyBuilder(Clone)/Body (200.00, 0.00, 0.00)", "EnemyBarracks (250.00, 0.00, 0.00)",
            "EnemyExtractor1 (200.00, 0.00, 100.00)", "EnemyExtractor2 (250.00, 0.00, 100.00)", "EnemyTank(Clone) (250.00, 0.00, -30.00)" })
        {
            Assert.Equal(1, Play.Lines(screen, line));
        }
        // A second enemy tank comes out at the same spawn point within the next second.
        Assert.Equal(2, Play.Lines(Play.Then("wait 1\nshow"), "EnemyTank(Clone) (250.00, 0.00, -30.00)"));

        var command = Play.Health("CommandStructure");
        Play.Then("wait 49");
        // After 49.1 s the command structure is down to 20, and after 8 s more it is gone.
        Assert.Equal(20, command.getHealth());
        Play.Then("wait 8");
        Assert.Null(Play.Find("CommandStructure"));
    }

    [Fact]
    public void TheGuardPatrolsTheFourCornersRoundAndRound()
    {
        Play.Start("press Play");
        var rogue = Play.Find("RogueTank").transform;
        var corners = Enumerable.Range(1, 4).Select(i => Play.Find("Corner" + i).transform.position).ToArray();
        int reached = 0;
        // 500 waits of 0.1 s make 50 s. The counter moves only when the guard comes within 10 of
        // the next corner in turn, so staying near a corner counts once. A count of 5 means
        // corners 1, 2, 3 and 4, then corner 1 again.
        for (int i = 0; i < 500; i++)
        {
            Play.Then("wait 0.1");
            reached += Vector3.Distance(rogue.position, corners[reached % 4]) < 10 ? 1 : 0;
        }
        Assert.Equal(5, reached);
    }

    [Fact]
    public void TheGuardShootsAUnitInRangeDownThenPatrolsAgainAndDiesAtZero()
    {
        // A barracks at (-40, 170), beside the guard's first leg.
        Play.WithBarracks(920, 710);
        var barracks = Play.Health("Barracks(Clone)");
        var rogue = Play.Find("RogueTank");
        // Within 7 s the guard has switched to attacking and brought the barracks to 60.
        Play.Then("wait 7");
        Assert.True(rogue.GetComponent<RogueAttack>().enabled);
        Assert.Equal(60, barracks.getHealth());
        Play.Then("wait 12");
        Assert.Null(Play.Find("Barracks(Clone)"));
        // Once the barracks is gone, the guard goes back to patrolling and reaches Corner2 within
        // 10 s.
        Assert.True(rogue.GetComponent<RoguePatrolBehavior>().enabled);
        Play.Then("wait 10");
        Assert.True(Vector3.Distance(Play.Find("Corner2").transform.position, rogue.transform.position) < 10);

        // A builder at (-60, 200), beside the guard's last leg, is shot at about 39 s, steps out of reach but stays in
        // sight, and the guard closes in; then it runs off, and the guard lets it go.
        Play.WithBuilder();
        var builder = Play.Find("Builder(Clone)");
        rogue = Play.Find("RogueTank");
        // (760, 510) selects the builder at (-200, -30), and (900, 740) sends it to (-60, 200).
        // The later order to (894, 740), world (-66, 200), steps it 6 units along x.
        Play.Then("click 760 510\nrclick 900 740\nwait 40\nrclick 894 740\nwait 6");
        Assert.True(Vector3.Distance(rogue.transform.position, builder.transform.position) < 10);
        // (760, 510) is world (-200, -30); the builder runs back there, and the guard returns to
        // patrolling.
        Play.Then("wait 1\nrclick 760 510\nwait 8");
        Assert.True(rogue.GetComponent<RoguePatrolBehavior>().enabled);
        // 20 left shows the builder was hit but not killed.
        Assert.Equal(20, builder.GetComponent<HealthSystem>().getHealth());

        Play.Health("RogueTank").Damage(100);
        Play.Then("wait 0.1");
        Assert.Null(Play.Find("RogueTank"));
    }

    [Fact]
    public void TheGuardAndTheBaseDropCratesThatPayAUnitInside10ASecond()
    {
        Play.WithBuilder();
        // Killing the guard drops the first crate but not the second.
        Play.Health("RogueTank").Damage(100);
        Play.Then("wait 0.1");
        Assert.True(Play.Shown("Supplies1"));
        Assert.False(Play.Shown("Supplies2"));

        // The builder goes to the crate at (0, 120), stays a while, and leaves.
        Play.Then("click 760 510\nrclick 960 660\nwait 30\nrclick 960 560\nwait 1");
        // (960, 660) is world (0, 120), the crate, and (960, 560) is (0, 20), away from it. The
        // payout counts in tens, more than 50 and under 100 for the time spent there.
        int paid = Play.Minerals - 480;
        Assert.True(paid >= 50 && paid < 100 && paid % 10 == 0);
        Play.Then("wait 3");
        // Once the builder has left, nothing more is paid.
        Assert.Equal(480 + paid, Play.Minerals);

        Play.Then("rclick 960 660\nwait 15");
        // Together the two visits paid 100 (580 - 480), and the crate is gone.
        Assert.Equal(580, Play.Minerals);
        Assert.False(Play.Shown("Supplies1"));

        // Killing the base drops the second crate.
        Play.Health("RogueBase").Damage(100);
        Play.Then("wait 0.1");
        Assert.True(Play.Shown("Supplies2"));

        // Two builders sent together to the edge of the crate, at (0, 114): one leaving ends only its own payout.
        TwoBuildersAtTheCrate();
        // (960, 654) is world (0, 114), where the click selects one of the two builders; (960,
        // 600), world (0, 60), sends that one away.
        Play.Then("wait 25\nclick 960 654\nrclick 960 600\nwait 1");
        int minerals = Play.Minerals;
        Play.Then("wait 3");
        // The builder that stays still earns 10 a second: 30 over 3 s.
        Assert.Equal(minerals + 30, Play.Minerals);

        // With 90 left, they take 20 at a time, and the crate is gone when it runs out.
        TwoBuildersAtTheCrate();
        // With 90 left and two builders each taking 10 a second, the crate runs out within the 30
        // s, and nothing is paid after that.
        Play.Get<SuppliesScript>("Supplies1").supplyAmount = 90;
        Play.Then("wait 30");
        Assert.False(Play.Shown("Supplies1"));
        minerals = Play.Minerals;
        Play.Then("wait 2");
        Assert.Equal(minerals, Play.Minerals);
    }

    static void TwoBuildersAtTheCrate()
    {
        Play.WithBuilder();
        Play.Health("RogueTank").Damage(100);
        // A second builder is made. The drag from (700, 480) to (820, 520) boxes world (-260, -60)
        // to (-140, -20), which holds both builders at (-200, -30). Both are then sent to the
        // crate's edge.
        Play.Then("press CreateEngineer\ndown 700 480\nmove 820 520\nup 820 520\nrclick 960 654");
    }

    [Fact]
    public void LosingEveryUnitOfASideShowsItsScreenAndThenTheMenu()
    {
        Play.Start("press Play\nwait 1.5");
        // Body belongs to the enemy builder. The list holds each enemy unit shown at the start,
        // with both tanks, and each is killed with a short wait between.
        foreach (string unit in new[] { "Body", "EnemyBarracks", "EnemyExtractor1", "EnemyExtractor2", "EnemyTank(Clone)", "EnemyTank(Clone)" })
        {
            Play.Health(unit).Damage(100);
            Play.Then("wait 0.04");
        }
        Assert.True(Play.Shown("WinScreen"));
        Assert.False(Play.Shown("LossScreen"));
        Play.Then("wait 1.9");
        // The menu is not up 1.9 s after the win screen and is up by 2.1 s.
        Assert.Null(Play.Find("Menu"));
        Play.Then("wait 0.2");
        Assert.NotNull(Play.Find("Menu"));

        Play.Start("press Play\nwait 0.1");
        Play.Health("CommandStructure").Damage(100);
        Play.Then("wait 0.1");
        Assert.True(Play.Shown("LossScreen"));
        Assert.False(Play.Shown("WinScreen"));
        Play.Then("wait 2");
        Assert.NotNull(Play.Find("Menu"));
    }

    [Fact]
    public void TheBulletFliesAlongZAndReportsMeetingTheBase()
    {
        Assert.DoesNotContain("collision!", Play.Start("press Play\nwait 2"));
        // The bullet is near z 280 after 2 s and reports its collision during the next 1.5 s.
        Assert.Equal(280, Play.Find("Bullet").transform.position.z, 0.5f);
        Assert.Contains("collision!", Play.Then("wait 1.5"));
    }
}
