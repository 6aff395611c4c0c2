/*
 * Drives the WM_chances spawners by writing their public static chance fields through reflection,
 * then checks what each wave puts into the world. Quiet turns the mode on with every chance at 0
 * and pushes the WM_chances update timer far ahead, so only the chance a test sets can reach its
 * threshold. The tests cover how many vehicles one wave may bring and whether a wave's added Tick
 * handlers go once its aircraft are down. They also cover both sides spawning over time, nothing
 * spawning with the mode off, the optimized-spawn caps, a chance's threshold and reset, and pilots
 * being re-armed.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;

public class SpawnTests
{
    static void SetAllChances(int value)
    {
        // Selects every public static field whose name starts with "chance", so all spawners are
        // covered at once.
        foreach (FieldInfo field in typeof(WM_chances).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name.StartsWith("chance")))
            field.SetValue(null, value);
    }

    /// <summary>
    /// Counts only peds holding a weapon, which separates spawned fighters from unarmed peds of the
    /// same group.
    /// </summary>
    static Ped[] Armed(int group) => World.GetAllPeds().Where(p => p.RelationshipGroup == group && p.Weapons.Current.Hash != WeaponHash.Unarmed).ToArray();

    /// <summary>The mode on, and no rolls of WM_chances's own: only the chances a test sets spawn.</summary>
    static Host Quiet()
    {
        Host host = new Host();
        SetAllChances(0);
        WM.modEnabled = true;
        // The timer sits ten million ms past now, so the periodic roll never runs during a test.
        WM_chances.timerUpdate = Game.GameTime + 10000000;
        return host;
    }

    /// <summary>A wave a frame from the spawner of that chance; the vehicles each wave brought.</summary>
    static int[] Waves(Host host, string chance, int threshold, int waves)
    {
        int[] vehicles = new int[waves];
        for (int i = 0; i < waves; i++)
        {
            int before = World.GetAllVehicles().Length;
            // Writing the threshold fires one wave on the next tick; the spawner resets the
            // chance, so each pass brings a new wave.
            typeof(WM_chances).GetField(chance).SetValue(null, threshold);
            host.Wait(20);
            // Only vehicles that appeared during this pass count: for example, 5 before and 8
            // after gives 3.
            vehicles[i] = World.GetAllVehicles().Length - before;
        }
        return vehicles;
    }

    [Theory]
    [InlineData("chanceArmyLazers2", 75, 3)]
    [InlineData("chanceBanditsJeeps", 50, 2)]
    [InlineData("chanceBanditsJeeps2", 50, 2)]
    public void AWaveCanBringAsManyVehiclesAsItsCountRolls(string chance, int threshold, int most)
    {
        Host host = Quiet();
        // Over thirty waves, the largest count must equal the given number exactly, e.g. lazers at
        // 75 bring at most 3.
        Assert.Equal(most, Waves(host, chance, threshold, 30).Max());
    }

    [Theory]
    [InlineData("WM_spawn_army_soldiers", "chanceArmySoldiers", 50)]
    [InlineData("WM_spawn_army_helicopters", "chanceArmyHelicopters", 80)]
    [InlineData("WM_spawn_army_strikeforces", "chanceArmyStrikeforces", 90)]
    public void AWavesHandlersGoOnceMarkedAndDown(string script, string chance, int threshold)
    {
        Host host = Quiet();
        Script spawner = host.Domain.Get(script);
        int before = Host.Handlers(spawner);
        Waves(host, chance, threshold, 1);
        // Sending a wave adds handlers to the spawner's own Tick.
        Assert.True(Host.Handlers(spawner) > before);
        host.Wait(5000);
        // shot down: damaged, on the ground
        foreach (Vehicle v in World.GetAllVehicles())
        {
            // Health 500 at height 0 stands for shot down; a second later the added handlers must
            // be gone and every vehicle frozen.
            v.Health = 500;
            v.Position = new Vector3(v.Position.X, v.Position.Y, 0f);
        }
        host.Wait(1000);
        Assert.Equal(before, Host.Handlers(spawner));
        Assert.All(World.GetAllVehicles(), v => Assert.True(v.FreezePosition));
        host.NoException();
    }

    [Fact]
    public void BothSidesSpawnWhileTheModeIsOn()
    {
        Host host = new Host();
        SetAllChances(0);
        // Settings turns optimized spawn off, PLAY then WARFARE MODE turns the mode on, and Right,
        // Right, Enter leaves through EXIT.
        host.Press(Keys.F6, Keys.Right, Keys.Enter, Keys.Enter, Keys.Back, Keys.Left, Keys.Enter, Keys.Enter, Keys.Back, Keys.Right, Keys.Right, Keys.Enter);
        Assert.True(WM.modEnabled);
        Assert.False(WM.optimizedSpawnMode);

        // The test left every chance at 0, so everything found after four minutes came from the
        // WM_chances timed rolls.
        host.Wait(240000);
        Ped[] military = Armed(WM.armyGroup), bandits = Armed(WM.banditsGroup);
        Assert.Contains(military, p => p.Model.ToString() == "s_m_y_marine_03" && !p.IsInVehicle());
        Assert.Contains(bandits, p => p.Model.ToString().StartsWith("s_m_y_blackops_0") && !p.IsInVehicle());
        Assert.Contains(military, p => p.IsInVehicle() && p.CurrentVehicle.ClassType == VehicleClass.Helicopters && p.SeatIndex == VehicleSeat.Driver);
        Assert.Contains(military, p => p.IsInVehicle() && p.CurrentVehicle.ClassType == VehicleClass.Planes);
        Assert.Contains(bandits, p => p.IsInVehicle() && (VehicleHash)p.CurrentVehicle.Model.Hash == VehicleHash.Buzzard);
        Assert.Contains(bandits, p => p.IsInVehicle() && (VehicleHash)p.CurrentVehicle.Model.Hash == VehicleHash.Technical);
        Assert.Contains(World.GetAllProps(), p => p.Model.ToString() == "prop_conc_sacks");
        host.NoException();
    }

    [Fact]
    public void NothingSpawnsWithTheModeOff()
    {
        Host host = new Host();
        SetAllChances(100);
        host.Wait(5000);
        // With the mode off the world holds only the player, and a chance at 100 stays as set
        // instead of being reset.
        Assert.Equal(new Entity[] { Game.Player.Character }, World.Entities);
        Assert.Equal(100, WM_chances.chanceArmyLazers);
    }

    [Fact]
    public void OptimizedSpawnRollsNoMoreWhileTheWorldIsOverItsCaps()
    {
        Host host = new Host();
        SetAllChances(0);
        // 21 peds and 11 vehicles put the world over the optimized-spawn caps before the mode is
        // turned on.
        for (int i = 0; i < 21; i++) World.CreatePed("a_m_y_hipster_01", new Vector3(i, 0f, 0f));
        for (int i = 0; i < 11; i++) World.CreateVehicle(VehicleHash.Felon, new Vector3(i, 9f, 0f));
        int before = World.Entities.Count;
        WM.modEnabled = true;
        host.Wait(60000);
        // A minute later the count is unchanged, so no roll spawned while over the caps.
        Assert.Equal(before, World.Entities.Count);

        // Deleting the fillers brings the world back under the caps, and both sides must spawn
        // again.
        foreach (Entity filler in World.Entities.Where(e => e.Model.ToString() == "a_m_y_hipster_01" || e.Model.ToString() == "felon").ToList()) filler.Delete();
        host.Wait(60000);
        Assert.NotEmpty(Armed(WM.armyGroup));
        Assert.NotEmpty(Armed(WM.banditsGroup));
    }

    [Fact]
    public void ASpawnerSpawnsOnlyAtItsThresholdThenResetsItsChance()
    {
        Host host = Quiet();
        WM_chances.totalSpawnedArmyEntity = 0;
        // 74 is one below the 75 that lazers need, so nothing spawns in a second.
        WM_chances.chanceArmyLazers = 74;
        host.Wait(1000);
        Assert.Empty(World.GetAllVehicles());

        WM_chances.chanceArmyLazers = 75;
        host.Wait(20);
        Vehicle[] lazers = Host.Vehicles(VehicleHash.Lazer);
        Assert.NotEmpty(lazers);
        Assert.All(lazers, v => Assert.Equal(WM.armyGroup, v.Driver.RelationshipGroup));
        // Once it fires, the chance returns to 0 and the army total rises by one per wave, not per
        // vehicle.
        Assert.Equal(0, WM_chances.chanceArmyLazers);
        Assert.Equal(1, WM_chances.totalSpawnedArmyEntity);
        host.NoException();
    }

    [Fact]
    public void EachAircraftsFlyScriptReArmsItsOwnPilot()
    {
        Host host = Quiet();
        // The chance is set again on every pass because a wave resets it; up to ten tries to get
        // two of each aircraft.
        for (int i = 0; i < 10 && Host.Vehicles(VehicleHash.Annihilator).Length < 2; i++)
        {
            WM_chances.chanceArmyHelicopters = 80;
            host.Wait(20);
        }
        for (int i = 0; i < 10 && Host.Vehicles(VehicleHash.Strikeforce).Length < 2; i++)
        {
            WM_chances.chanceArmyStrikeforces = 90;
            host.Wait(20);
        }
        // The pilots are the drivers of every vehicle outside the military class, which here are
        // the helicopters and jets.
        Ped[] pilots = World.GetAllVehicles().Where(v => v.ClassType != VehicleClass.Military).Select(v => v.Driver).ToArray();
        Assert.True(pilots.Length >= 4);
        foreach (Ped pilot in pilots) pilot.Weapons.RemoveAll();
        host.Wait(100);
        // Within 100 ms, each aircraft's own fly script must have given its pilot a PistolMk2
        // again.
        Assert.All(pilots, p => Assert.True(p.Weapons.HasWeapon(WeaponHash.PistolMk2)));
    }
}
