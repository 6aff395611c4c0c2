/*
 * Checks scenario starts through two routes: PLAY's random scenario while the mode is on, and
 * numbered items of the tools menu's scenario selector. Each start must turn the player into a
 * marine. Item 4 seats the player and an armed army gunner in the rear of an army-flown
 * Annihilator. Item 8 keeps the player from ragdolling until the Titan is more than 10 units away.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using Xunit;

public class ScenarioTests
{
    [Fact]
    public void PlayRandomScenarioPutsThePlayerIntoAScenarioAsAMarine()
    {
        Host host = new Host();
        WM_menu_ui.randomBecomesCount = 0;
        // F6, Enter, Enter turns warfare mode on, and Up, Enter then starts the random scenario,
        // which needs the mode on.
        host.Press(Keys.F6, Keys.Enter, Keys.Enter, Keys.Up, Keys.Enter);
        Assert.False(WM_menu_ui.drawMenu);
        // Each random scenario adds one to the becomes count.
        Assert.Equal(1, WM_menu_ui.randomBecomesCount);

        Ped player = Game.Player.Character;
        Assert.Equal("s_m_y_marine_03", player.Model.ToString());
        // Either the scenario puts the player in a vehicle or it gives a parachute, so both are
        // accepted.
        Assert.True(player.IsInVehicle() || player.Weapons.HasWeapon(WeaponHash.Parachute));
        Assert.False(WM.becomeInRandomScenario);
        // The scenario clears its own flag and leaves the screen faded back in.
        Assert.False(Game.IsScreenFadedOut);
        host.NoException();
    }

    [Fact]
    public void ScenarioSelectorItem4SeatsThePlayerAndAGunnerInTheAnnihilatorsRearSeats()
    {
        Host host = new Host();
        WM.modEnabled = true;
        // B opens the tools, three Downs and two Enters reach the scenario selector, and three
        // more Downs select item 4.
        host.Press(Keys.B, Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.Enter, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);

        Ped player = Game.Player.Character;
        Assert.Equal("s_m_y_marine_03", player.Model.ToString());
        Vehicle helicopter = player.CurrentVehicle;
        Assert.Equal(VehicleHash.Annihilator, (VehicleHash)helicopter.Model.Hash);
        Assert.Contains(player.SeatIndex, new[] { VehicleSeat.LeftRear, VehicleSeat.RightRear });
        // The gunner sits in whichever rear seat the player did not take.
        Ped gunner = helicopter.GetPedOnSeat(player.SeatIndex == VehicleSeat.LeftRear ? VehicleSeat.RightRear : VehicleSeat.LeftRear);
        Assert.Equal(WM.armyGroup, gunner.RelationshipGroup);
        Assert.True(gunner.Weapons.HasWeapon(WeaponHash.CombatMG));
        Assert.Equal(WM.armyGroup, helicopter.Driver.RelationshipGroup);
        host.NoException();
    }

    [Fact]
    public void ScenarioSelectorItem8GivesThePlayerRagdollBackOnceTheTitanHasFlownOff()
    {
        Host host = new Host();
        WM.modEnabled = true;
        host.Press(Keys.B, Keys.Down, Keys.Down, Keys.Down, Keys.Enter, Keys.Enter);
        host.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
        Ped player = Game.Player.Character;
        Vehicle titan = Host.Vehicles(VehicleHash.Titan).Single();
        // The player cannot ragdoll while still aboard the Titan.
        Assert.False(player.CanRagdoll);

        host.Wait(10000);
        // Ten seconds later the Titan must be more than 10 units off and ragdoll restored.
        Assert.True(player.Position.DistanceTo(titan.Position) > 10f);
        Assert.True(player.CanRagdoll);
        host.NoException();
    }
}
