/*
 * Checks the build buttons of the player's command structure, builders and barracks. Each test
 * gives Play a script of input lines: press a button, click, shift-click or right-click at a
 * screen point, move the mouse, wait some seconds, show the scene. It then checks the mineral
 * count and the names and positions in the shown text. Play.Start, Play.WithBuilder and
 * Play.WithBarracks begin each test and Play.Then carries on from there, so each step relies on
 * the state left by the ones before it. As the asserted positions show, screen points map one
 * pixel to one world unit: (860, 440) lands at world (-100, -100) and (900, 700) at (-60, 160).
 */
using Xunit;

public class BuildingTests
{
    [Fact]
    public void TheCommandStructureMakesABuilderAtItsSpawnPointFor20()
    {
        Play.Start("press Play\nwait 0.1\nclick 760 540");
        Assert.True(Play.Shown("CreateEngineer"));
        // The builder appears at (-200, 0, -30), 30 below in z from the command structure clicked
        // at (760, 540), that is, world (-200, 0). The 20 it costs takes minerals from 500 to 480.
        Assert.Equal(1, Play.Lines(Play.Then("press CreateEngineer\nshow"), "Builder(Clone) (-200.00, 0.00, -30.00)"));
        Assert.Equal(480, Play.Minerals);

        // With the builder selected beside it, the builder still comes from the command structure.
        Assert.Equal(2, Play.Lines(Play.Then("shiftclick 760 510\npress CreateEngineer\nshow"), "Builder(Clone) (-200.00, 0.00, -30.00)"));
        // The second builder takes another 20: 480 - 20 = 460.
        Assert.Equal(460, Play.Minerals);

        // 19 is one short of the 20 a builder costs, so the press makes nothing: the builder count
        // stays at 2 and no minerals are taken.
        Play.Minerals = 19;
        Assert.Equal(2, Play.Lines(Play.Then("press CreateEngineer\nshow"), "Builder(Clone) (-200.00, 0.00, -30.00)"));
        Assert.Equal(19, Play.Minerals);
    }

    [Fact]
    public void ASelectedBuilderShowsItsBuildButtonsUntilDeselected()
    {
        Play.WithBuilder();
        Play.Then("click 760 510");
        Assert.True(Play.Shown("CreateResourceGen") && Play.Shown("CreateBarracks"));
        // A click on bare ground deselects the builder and hides its buttons.
        Play.Then("click 960 300");
        Assert.False(Play.Shown("CreateResourceGen") || Play.Shown("CreateBarracks"));

        // The first of two builders, selected alone.
        Play.Then("click 760 510\nrclick 800 510\nwait 5\nclick 760 540\npress CreateEngineer\nclick 800 510");
        Assert.True(Play.Shown("CreateResourceGen") && Play.Shown("CreateBarracks"));
    }

    [Fact]
    public void ABarracksBlueprintCosts40FollowsTheMouseAndAClickPlacesTheBarracks()
    {
        Play.WithBuilder();
        // WithBuilder leaves 480, and pressing CreateBarracks takes the 40 at once, before
        // anything is placed.
        Play.Then("click 760 510\npress CreateBarracks\nmove 900 700");
        Assert.Equal(440, Play.Minerals);
        Assert.Contains("BarracksBlueprint(Clone) (-60.00, 0.00, 160.00)", Play.Then("show"));
        // The blueprint follows the mouse: (860, 440) gives world (-100, -100).
        Assert.Contains("BarracksBlueprint(Clone) (-100.00, 0.00, -100.00)", Play.Then("move 860 440\nshow"));
        string screen = Play.Then("click 860 440\nshow");
        Assert.Contains("Barracks(Clone) (-100.00, 0.00, -100.00)", screen);
        // Placing the barracks replaces the blueprint, and no blueprint is left behind.
        Assert.DoesNotContain("BarracksBlueprint", screen);

        // One short of 40, so no blueprint appears and nothing is taken.
        Play.Minerals = 39;
        Assert.DoesNotContain("BarracksBlueprint", Play.Then("click 760 510\npress CreateBarracks\nshow"));
        Assert.Equal(39, Play.Minerals);
    }

