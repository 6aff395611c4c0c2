/*
 * Drives a zone-control match through the menu and checks its outcome. Standing at the first zone
 * wins and staying away loses, and each result raises exactly one of the won or lost counters and
 * shows its banner. A further test checks that opening matchmaking with experience above the bar's
 * maximum raises the level.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using Xunit;

public class MatchTests
{
    /// <summary>PLAY → MATCHMAKING → START MATCH with 1 minute, then until the match is counted.</summary>
    static bool PlayMatch(bool standInTheZone)
    {
        Host host = new Host();
        int won = WM_menu_ui.matchmakingMatchesWon, lost = WM_menu_ui.matchmakingMatchesLost;
        // Menu cursors are static and carry over from earlier tests, so they are pinned to 1 so
        // that the key sequence lands on the same rows; 60 makes a one-minute match.
        WM_menu_ui.selectedMatch = WM_menu_ui.selectedMatchFromDown = WM_menu_ui.selectedMatchTime = 1;
        WM_menu_ui.selectedMatchTimeText = 60;
        host.Press(Keys.F6, Keys.Enter, Keys.Up, Keys.Up, Keys.Up, Keys.Enter, Keys.Right, Keys.Enter);
        Assert.True(WM_zoneControl.start);
        host.Wait(20000);
        // The player's side is three companions besides the player against seven enemies, with one
        // blip on the first zone.
        Assert.Equal(3, World.GetAllPeds().Count(p => p.RelationshipGroup == WM_zoneControl.playerTeam && p != Game.Player.Character));
        Assert.Equal(7, World.GetAllPeds().Count(p => p.RelationshipGroup == WM_zoneControl.enemyTeam));
        Assert.Equal(WM_zoneControl.zoneLocation1, World.Blips.Single().Position);
        if (standInTheZone) Game.Player.Character.Position = WM_zoneControl.zoneLocation1;

        // Polls once a second for up to 120 seconds and stops as soon as either counter moves, so
        // a slower finish still counts.
        for (int i = 0; i < 120 && WM_menu_ui.matchmakingMatchesWon == won && WM_menu_ui.matchmakingMatchesLost == lost; i++) host.Wait(1000);
        bool isWon = WM_menu_ui.matchmakingMatchesWon == won + 1;
        Assert.Equal(isWon ? lost : lost + 1, WM_menu_ui.matchmakingMatchesLost);
        Assert.Contains(isWon ? "YOU WON" : "YOU LOST", host.Screen);
        // After the result, the match screen must come back on its own.
        host.Wait(15000);
        Assert.True(WM_menu_ui.drawMatch);
        host.NoException();
        return isWon;
    }

    [Fact]
    public void StandingInTheZoneWinsTheMatch() => Assert.True(PlayMatch(true));

    [Fact]
    public void StayingAwayFromTheZoneLosesTheMatch() => Assert.False(PlayMatch(false));

    [Fact]
    public void AFullExperienceBarRaisesTheLevelOnTheMatchScreen()
    {
        Host host = new Host();
        WM_menu_ui.matchmakingLevel = 1;
        WM_menu_ui.matchmakingExp = 60;
        WM_menu_ui.matchmakingExpMax = 50;
        host.Press(Keys.F6, Keys.Enter, Keys.Up, Keys.Up, Keys.Up, Keys.Enter);
        // Traced: 60 experience against a maximum of 50 leaves 10 at level 2, and the maximum
        // grows from 50 to 75, shown as "10 OF 75".
        Assert.Equal(new[] { 2, 10, 75 }, new[] { WM_menu_ui.matchmakingLevel, WM_menu_ui.matchmakingExp, WM_menu_ui.matchmakingExpMax });
        Assert.Contains("10 OF 75", host.Screen);
    }
}
