/*
 * Drives the bus through its stops with typed commands and judges the passengers by the lines each
 * show prints: where they stand, how deep they are nested, and whether they are inactive or gone.
 * Board and Drop are reusable command blocks, and tests that repeat them move the bus back to z 0
 * first.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Game;

public class BusStopTests
{
    /// <summary>
    /// Route boards at the pick stop and waits 5.2 s, longer than the 5.12 s after which the first
    /// test finds all six passengers seated.
    /// </summary>
    const string Board = "enter Bus PickStop\nwait 5.2\nexit Bus PickStop", Route = ToGamePlay + "\n" + Board;
    const string Drop = "move Bus 0 0 100\nenter Bus DropStop\nwait 6.1";
    static readonly string[] Seats = { "(-1, 0, -2)", "(1, 0, -2)", "(-1, 0, -3)", "(1, 0, -3)", "(-1, 0, -4)", "(1, 0, -4)" };
    /// <summary>
    /// Indented four spaces, a level deeper than the two-space lines Off keeps; passenger i stands
    /// at z i with physics switched back on.
    /// </summary>
    static readonly string[] OnTheirSpots = Enumerable.Range(0, 3).Select(i => $"    Passenger{i + 1} (8, 0, {i}): PassengerController, "
        + "Rigidbody isKinematic=False useGravity=True, BoxCollider isTrigger=False enabled=True").ToArray();
    /// <summary>
    /// Six passengers at z 102, two past the bus that Drop stops at z 100.
    /// </summary>
    static readonly string[] AllSixOff = Enumerable.Repeat("  (8, 0, 102)", 6).ToArray();

    [Fact]
    public void ThePickStopClonesThreePassengersAndAllSixWalkInThenSit()
    {
        // At time scale 1 a 0.02 s wait is one frame, so the clones are caught where they appear,
        // before they walk.
        string output = new Game().Start(ToGamePlay, "enter Bus PickStop", "wait 0.02", "show", "wait 4.8", "show", "wait 0.3", "show");
        Assert.Equal(new[] { "(6, 0, 2)", "(7, 0, 4)", "(8, 0, 6)" }, Passengers(output, 0).Where(p => p.Contains("(Clone)")).Select(Position));
        Assert.Equal(Enumerable.Repeat("(0, 0, -1)", 6), Passengers(output, 1).Select(Position));
        Assert.Equal(Seats, Passengers(output, 2).Select(Position));
        Assert.All(Passengers(output, 2), p => Assert.StartsWith("  Passenger", p));
    }

    [Fact]
    public void TheDropStopUnloadsThePassengersTheBusLeftThePickStopWithPastAMidStop()
    {
        // MidStop is left the moment it is entered, so the six boarded passengers ride on; after
        // 5.9 s they stand off the bus, and 0.2 s later all six are inactive.
        string output = new Game().Start(Route, "move Bus 0 0 50", "enter Bus MidStop", "exit Bus MidStop",
            "move Bus 0 0 100", "enter Bus DropStop", "wait 5.9", "show", "wait 0.2", "show");
        Assert.Equal(AllSixOff, Off(output, 0));
        Assert.Equal(6, Passengers(output, 1).Count(p => p.StartsWith("  P") && p.Contains("[inactive]")));
    }

    [Fact]
    public void AMidStopLetsThreeNewPassengersOutOfTheBusAndDestroysThem()
    {
        string output = new Game().Start(ToGamePlay, "move Bus 0 0 50", "enter Bus MidStop", "wait 6.9", "show", "wait 0.2", "show");
        Assert.Equal(Enumerable.Repeat("(8, 0, 52)", 3), Passengers(output, 0).Where(p => p.Contains("(Clone)")).Select(Position));
        Assert.DoesNotContain(Passengers(output, 1), p => p.Contains("(Clone)"));
    }

    [Fact]
    public void RestartPutsThePassengersBackOnTheirSpotsWhereTheyStand()
    {
        string output = new Game().Start(ToGamePlay, "enter Bus PickStop", "wait 5.2", "send GameController OnClickRestart", "wait 2",
            "send GameController OnClickRestart", "wait 0.1", "show");
        Assert.Equal(OnTheirSpots, Passengers(output, 0));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void AfterARestartTheRouteRunsAgainAndTheDropStopUnloadsOnceMore()
    {
        // Moving the bus back to z 0 lets the repeated Board and Drop cover the same distances as
        // the first time.
        string output = new Game().Start(Route, Drop, "exit Bus DropStop", "send GameController OnClickRestart", "wait 0.1",
            "move Bus 0 0 0", Board, Drop, "show");
        Assert.Equal(AllSixOff, Off(output, 0));
        Assert.DoesNotContain("Exception", output);
    }

    [Fact]
    public void NextLevelResetsHidesTheRouteAndPaysItsCash()
    {
        var game = new Game();
        string output = game.Start(Route, Drop, "send GameController OnClickNext", "wait 0.1", "show", "prefs");
        Assert.Equal(OnTheirSpots, Passengers(output, 0));
        Assert.False(Active(output, "PickStop") || Active(output, "DropStop"));
        Assert.Contains("TotalCash=100\n", output);
        // A second start in the same working folder reads the saved prefs, so the menu's total
        // shows the 100 that was paid.
        Assert.EndsWith("Text \"100\"", Shown(game.Start("show"), "TotalCash1")[0]);
    }

    /// <summary>Each passenger's line in the given show.</summary>
    static string[] Passengers(string output, int show) =>
        output.Split("> show")[show + 1].Split('\n').Where(l => l.Contains(": PassengerController")).ToArray();

    /// <summary>Where each passenger at the top of the given show stands, no longer under the bus.</summary>
    static string[] Off(string output, int show) => Passengers(output, show).Where(p => p.StartsWith("  P")).Select(p => p[..2] + Position(p)).ToArray();

    static string Position(string line) => Regex.Match(line, @"\(-?[\d.]+, -?[\d.]+, -?[\d.]+\)").Value;
}
