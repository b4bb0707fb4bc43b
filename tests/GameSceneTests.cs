/*
 * Checks the opening state, the camera rig's pan, turn and zoom, clicking and dragging to select,
 * right-click move orders and the escape menu. Each test scripts input through Play and reads the
 * shown text or the transforms back. Play.Start is called again to begin each camera check, so
 * each measurement is made on its own.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameSceneTests
{
    /// <summary>
    /// The rig is looked up by name on each read rather than kept, so it gives the rig present
    /// after each Play.Start.
    /// </summary>
    static Transform Rig => Play.Find("CameraRig").transform;

    [Fact]
    public void MineralsStartAt500WithTheBuildButtonsHiddenAndTheTimerCounts()
    {
        string screen = Play.Start("press Play\nwait 0.02\nshow");
        Assert.Contains("  text: MINERALS: 500", screen);
        Assert.All(new[] { "CreateEngineer", "CreateTank", "CreateBarracks", "CreateCommandCenter", "CreateResourceGen" },
            button => Assert.Null(Play.Find(button)));
        // The timer reads 00:03 after 3.02 s.
        Assert.Contains("  text: 00:03", Play.Then("wait 3\nshow"));
    }

    [Fact]
    public void CameraPansFasterWithShiftTurnsZoomsAndPickingFollowsIt()
    {
        Play.Start("press Play\nkey LeftShift W 1\nwait 2");
        float fast = Rig.position.z;
        Play.Start("press Play\nkey S LeftArrow 1\nwait 2");
        // Holding S and LeftArrow moves the rig back and left by more than 20 each. Forward with
        // Shift covers more than twice the slow distance back.
        Assert.True(Rig.position.z < -20 && Rig.position.x < -20 && fast > -2 * Rig.position.z);

        Play.Start("press Play\nkey Q 0.5\nwait 1");
        Assert.InRange(Rig.rotation.eulerAngles.y, 20, 30);
        Play.Then("key E 1\nwait 1");
        // From the 20° to 30° left by the half-second of Q, a second of E ends between 330° and
        // 340°, that is, -30° to -20°.
        Assert.InRange(Rig.rotation.eulerAngles.y, 330, 340);

        Play.Start("press Play\nkey R 0.1\nscroll -1\nwait 2");
        // R, then one scroll step down, puts the camera at local height 60.
        Assert.Equal(60, Play.Find("Main Camera").transform.localPosition.y, 0.5f);

        // With the rig 25 forward, the command structure at world z 0 lies under screen y 515.
        Play.Start("press Play\nkey W 1\nwait 2\nclick 760 515");
        // W moved the rig 25 forward, so 540 - 25 = 515 lands on the command structure, and the
        // click selects it.
        Assert.True(Play.Shown("CommandStructure/ProjectorObject"));
    }

    [Fact]
    public void ClickShiftClickAndDragSelectAndABareClickDeselects()
    {
        Play.Start("press Play\nwait 0.1\nclick 760 540");
        Assert.True(Play.Shown("CommandStructure/ProjectorObject"));
        Assert.True(Play.Shown("CreateEngineer"));
        Play.Then("press CreateEngineer\npress CreateEngineer\nclick 960 300");
        Assert.False(Play.Shown("CommandStructure/ProjectorObject"));
        Assert.False(Play.Shown("CreateEngineer"));

        Play.Then("click 760 510\nshiftclick 760 540");
        Assert.True(Play.Shown("CommandStructure/ProjectorObject"));
        Assert.True(Play.Shown("Builder(Clone)/ProjectorObject"));

        string held = Play.Then("click 960 300\ndown 700 480\nmove 820 520\nshow");
        // While the mouse is held, the selection box shows up as five rect lines with these
        // starts.
        Assert.Equal(5, held.Split('\n').Count(line => line.StartsWith("rect (x:700.00, y:560.00")
            || line.StartsWith("rect (x:818.00") || line.StartsWith("rect (x:700.00, y:598.00")));
        string selected = Play.Then("up 820 520\nshow");
        // The box from (700, 480) to (820, 520) holds both builders at (-200, -30) and selects
        // them, while the command structure, not in the box, is left out.
        Assert.Equal(2, selected.Split('\n').Count(line => line.StartsWith("Builder(Clone)/ProjectorObject")));
        Assert.DoesNotContain("CommandStructure/ProjectorObject", selected);
    }

    [Fact]
    public void SelectedUnitsGoToTheRightClickedPointAndStopThere()
    {
        Play.WithBuilder();
        string screen = Play.Then("press CreateEngineer\nclick 760 510\nrclick 700 400\nwait 15\nshow\nwait 1\nshow");
        // Of the two builders, the one selected goes to (700, 400), world (-260, -140), and is
        // still there a second later. The other stays at its spawn, so each position appears once
        // in each of the two shows.
        Assert.Equal(2, Play.Lines(screen, "Builder(Clone) (-260.00, 0.00, -140.00)"));
        Assert.Equal(2, Play.Lines(screen, "Builder(Clone) (-200.00, 0.00, -30.00)"));
    }

    [Fact]
    public void EscapeTogglesTheQuitButtonThatLoadsTheMenu()
    {
        // Each Escape is held for 0.02 s and toggles the quit button.
        Play.Start("press Play\nkey Escape 0.02");
        Assert.True(Play.Shown("QuitButton"));
        Play.Then("key Escape 0.02");
        Assert.False(Play.Shown("QuitButton"));
        Play.Then("key Escape 0.02\npress QuitButton");
        Assert.NotNull(Play.Find("Menu"));
    }
}
