/*
 * Builds a six-soldier squad through PLAY and SQUAD CREATOR and checks each deploy type: on foot,
 * in a Barracks truck, or dropped by parachute from a Titan. Deploy first pins every static squad
 * cursor to 1 so the same presses select the same rows. The number of Rights then picks the deploy
 * type counted from NEAR.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using Xunit;

public class SquadTests
{
    /// <summary>PLAY → SQUAD CREATOR, MEMBERS 6, the deploy type that many Rights from NEAR, DEPLOY.</summary>
    static Host Deploy(int deployType)
    {
        Host host = new Host();
        WM_menu_ui.selectedSquad = WM_menu_ui.selectedSquadFromDown = WM_menu_ui.selectedSquadSpawn = WM_menu_ui.selectedSquadMembers = WM_menu_ui.selectedSquadMove = 1;
        host.Press(Keys.F6, Keys.Enter, Keys.Up, Keys.Up, Keys.Enter);
        // These two Rights set MEMBERS to 6, which the "6 SOLDIERS" text later confirms.
        host.Press(Keys.Up, Keys.Up, Keys.Right, Keys.Right, Keys.Up);
        for (int i = 0; i < deployType; i++) host.Press(Keys.Right);
        host.Press(Keys.Down, Keys.Down, Keys.Down, Keys.Right, Keys.Enter);
        return host;
    }

    /// <summary>
    /// The squad is found by its group; with the mode left off no other army peds spawn.
    /// </summary>
    static Ped[] Squad() => World.GetAllPeds().Where(p => p.RelationshipGroup == WM.armyGroup).ToArray();

    [Fact]
    public void DeployedSquadIsArmedMarinesWithABlipEach()
    {
        Host host = Deploy(0);
        // Deploying is confirmed on screen together with the member count.
        Assert.Contains("YOUR SQUAD SUCCESSFULLY DEPLOYED", host.Screen);
        Assert.Contains("6 SOLDIERS", host.Screen);
        host.Wait(15000);
        Ped[] squad = Squad();
        Assert.Equal(6, squad.Length);
        Assert.All(squad, p => Assert.Equal("s_m_y_marine_03", p.Model.ToString()));
        Assert.All(squad, p => Assert.NotEqual(WeaponHash.Unarmed, p.Weapons.Current.Hash));
        Assert.All(squad, p => Assert.False(p.IsInVehicle()));
        // Soldiers on foot are last given a run task, and each carries a green blip.
        Assert.All(squad, p => Assert.StartsWith("RunTo", p.Task.Last));
        Assert.Equal(6, World.Blips.Count(b => b.Color == BlipColor.Green));
        // The on-foot type brings no vehicle at all.
        Assert.Empty(World.GetAllVehicles());
        host.NoException();
    }

    [Fact]
    public void TruckSeatsTheSquadInABarracksAndParachuteDropsItFromATitan()
    {
        Host host = Deploy(1);
        host.Wait(15000);
        Assert.Equal("TRUCK", WM_menu_ui.selectedSquadSpawnText);
        Ped[] squad = Squad();
        Assert.Equal(6, squad.Length);
        // With the truck type every member is seated in a Barracks after 15 seconds.
        Assert.All(squad, p => Assert.Equal(VehicleHash.Barracks, (VehicleHash)p.CurrentVehicle.Model.Hash));

        // A new Host resets the world, so the only vehicle is the Titan carrying all six.
        host = Deploy(2);
        Vehicle titan = World.GetAllVehicles().Single();
        Assert.Equal(VehicleHash.Titan, (VehicleHash)titan.Model.Hash);
        Assert.Equal(6, titan.Occupants.Count());
        host.Wait(15000);
        squad = Squad();
        Assert.Equal(6, squad.Length);
        Assert.All(squad, p => Assert.False(p.IsInVehicle()));
        // After 15 seconds all six are out of the Titan and their last task is a parachute drop.
        Assert.All(squad, p => Assert.StartsWith("ParachuteTo", p.Task.Last));
        host.NoException();
    }
}
