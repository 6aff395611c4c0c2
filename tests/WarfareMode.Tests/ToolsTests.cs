/*
 * Calls support from the B tools menu, and Open sets all four call intervals to 0. The land call
 * brings an APC with an armed army crew and a driving task, and the air call brings a Strikeforce
 * with five hidden army peds. Other calls bring a Rhino or an airdrop Titan. Further tests check
 * that a repeated call soon after does nothing, and that reaching a crate gives ammo on the first
 * drop and a weapon on the next.
 */
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using Xunit;

public class ToolsTests
{
    static Host Open()
    {
        Host host = new Host();
        WM_menu_ui.callMissileInterval = WM_menu_ui.callApcInterval = WM_menu_ui.callTankInterval = WM_menu_ui.callAirdropInterval = 0;
        return host;
    }

    [Fact]
    public void BOpensTheToolsAndLandSupportBringsAnArmedArmyCrew()
    {
        Host host = Open();
        host.Press(Keys.B);
        Assert.True(WM_menu_ui.drawMenuTools);
        // Down, Enter opens the land category and Down, Enter calls the APC.
        host.Press(Keys.Down, Keys.Enter, Keys.Down, Keys.Enter);
        Vehicle apc = Host.Vehicles(VehicleHash.APC).Single();
        Assert.NotEmpty(apc.Occupants);
        Assert.All(apc.Occupants, p => Assert.Equal(WM.armyGroup, p.RelationshipGroup));
        Assert.All(apc.Occupants, p => Assert.NotEqual(WeaponHash.Unarmed, p.Weapons.Current.Hash));
        Assert.StartsWith("DriveTo", apc.Driver.Task.Last);
        host.NoException();
    }

    [Fact]
    public void EachCategorysCallBringsItsSupport()
    {
        Host host = Open();
        host.Press(Keys.B, Keys.Enter, Keys.Enter);
        Vehicle strikeforce = Host.Vehicles(VehicleHash.Strikeforce).Single();
        // The air call also places five army peds that are not visible.
        Assert.Equal(5, World.GetAllPeds().Count(p => !p.IsVisible && p.RelationshipGroup == WM.armyGroup));

        host.Press(Keys.Back, Keys.Down, Keys.Enter, Keys.Down, Keys.Down, Keys.Down, Keys.Enter);
        Assert.Single(Host.Vehicles(VehicleHash.Rhino));

        host.Press(Keys.Back, Keys.Down, Keys.Down, Keys.Enter, Keys.Enter);
        Assert.Single(Host.Vehicles(VehicleHash.Titan));
        host.NoException();
    }

    [Fact]
    public void ACallWithinItsCooldownDoesNothing()
    {
        Host host = Open();
        // The final Enter repeats the APC call at once, and the count shows it brought nothing.
        host.Press(Keys.B, Keys.Down, Keys.Enter, Keys.Down, Keys.Enter, Keys.Enter);
        Assert.Single(Host.Vehicles(VehicleHash.APC));
        // After 16 seconds the same call brings a second APC.
        host.Wait(16000);
        host.Press(Keys.Enter);
        Assert.Equal(2, Host.Vehicles(VehicleHash.APC).Length);
    }

    [Fact]
    public void AirdropsGiveTheirAmmoAndWeaponWhenTheCrateIsReached()
    {
        Host host = Open();
        Ped player = Game.Player.Character;
        player.Weapons.Give(WeaponHash.CarbineRifle, 100, true, true);
        host.Press(Keys.B, Keys.Down, Keys.Down, Keys.Enter, Keys.Enter);
        host.Wait(70000);
        // The crate is found by its model once the drop has had 70 seconds to land.
        player.Position = World.GetAllProps().Single(p => p.Model.ToString() == "prop_lev_crate_01").Position;
        host.Wait(500);
        Assert.True(player.Weapons.Current.Ammo > 100);
        int ammo = player.Weapons.Current.Ammo;
        // Picking up the crate removes it, and a second later the ammo has not risen again.
        Assert.Empty(World.GetAllProps());
        host.Wait(1000);
        Assert.Equal(ammo, player.Weapons.Current.Ammo);

        // After a further 25 seconds the next row's drop is called; reaching its crate adds a
        // weapon and shows a "FROM AIRDROP" line.
        host.Wait(25000);
        host.Press(Keys.Down, Keys.Enter);
        host.Wait(70000);
        player.Position = World.GetAllProps().Single(p => p.Model.ToString() == "prop_lev_crate_01").Position;
        host.Wait(500);
        Assert.Equal(2, player.Weapons.All.Count);
        Assert.Contains("FROM AIRDROP", host.Screen.Last());
        host.NoException();
    }
}
