/*
 * Runs the menu by sending methods to its objects and checks panels, toggles, stored prefs and
 * printed platform calls. Several tests reuse one Game, so a later start reads what an earlier one
 * saved in the shared folder.
 */
using System.Linq;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void OpeningShowsTheMenuAloneWithStoredTogglesAndUnfreezesTime()
    {
        // ShowQuit freezes time first, so the printed time scale of 1 shows that Start sets it
        // again.
        string output = new Game().Start("send Menu ShowQuit", "send Menu Start", "show");
        Assert.True(Active(output, "MenuPanel"));
        Assert.DoesNotContain(new[] { "LevelSelectionPanel", "QuitPanel", "LoadingPanel", "StorePanel", "SettingPanel" }, p => Active(output, p));
        Assert.EndsWith("Image MusicOn", Shown(output, "MusicButton")[0]);
        Assert.EndsWith("Image SoundOn", Shown(output, "SoundButton")[0]);
        Assert.EndsWith("Text \"0\"", Shown(output, "TotalCash1")[0]);
        Assert.EndsWith("Text \"0\"", Shown(output, "TotalCash2")[0]);
        Assert.EndsWith("AudioSource playing", Shown(output, "BackgroundMusic")[0]);
        Assert.Contains("Time.timeScale 1, Screen.sleepTimeout -1", output);
    }

    [Fact]
    public void ThePrivacyCallRepeatsUntilAnsweredAndItsObjectOutlivesTheMenu()
    {
        var game = new Game();
        // The first start prints the privacy call, and the second, which answers it, still prints
        // it; the third start prints it no more.
        Assert.Contains("Android: DiYiCiYinSi()", game.Start());
        Assert.Contains("Android: DiYiCiYinSi()", game.Start("send yszc DiYiCiYinSi"));
        string output = game.Start(ToGamePlay, "show");
        Assert.DoesNotContain("Android: DiYiCiYinSi()", output);
        Assert.True(Active(output, "yszc") && Active(output, "Bus"));
    }

    [Fact]
    public void PlayLoadsThenOpensTheStore()
    {
        // The store opens on its own 1.6 s after Play, with the menu, dialogue and loading panels
        // hidden.
        string output = new Game().Start("send Menu OnclickPlay", "show", "wait 1.6", "show");
        Assert.Contains("Android: chaping()", output);
        Assert.True(Active(output, "LoadingPanel"));
        Assert.EndsWith("AudioSource paused", Shown(output, "BackgroundMusic")[0]);
        Assert.True(Active(output, "StorePanel", 1) && Active(output, "StoreElements", 1));
        Assert.False(Active(output, "MenuElements", 1) || Active(output, "DialoguePanel", 1) || Active(output, "LoadingPanel", 1));
    }

    [Fact]
    public void AddCashShowsTheVideoOfferAndCancelHidesIt()
    {
        string output = new Game().Start("send Menu Store", "send Menu OnClickAddCash", "show", "send Menu OnClickCancel", "show");
        Assert.True(Active(output, "WatchVideo", 0));
        Assert.False(Active(output, "WatchVideo", 1));
    }

    [Fact]
    public void SettingsTogglesFlipAndAreKeptForTheNextStart()
    {
        var game = new Game();
        // Sound is flipped twice and so ends on, while Music is flipped once and ends off; a fresh
        // start shows both the same way again.
        string output = game.Start("send Menu OnClickSetting", "send Menu OnClickMusic", "send Menu OnClickSound", "send Menu OnClickSound", "show");
        Assert.Contains("Android: chaping()", output);
        Assert.True(Active(output, "SettingPanel"));
        foreach (string shown in new[] { output, game.Start("show") })
        {
            Assert.EndsWith("Image MusicOff", Shown(shown, "MusicButton")[0]);
            Assert.EndsWith("Image SoundOn", Shown(shown, "SoundButton")[0]);
        }
    }

    [Fact]
    public void TheQuitPromptFreezesTimeUntilNoAndYesEndsTheProgram()
    {
        string output = new Game().Start("send Menu ShowQuit", "show", "send Menu OnClickNO", "show", "send Menu ShowQuit", "send Menu OnClickYES", "show");
        Assert.True(Active(output, "QuitPanel", 0) && Active(output, "MenuPanel", 1));
        Assert.False(Active(output, "MenuPanel", 0) || Active(output, "QuitPanel", 1));
        // Three shows are sent but exactly two time-scale values are expected, 0 then 1, so the
        // show after YES prints no such line; Split(' ', ',')[1] takes the value between the name
        // and its comma.
        Assert.Equal(new[] { "0", "1" }, Shown(output, "Time.timeScale").Select(l => l.Split(' ', ',')[1]));
    }

    [Fact]
    public void RateUsAndMoreGamesOpenTheStorePage()
    {
        string output = new Game().Start("send Menu OnClickRateUs", "send Menu OnClickMoreGames");
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", output);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Studio", output);
    }

    [Fact]
    public void LevelSelectionStoresTheTypedLevelAndLoadsGamePlay()
    {
        // The input starts at 1; at 3.9 s the loading panel is still up, and by 4.1 s the gameplay
        // scene holds the bus, which only the last show prints.
        string output = new Game().Start("send Menu ShowLevelSelection", "show", "send Menu onClickBack", "show",
            "send Menu ShowLevelSelection", "type LevelInput 3", "send Menu OnClickNext", "wait 3.9", "show", "prefs", "wait 0.2", "show");
        Assert.EndsWith("InputField \"1\"", Shown(output, "LevelInput")[0]);
        Assert.True(Active(output, "LevelSelectionPanel", 0) && Active(output, "MenuPanel", 1) && Active(output, "LoadingPanel", 2));
        Assert.Contains("CurrentLevel=3", output);
        Assert.Single(Shown(output, "Bus"));
    }

    [Fact]
    public void AnEmptyOrWordLevelIsLoggedAndNothingIsStored()
    {
        // Neither an empty level nor a word passes parsing, so the stored level stays 1 and the
        // selection panel stays open.
        string output = new Game().Start("send Menu ShowLevelSelection", "type LevelInput", "send Menu OnClickNext",
            "type LevelInput three", "send Menu OnClickNext", "wait 4.1", "show", "prefs");
        Assert.Contains("FormatException: The input string '' was not in a correct format.", output);
        Assert.Contains("FormatException: The input string 'three' was not in a correct format.", output);
        Assert.Contains("CurrentLevel=1", output);
        Assert.True(Active(output, "LevelSelectionPanel"));
    }

    [Fact]
    public void LoadingBackShowsTheMenuAfterTwoSecondsOfRunningTime()
    {
        // While ShowQuit holds time at 0, each frame lasts 0 s, so 2 s of waiting leaves Loading
        // Back unfinished; once NO restarts time, 2.1 s is enough.
        string output = new Game().Start("send Menu ShowQuit", "send Menu Loading Back", "wait 2", "show",
            "send Menu OnClickNO", "send Menu Loading Back", "wait 2.1", "show");
        Assert.True(Active(output, "LoadingPanel", 0) && Active(output, "MenuPanel", 1));
        Assert.Contains("\nBack\n", output);
    }

    [Fact]
    public void AndroidCallsReachTheActivity()
    {
        string output = new Game().Start("send Menu quitGame", "send Menu moreGame", "send Menu YinSi");
        Assert.Contains("Android: quitGame()\n> send Menu moreGame\nAndroid: moreGame()\n> send Menu YinSi\nAndroid: yinsi()", output);
    }

    [Fact]
    public void NativeAdRollsHitOnlyWhenTheComponentIsArmed()
    {
        string[] componentRolls = Enumerable.Repeat("send YuanSheng YuanShengGame", 40).ToArray();
        // Unarmed, all 40 component rolls print one and the same result line.
        Assert.Equal(new[] { "未触发原生!" }, Results(new Game().Start(componentRolls), componentRolls[0]).Distinct());
        string output = new Game().Start(new[] { "send YuanSheng PanDuanYuanShengBool" }.Concat(componentRolls)
            .Concat(Enumerable.Repeat("send Menu YuanSheng", 40)).ToArray());
        foreach (string roll in new[] { componentRolls[0], "send Menu YuanSheng" })
        {
            // Sorting by length fixes the order of the two distinct results, whatever order the
            // rolls produced them in.
            Assert.Equal(new[] { "未触发原生!", "触发原生!" }, Results(output, roll).Distinct().OrderByDescending(r => r.Length));
        }
    }

    /// <summary>The line printed after each run of the command.</summary>
    static string[] Results(string output, string command)
    {
        string[] lines = output.Split('\n');
        // Skip(1) shifts the lines so that index i points at the line before each candidate; for
        // "> send X", "a", "> send X", "b" the result is "a", "b".
        return lines.Skip(1).Where((line, i) => lines[i] == "> " + command).ToArray();
    }
}
