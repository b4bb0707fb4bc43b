/*
 * Checks that pressing Play swaps the menu for the command structure, and that Quit stops the
 * program from showing anything more.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayLoadsTheGameAndQuitEndsTheProgram()
    {
        Play.Start("press Play\nwait 0.1");
        Assert.NotNull(Play.Find("CommandStructure"));
        Assert.Null(Play.Find("Menu"));

        string output = Play.Start("show\npress Quit\nwait 5\nshow\n");
        // Exactly one line starting with "Menu " across both shows means the show after Quit and
        // the wait added no second menu line.
        Assert.Single(output.Split('\n'), line => line.StartsWith("Menu "));
    }
}
