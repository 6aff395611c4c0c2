/*
 * Exercises the F6 main menu through keypresses: opening it takes player control and leaving it
 * gives control back. Further tests cover the settings toggles, turning warfare mode on and off
 * with its effect on the world, and the guards that keep random scenario and matchmaking apart.
 * The warning after a script abort and the O-key cursor overlay are also covered. Each test builds
 * a fresh Host, so the static menu state starts closed.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;

public class MenuTests
{
    [Fact]
    public void F6OpensTheMainMenuAndExitGivesControlBack()
    {
        Host host = new Host();
        host.Press(Keys.F6);
        Assert.Subset(host.Screen.ToHashSet(), new[] { "PLAY", "SETTINGS", "EXIT", "STATS", "COUNT OF BECOMES", "PLAYING TIME", "NEWS AND UPDATES" }.ToHashSet());
        Assert.False(Game.Player.CanControlCharacter);

        // Two Rights move from PLAY to EXIT; the B tools hint is drawn only once the menu is
        // closed.
        host.Press(Keys.Right, Keys.Right, Keys.Enter);
        Assert.True(Game.Player.CanControlCharacter);
        Assert.DoesNotContain("PLAY", host.Screen);
        Assert.Contains("PRESS B TO OPEN WARFARE MODE TOOLS", host.Screen);

        // F6 reopens the menu after EXIT, so leaving it does not lock it.
        host.Press(Keys.F6);
        Assert.Contains("PLAY", host.Screen);
    }

    [Fact]
    public void SettingsToggleOptimizedSpawnAndCameraShake()
    {
        Host host = new Host();
        // Set explicitly because the host leaves this static switch untouched, and the CAMERA
        // SHAKE row would otherwise depend on an earlier test.
        WM.disableCameraExplosionShake = false;
        host.Press(Keys.F6, Keys.Right, Keys.Enter);
        // SkipWhile anchors on the row label, so the check doesn't depend on what is drawn above
        // it.
        Assert.Equal(new[] { "OPTIMIZED SPAWN", "YES", "CAMERA SHAKE", "YES" }, host.Screen.SkipWhile(t => t != "OPTIMIZED SPAWN").Take(4));

        host.Press(Keys.Enter);
        Assert.False(WM.optimizedSpawnMode);
        Assert.Equal(new[] { "OPTIMIZED SPAWN", "NOT" }, host.Screen.SkipWhile(t => t != "OPTIMIZED SPAWN").Take(2));

        host.Press(Keys.Up, Keys.Enter);
        Assert.True(WM.disableCameraExplosionShake);
        // Turning the shake off must also zero the gameplay camera's shake amplitude, not only
        // flip the flag.
        Assert.Equal(0f, GameplayCamera.ShakeAmplitude);

        host.Press(Keys.Back);
        Assert.DoesNotContain("OPTIMIZED SPAWN", host.Screen);
    }

    [Fact]
    public void WarfareModeEmptiesTheWorldSetsTheSidesAndCountsPlayingTime()
    {
        Host host = new Host();
        WM_menu_ui.playingTimer = 0;
        WM_menu_ui.playingTimeHours = WM_menu_ui.playingTimeMinutes = 0;
        // A ped and a car that enabling the mode must delete, while the player and the vehicle the
        // player drives must survive.
        Ped bystander = World.CreatePed("a_m_y_hipster_01", new Vector3(5f, 5f, 0f));
        Vehicle parked = World.CreateVehicle(VehicleHash.Felon, new Vector3(9f, 9f, 0f));
        Vehicle own = World.CreateVehicle(VehicleHash.Granger, Vector3.Zero);
        Game.Player.Character.SetIntoVehicle(own, VehicleSeat.Driver);
        Game.Player.WantedLevel = 3;

        host.Press(Keys.F6, Keys.Enter, Keys.Enter);
        Assert.True(WM.modEnabled);
        Assert.False(bystander.Exists() || parked.Exists());
        Assert.True(Game.Player.Character.Exists());
        Assert.Equal(own, Game.Player.Character.CurrentVehicle);
        Assert.Equal(0, Game.Player.WantedLevel);
        Assert.Equal(0, Game.MaxWantedLevel);
        // The mode also switches off random cops and trains through native calls, which the stub
        // records as text.
        Assert.Contains(Function.Calls, c => c == "SET_CREATE_RANDOM_COPS False");
        Assert.Contains(Function.Calls, c => c == "SET_RANDOM_TRAINS False");
        Assert.Equal(new[] { "WARFARE MODE", "YES" }, host.Screen.SkipWhile(t => t != "WARFARE MODE").Take(2));
        int player = Game.Player.Character.RelationshipGroup;
        Assert.Equal(Relationship.Companion, World.GetRelationshipBetweenGroups(player, WM.armyGroup));
        Assert.Equal(Relationship.Hate, World.GetRelationshipBetweenGroups(player, WM.banditsGroup));
        Assert.Equal(Relationship.Hate, World.GetRelationshipBetweenGroups(WM.armyGroup, WM.banditsGroup));

        // 121 seconds of game time pass the two-minute mark, and the screen shows the total as
        // hours and minutes.
        host.Wait(121000);
        Assert.Contains("0 HOURS 2 MINUTES", host.Screen);

        // Enter on the same WARFARE MODE row turns the mode off, restoring a wanted cap of 5 and
        // random cops.
        host.Press(Keys.Enter);
        Assert.False(WM.modEnabled);
        Assert.Equal(5, Game.MaxWantedLevel);
        Assert.Equal("SET_CREATE_RANDOM_COPS True", Function.Calls.Last(c => c.StartsWith("SET_CREATE_RANDOM_COPS")));
        host.NoException();
    }

    [Fact]
    public void RandomScenarioNeedsTheModeOnAndMatchmakingNeedsItOff()
    {
        Host host = new Host();
        // The Tick handler count is taken first so the test can see that a refused random scenario
        // leaves no handler behind.
        int handlers = Host.Handlers(host.Domain.Get("WM_menu_ui"));
        host.Press(Keys.F6, Keys.Enter, Keys.Up, Keys.Enter);
        Assert.Contains("YOU CAN BECOME AS RANDOM SCENARIO ONLY IF WARFARE MODE ENABLED", host.Screen);
        Assert.False(WM.becomeInRandomScenario);
        Assert.Equal("player_zero", Game.Player.Character.Model.ToString());
        Assert.Empty(World.GetAllVehicles());
        host.Wait(3000);
        // No abort warning may appear, which would show if a script had stopped after the refusal.
        Assert.DoesNotContain("WARNING", host.Screen);
        Assert.Equal(handlers, Host.Handlers(host.Domain.Get("WM_menu_ui")));

        // Set directly rather than through the menu; two more Ups from RANDOM SCENARIO reach
        // MATCHMAKING, which must refuse while the mode is on.
        WM.modEnabled = true;
        host.Press(Keys.Up, Keys.Up, Keys.Enter);
        Assert.Contains("YOU CAN USE MATCHMAKING ONLY IF WARFARE MODE DISABLED", host.Screen);
        Assert.False(WM_menu_ui.drawMatch);
    }

    [Fact]
    public void AnAbortedScriptIsWarnedOfOnTheNextFrame()
    {
        Host host = new Host();
        host.Domain.Abort(host.Domain.Get("WM_cursor"));
        // Only 40 ms pass, so the abort warning must appear within the next ticks.
        host.Wait(40);
        Assert.Contains("SOME SCRIPTS HAVE BEEN ABORTED YOU SHOULD RELOAD THEM VIA THE SCRIPT HOOK CONSOLE", host.Screen);
    }

    [Fact]
    public void OTogglesTheCursorOverlay()
    {
        Host host = new Host();
        // Cleared first because the flag is static; the first O must then draw the cursor texture,
        // two rectangles and a coordinate text starting "{X=".
        WM_cursor.drawCursor = false;
        host.Press(Keys.O);
        Assert.Equal("Cursor ~g~enabled", UI.Notifications.Last());
        Assert.Contains(UI.Drawn, d => d.StartsWith(@"texture scripts\Warfare Mode\Cursor_01.png"));
        Assert.Equal(2, UI.Drawn.Count(d => d.StartsWith("rect ")));
        Assert.Contains(host.Screen, t => t.StartsWith("{X="));

        host.Press(Keys.O);
        Assert.Equal("Cursor ~r~disabled", UI.Notifications.Last());
        // The second O removes every texture draw.
        Assert.DoesNotContain(UI.Drawn, d => d.StartsWith("texture"));
    }
}
