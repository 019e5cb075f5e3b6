/*
 * Plays the driver's boarding cutscene and a car meeting the bus, reading animator triggers,
 * active flags, physics settings and the fade's printed alpha values from successive shows.
 */
using System.Globalization;
using System.Linq;
using Xunit;
using static Game;

public class CutsceneAndTrafficTests
{
    [Fact]
    public void TheDriverBoardsBehindAFadeThatRisesAndFallsBack()
    {
        // Shown("Driver") matches only lines that start with "Driver ", so SeatedDriver and
        // DriverPoint lines are never counted among the driver's.
        string output = new Game().Start(ToGamePlay, "wait 1", "show", "enter Driver DriverPoint", "wait 1.1", "show", "wait 3.9", "show", "wait 4", "show");
        Assert.False(Active(output, "ButtonCanvas"));
        Assert.EndsWith("Animator Walking=trigger", Shown(output, "Driver")[0]);
        Assert.EndsWith("Animator Walking=trigger DoorOpen=trigger", Shown(output, "Driver")[1]);
        Assert.EndsWith("Animator DoorOpen=trigger", Shown(output, "BusDoor")[1]);
        Assert.True(Active(output, "SeatedDriver", 2));
        Assert.False(Active(output, "Driver", 2));
        Assert.EndsWith("Animator isTrue=False", Shown(output, "FadeCanvas")[2]);
        // Each fade step prints its alpha after a fixed prefix; the rising run must never drop and
        // must end near 0.75, and the falling run must never rise and must end near 0.
        float[] rising = Alphas(output, "TrueIsFade + _alphaTrue"), falling = Alphas(output, "FalseIsFade + _alphaFalse");
        Assert.Equal(rising.OrderBy(a => a), rising);
        Assert.InRange(rising.Last(), 0.74f, 0.76f);
        Assert.Equal(falling.OrderByDescending(a => a), falling);
        Assert.InRange(falling.Last(), 0f, 0.004f);
    }

    [Fact]
    public void TrafficStopsBehindTheBusAndDrivesOnHalfASecondAfter()
    {
        // The car is still where the first show found it 0.4 s after leaving the bus, and by 0.6 s
        // it has moved and its wheels spin again.
        string output = new Game().Start(ToGamePlay, "wait 1", "show", "enter Car Bus", "wait 1", "show", "exit Car Bus", "wait 0.4", "show", "wait 0.2", "show");
        string[] car = Shown(output, "Car"), wheel = Shown(output, "Wheel1");
        Assert.Equal(car[0].Split(':')[0], car[2].Split(':')[0]);
        Assert.All(new[] { car[1], car[2] }, c => Assert.Contains("isKinematic=True", c));
        Assert.All(new[] { wheel[1], wheel[2] }, w => Assert.EndsWith("WheelRotation (disabled)", w));
        Assert.NotEqual(car[0].Split(':')[0], car[3].Split(':')[0]);
        Assert.Contains("isKinematic=False", car[3]);
        Assert.DoesNotContain("rotation", car[3]);
        Assert.NotEqual(wheel[2].Split(':')[0], wheel[3].Split(':')[0]);
        Assert.EndsWith("WheelRotation", wheel[3]);
    }

    /// <summary>
    /// Parses what follows the prefix with the invariant culture, so a decimal point reads the same
    /// on any machine.
    /// </summary>
    static float[] Alphas(string output, string prefix) => output.Split('\n').Where(l => l.StartsWith(prefix))
        .Select(l => float.Parse(l[prefix.Length..], CultureInfo.InvariantCulture)).ToArray();
}
