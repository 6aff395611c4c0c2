/*
 * Spawns one army Barracks truck with six armed marines on a street ahead of the camera when the
 * shared WM_chances.chanceArmyBarracks value is in the 70–100 band. Spawn uses up that value, then
 * checks that the point 205 m ahead of the camera is within 50 m of a street. Only then does it
 * place the truck, seat a driver, a front passenger and four extra-seat passengers in
 * WM.armyGroup, and give each a randomly chosen weapon. Each crew member and the truck are
 * released to the game by MarkAfterTime, a Tick lambda with its own timer that removes itself
 * after about four seconds.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using static GTA.Native.Function;

public class WM_spawn_army_trucks : Script
{
    /// <summary>
    /// Spawn is checked on every tick. OnAbort sets the shared abort warning flag.
    /// </summary>
    public WM_spawn_army_trucks()
    {
        this.Tick += Spawn;
        this.Aborted += OnAbort;
    }
    /// <summary>
    /// These are static, so they are shared across instances of this script. Spawn writes only
    /// truck1, overwriting it on each successful spawn.
    /// </summary>
    public static Vehicle truck1;
    public static Vehicle truck2;
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    private void Spawn(object sender, EventArgs e)
    {

        // The bounds are inclusive, so any chance value from 70 through 100 triggers a spawn
        // attempt.
        if ((WM.modEnabled) && (WM_chances.chanceArmyBarracks >= 70) && (WM_chances.chanceArmyBarracks <= 100))
        {

            WM_chances.totalSpawnedArmyEntity += 1;

            // The counter and reset happen before the street check. A failed check still uses up
            // the roll and counts toward the spawn total.
            WM_chances.chanceArmyBarracks = 0;

            // The random range starts at 1, so this comparison is true on every call.
            if (Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 2) >= 1)
            {
                // The point 205 m in front of the camera must lie within 50 m of the nearest
                // street position. Otherwise nothing is spawned, which avoids dropping a truck far
                // off the road.
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)))) <= 50f)
                {

                    truck1 = World.CreateVehicle(VehicleHash.Barracks, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                    // The truck is moved onto the next street and then settled on the ground, so
                    // its final position can differ from the 205 m point.
                    truck1.PlaceOnNextStreet();
                    truck1.LodDistance = 200;
                    truck1.PlaceOnGround();
                    // Crew are created at the world origin and moved into a seat immediately, so
                    // that position is never used.
                    Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    driver.LodDistance = 165;
                    driver.SetIntoVehicle(truck1, VehicleSeat.Driver);
                    driver.RelationshipGroup = WM.armyGroup;
                    // Each crew member draws a value and gets one of five weapons for 1 through 5,
                    // each with 999 rounds. A value outside 1–5 matches no branch and leaves that
                    // ped without a given weapon.
                    int driverWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (driverWeapon == 1)
                    {
                        driver.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (driverWeapon == 2)
                    {
                        driver.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (driverWeapon == 3)
                    {
                        driver.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (driverWeapon == 4)
                    {
                        driver.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (driverWeapon == 5)
                    {
                        driver.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    driver.CanWrithe = false;
                    // The driver cruises at 15 m/s in whatever vehicle it was just seated in. The
                    // driving style is set after the task is given.
                    driver.Task.CruiseWithVehicle(driver.CurrentVehicle, 15f);
                    driver.DrivingStyle = DrivingStyle.IgnoreLights;
                    MarkAfterTime(driver);
                    Call(Hash.SET_PED_AS_COP, driver, false);
                    Ped passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    passenger1.LodDistance = 165;
                    // The passengers fill the front passenger seat and ExtraSeat1 through
                    // ExtraSeat4, for six occupants including the driver.
                    passenger1.SetIntoVehicle(truck1, VehicleSeat.Passenger);
                    passenger1.RelationshipGroup = WM.armyGroup;
                    int passenger1Weapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (passenger1Weapon == 1)
                    {
                        passenger1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (passenger1Weapon == 2)
                    {
                        passenger1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (passenger1Weapon == 3)
                    {
                        passenger1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (passenger1Weapon == 4)
                    {
                        passenger1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (passenger1Weapon == 5)
                    {
                        passenger1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    passenger1.CanWrithe = false;
                    MarkAfterTime(passenger1);
                    Call(Hash.SET_PED_AS_COP, passenger1, false);
                    Ped passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    passenger2.LodDistance = 165;
                    passenger2.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat1);
                    passenger2.RelationshipGroup = WM.armyGroup;
                    int passenger2Weapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (passenger2Weapon == 1)
                    {
                        passenger2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (passenger2Weapon == 2)
                    {
                        passenger2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (passenger2Weapon == 3)
                    {
                        passenger2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (passenger2Weapon == 4)
                    {
                        passenger2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (passenger2Weapon == 5)
                    {
                        passenger2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    passenger2.CanWrithe = false;
                    MarkAfterTime(passenger2);
                    Call(Hash.SET_PED_AS_COP, passenger2, false);
                    Ped passenger3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    passenger3.LodDistance = 165;
                    passenger3.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat2);
                    passenger3.RelationshipGroup = WM.armyGroup;
                    int passenger3Weapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (passenger3Weapon == 1)
                    {
                        passenger3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (passenger3Weapon == 2)
                    {
                        passenger3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (passenger3Weapon == 3)
                    {
                        passenger3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (passenger3Weapon == 4)
                    {
                        passenger3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (passenger3Weapon == 5)
                    {
                        passenger3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    passenger3.CanWrithe = false;
                    MarkAfterTime(passenger3);
                    Call(Hash.SET_PED_AS_COP, passenger3, false);
                    Ped passenger4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    passenger4.LodDistance = 165;
                    passenger4.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat3);
                    passenger4.RelationshipGroup = WM.armyGroup;
                    int passenger4Weapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (passenger4Weapon == 1)
                    {
                        passenger4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (passenger4Weapon == 2)
                    {
                        passenger4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (passenger4Weapon == 3)
                    {
                        passenger4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (passenger4Weapon == 4)
                    {
                        passenger4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (passenger4Weapon == 5)
                    {
                        passenger4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    passenger4.CanWrithe = false;
                    MarkAfterTime(passenger4);
                    Call(Hash.SET_PED_AS_COP, passenger4, false);
                    Ped passenger5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    passenger5.LodDistance = 165;
                    passenger5.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat4);
                    passenger5.RelationshipGroup = WM.armyGroup;
                    int passenger5Weapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (passenger5Weapon == 1)
                    {
                        passenger5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (passenger5Weapon == 2)
                    {
                        passenger5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (passenger5Weapon == 3)
                    {
                        passenger5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (passenger5Weapon == 4)
                    {
                        passenger5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (passenger5Weapon == 5)
                    {
                        passenger5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    passenger5.CanWrithe = false;
                    MarkAfterTime(passenger5);
                    Call(Hash.SET_PED_AS_COP, passenger5, false);
                    // The engine and lights are switched on and 15 m/s is added to the truck's
                    // speed, so it is already moving when the cruise task takes over.
                    truck1.EngineRunning = true;
                    truck1.LightsOn = true;
                    truck1.Speed += 15f;
                    // The truck is released on the same timer as its crew, about four seconds
                    // after creation.
                    MarkAfterTime(truck1);
                }
            }
        }

    }

    /// <summary>
    /// Two seconds of game time after the call, this raises the vehicle's LOD distance to 750 and
    /// then unsubscribes. The check is strict, so it fires on the first tick after the 2000 ms
    /// mark.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        this.Tick += lod = (o, k) =>
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                this.Tick -= lod;
            }

        };
    }

    /// <summary>
    /// After 3990 ms of game time, this marks the entity as no longer needed so the game may remove
    /// it when it chooses. For example, a ped created at GameTime 20000 is released on the first
    /// tick at or after 23990. Null entities register nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            EventHandler mark = null;
            this.Tick += mark = (o, k) =>
            {
                // The marked flag guards against a second release before the unsubscribe takes
                // effect.
                if (!marked)
                {
                    if (timer <= Game.GameTime)
                    {
                        entity.MarkAsNoLongerNeeded();
                        marked = true;
                        this.Tick -= mark;
                    }
                }
            };
        }
    }

    /// <summary>
    /// Any abort of this script raises the shared flag that the menu script reads.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;


    }

}