    [Fact]
    public void AnExtractorPlacedOnTheSpotPays5ASecondUntilItsHealthRunsOut()
    {
        Play.WithBuilder();
        Play.Then("click 760 510\npress CreateResourceGen\nmove 900 700");
        Assert.True(Play.Shown("RedBlueprint(Clone)"));
        // (760, 640) is world (-200, 100), over the resource spot, where the red blueprint gives
        // way to the spot's green one.
        Play.Then("move 760 640\nwait 0.1");
        Assert.False(Play.Shown("RedBlueprint(Clone)"));
        Assert.True(Play.Shown("ResourceSpot/GreenBlueprint"));

        Play.Then("click 760 640\nwait 0.06");
        var extractor = Play.Find("Extractor");
        Assert.False(Play.Shown("ResourceSpot/GreenBlueprint"));
        // Minerals are at 485 just after placing, then reach 500 after 3 s, which is 5 a second.
        Assert.Equal(485, Play.Minerals);
        Play.Then("wait 3");
        Assert.Equal(500, Play.Minerals);

        // With its health gone, the extractor is deactivated rather than destroyed, its health is
        // back at 100 and the payout stops at 500.
        extractor.GetComponent<HealthSystem>().Damage(100);
        Play.Then("wait 3");
        Assert.False(extractor.activeSelf);
        Assert.Equal(100, extractor.GetComponent<HealthSystem>().getHealth());
        Assert.Equal(500, Play.Minerals);

        // Built again on the spot, it pays again.
        Play.Then("click 760 510\npress CreateResourceGen\nmove 760 640\nwait 0.1\nclick 760 640\nwait 3.06");
        // Rebuilt, it raises the count from 500 to 520 over the 3.06 s wait.
        Assert.Equal(520, Play.Minerals);

        // Over the spot with its extractor built, a right click cancels the next placement and the extractor stays.
        Play.Then("click 760 510\npress CreateResourceGen\nmove 760 640\nwait 0.1\nrclick 760 640\nwait 0.1");
        Assert.True(extractor.activeSelf);
        Assert.False(Play.Get<GameManager>("GameController").buildExtract);
    }

    [Fact]
    public void ARightClickCancelsTheExtractorAndLeavingTheSpotBringsTheRedBlueprintBack()
    {
        Play.WithBuilder();
        Play.Then("click 760 510\npress CreateResourceGen\nmove 760 640\nwait 0.1\nmove 900 700\nwait 0.1");
        Assert.True(Play.Shown("RedBlueprint(Clone)"));

        string screen = Play.Then("move 760 640\nwait 0.1\nrclick 760 640\nmove 900 700\nwait 0.1\nshow");
        Assert.DoesNotContain("RedBlueprint", screen);
        Assert.DoesNotContain("ResourceSpot/", screen);
        // Nothing is charged for the cancelled placement: still the 480 left after buying the
        // builder.
        Assert.Equal(480, Play.Minerals);

        Play.Minerals = 19;
        Assert.DoesNotContain("RedBlueprint", Play.Then("click 760 510\npress CreateResourceGen\nshow"));
    }

    [Fact]
    public void ASelectedBarracksMakesATankOfItsTeamAtItsSpawnPointFor30()
    {
        // The barracks stands at world (-100, -100). It cost 40, so 440 is left.
        Play.WithBarracks(860, 440);
        Assert.True(Play.Shown("CreateTank"));
        // The team is set on the barracks before the press; the tank takes its team from the
        // barracks.
        Play.Health("Barracks(Clone)").currentTeam = 2;
        // The tank appears 30 below the barracks in z, and 440 - 30 = 410.
        Assert.Contains("Tank(Clone) (-100.00, 0.00, -130.00)", Play.Then("press CreateTank\nshow"));
        Assert.Equal(410, Play.Minerals);
        Assert.Equal(2, Play.Health("Tank(Clone)").currentTeam);

        // With the tank selected beside it, the tank still comes from the barracks.
        Assert.Equal(2, Play.Lines(Play.Then("shiftclick 860 410\npress CreateTank\nshow"), "Tank(Clone) (-100.00, 0.00, -130.00)"));
        Assert.Equal(380, Play.Minerals);
    }
}
