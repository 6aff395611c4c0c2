/*
 * Loads the mod with a stats file written before load and checks three things: the host creates 31
 * scripts, the file's lines after the first land in the stats fields in order, and a changed count
 * is written back within ten seconds.
 */
using System.IO;
using System.Linq;
using GTA;
using Xunit;

public class LoadTests
{
    [Fact]
    public void HostCreatesEveryScriptAndWM_dataLoadsThenSavesTheStats()
    {
        string[] saved = { "0", "7", "2", "45", "30", "100", "3", "4", "5" };
        Host host = new Host(() => File.WriteAllLines("scripts\\WarfareModeData.dwm", saved));
        // Cleared after load and before the first frame, so the asserted 7 can only come from the
        // file.
        WM_menu_ui.randomBecomesCount = 0;

        Assert.Equal(31, host.Domain.Scripts.Count);
        host.Wait(100);
        Assert.Equal(new[] { 7, 2, 45, 30, 100, 3, 4, 5 }, new[] { WM_menu_ui.randomBecomesCount, WM_menu_ui.playingTimeHours,
            WM_menu_ui.playingTimeMinutes, WM_menu_ui.matchmakingExp, WM_menu_ui.matchmakingExpMax, WM_menu_ui.matchmakingLevel,
            WM_menu_ui.matchmakingMatchesLost, WM_menu_ui.matchmakingMatchesWon });

        WM_menu_ui.randomBecomesCount = 8;
        host.Wait(10000);
        Assert.Equal("8", File.ReadAllLines("scripts\\WarfareModeData.dwm")[1]);
        host.NoException();
    }
}
