/*
 * Spawns a small army convoy ahead of the player's view whenever a shared chance value lands in
 * range. On each script tick, Spawn checks WM.modEnabled and WM_chances.chanceArmyConvoyJeeps,
 * then resets that chance to zero and raises the shared spawn counter. It then runs three
 * near-identical blocks, each placing a Crusader on a street ahead of the camera and seating four
 * armed marines in it. Every created vehicle and ped goes to MarkAfterTime, which adds a temporary
 * Tick handler that releases the entity to the game a few seconds later and then unsubscribes
 * itself. The static jeep and ped fields are shared and reassigned by each block.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;

/// <summary>
/// All entity timing runs through Tick callbacks: Spawn runs on every tick, and each MarkAfterTime
/// call adds another short-lived Tick handler, so after one convoy fifteen extra handlers are
/// pending at once.
/// </summary>
public class WM_spawn_army_convoyJeeps : Script
{
    /// <summary>
    /// Reassigned by every jeep block in Spawn, so after a spawn it refers to the last jeep
    /// created; earlier jeeps stay reachable only through the closures built by MarkAfterTime.
    /// </summary>
    public static Vehicle jeep1;
    public static Vehicle jeep2;
    /// <summary>
    /// The crew fields are reused the same way: each jeep block overwrites ped1 to ped4 with its
    /// own crew.
    /// </summary>
    public static Ped ped1;
    public static Ped ped2;
    public static Ped ped3;
    public static Ped ped4;
    public static Ped ped5;
    public static Ped ped6;
    public static Ped ped7;
    public static Ped ped8;
    /// <summary>
    /// Captured once, when the script object is constructed, rather than read from Game.Player on
    /// each tick.
    /// </summary>
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;

    /// <summary>
    /// Registers Spawn to run on every tick and OnAbort to run when the script host aborts this
    /// script.
    /// </summary>
    public WM_spawn_army_convoyJeeps()
    {
        Tick += Spawn;

        Aborted += OnAbort;
    }

    /// <summary>
    /// Runs every tick and does nothing unless the mod is enabled and the shared chance is between
    /// 70 and 100 inclusive. For example, 69 or 101 skips the spawn, while 70 triggers it and is
    /// reset to 0 at once, so one qualifying value yields one convoy rather than one per tick.
    /// </summary>
    private void Spawn(object sender, EventArgs e)
    {
        if (WM.modEnabled && WM_chances.chanceArmyConvoyJeeps >= 70 && WM_chances.chanceArmyConvoyJeeps <= 100)
        {
            // Counted once per convoy, before any entity is created, so the counter rises even
            // when none of the street checks below succeed.
            WM_chances.totalSpawnedArmyEntity += 1;

            // This reset stops the next tick from spawning again; nothing in this class raises the
            // value back into range.
            WM_chances.chanceArmyConvoyJeeps = 0;

            // Each of the three jeep blocks below is gated on this value being at least 1.
            int convoyCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);

            // Redrawn for every ped, so each soldier picks a weapon independently of the rest of
            // the crew.
            int soldierWeapon;

            if (convoyCount >= 1)
            {
                // Projects a point 205 units straight ahead of the gameplay camera and spawns only
                // if the nearest street position is within 50 units of it. For example, if the
                // nearest road is 80 units from that point, this jeep is skipped.
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)))) <= 50.0f)
                {
                    // Created at the raw camera offset, then snapped to the nearest street and
                    // onto the ground by the calls that follow.
                    jeep1 = World.CreateVehicle(new Model(VehicleHash.Crusader), GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)));

                    jeep1.PlaceOnNextStreet();

                    // Render distance for the first jeep; the second and third jeeps use 210 and
                    // 220, matching their farther spawn offsets.
                    jeep1.LodDistance = 200;

                    jeep1.PlaceOnGround();

                    // Created at the world origin and warped into a seat on the next calls, so the
                    // creation position itself does not matter.
                    ped1 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped1.LodDistance = 165;

                    // The driver is the only crew member given a driving task, so he alone decides
                    // where the jeep goes.
                    ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);

                    ped1.RelationshipGroup = WM.armyGroup;

                    // The native returns 1 up to but not including 6, so values 1 to 5 map
                    // one-to-one onto the branches below. Each branch gives 999 rounds and equips
                    // the weapon at once.
                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    // Stops the ped from dropping into the writhing wounded state when injured.
                    ped1.CanWrithe = false;

                    // Cruises at speed 15 in the jeep he was just seated in. CurrentVehicle is
                    // jeep1 here only because SetIntoVehicle ran first.
                    ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15.0f);

                    // Set after the cruise task is issued; this style makes the driver ignore
                    // traffic lights.
                    ped1.DrivingStyle = DrivingStyle.IgnoreLights;

                    // Schedules release of the driver 3990 ms of game time from now. Until then
                    // the game keeps him as a script-owned entity.
                    MarkAfterTime(ped1);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped1, false);


                    // Front passenger, set up like the driver except for the driving task and
                    // style.
                    ped2 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped2.LodDistance = 165;

                    ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);

                    ped2.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped2.CanWrithe = false;

                    MarkAfterTime(ped2);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped2, false);


                    ped3 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped3.LodDistance = 165;

                    // The two rear seats fill the remaining places, so each jeep carries four
                    // soldiers.
                    ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);

                    ped3.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped3.CanWrithe = false;

                    MarkAfterTime(ped3);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped3, false);


                    ped4 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped4.LodDistance = 165;

                    ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);

                    ped4.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped4.CanWrithe = false;

                    MarkAfterTime(ped4);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped4, false);


                    // Engine and lights are switched on only after all four crew members are
                    // seated.
                    jeep1.EngineRunning = true;

                    jeep1.LightsOn = true;

                    // Adds 15 to whatever speed the jeep has after placement, so it starts already
                    // moving rather than from a stop.
                    jeep1.Speed = (15.0f + jeep1.Speed);

                    // The jeep is released on the same 3990 ms delay as its crew, scheduled last
                    // within the same tick.
                    MarkAfterTime(jeep1);
                }
            }

            // Second jeep, created 10 units farther ahead than the first, at offset 215, before
            // being snapped to a street.
            if (convoyCount >= 1)
            {
                // Probes the same 205 offset as the first block, not the 215 point used to create
                // this jeep.
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)))) <= 50.0f)
                {
                    // Overwrites jeep1, so the first jeep is now referenced only by its
                    // MarkAfterTime closure.
                    jeep1 = World.CreateVehicle(new Model(VehicleHash.Crusader), GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 215.0f, 0.0f)));

                    jeep1.PlaceOnNextStreet();

                    // Render distance is 10 more than the first jeep's, matching the 10-unit
                    // farther spawn point.
                    jeep1.LodDistance = 210;

                    jeep1.PlaceOnGround();

                    // Overwrites ped1 to ped4 in turn. The first jeep's crew stays seated and is
                    // released by the handlers already scheduled for them.
                    ped1 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped1.LodDistance = 165;

                    ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);

                    ped1.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped1.CanWrithe = false;

                    ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15.0f);

                    ped1.DrivingStyle = DrivingStyle.IgnoreLights;

                    MarkAfterTime(ped1);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped1, false);


                    ped2 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped2.LodDistance = 165;

                    ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);

                    ped2.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped2.CanWrithe = false;

                    MarkAfterTime(ped2);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped2, false);


                    ped3 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped3.LodDistance = 165;

                    ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);

                    ped3.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped3.CanWrithe = false;

                    MarkAfterTime(ped3);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped3, false);


                    ped4 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped4.LodDistance = 165;

                    ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);

                    ped4.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped4.CanWrithe = false;

                    MarkAfterTime(ped4);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped4, false);


                    jeep1.EngineRunning = true;

                    jeep1.LightsOn = true;

                    jeep1.Speed = (15.0f + jeep1.Speed);

                    MarkAfterTime(jeep1);
                }
            }

            // Third jeep, created at offset 225 with render distance 220; the street check again
            // probes offset 205.
            if (convoyCount >= 1)
            {
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 205.0f, 0.0f)))) <= 50.0f)
                {
                    // After this block, jeep1 and ped1 to ped4 hold the third jeep and its crew,
                    // which are the values left in the static fields once Spawn returns.
                    jeep1 = World.CreateVehicle(new Model(VehicleHash.Crusader), GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 225.0f, 0.0f)));

                    jeep1.PlaceOnNextStreet();

                    jeep1.LodDistance = 220;

                    jeep1.PlaceOnGround();

                    ped1 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped1.LodDistance = 165;

                    ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);

                    ped1.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped1.CanWrithe = false;

                    ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15.0f);

                    ped1.DrivingStyle = DrivingStyle.IgnoreLights;

                    MarkAfterTime(ped1);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped1, false);


                    ped2 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped2.LodDistance = 165;

                    ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);

                    ped2.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped2.CanWrithe = false;

                    MarkAfterTime(ped2);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped2, false);


                    ped3 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped3.LodDistance = 165;

                    ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);

                    ped3.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped3.CanWrithe = false;

                    MarkAfterTime(ped3);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped3, false);


                    ped4 = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);

                    ped4.LodDistance = 165;

                    ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);

                    ped4.RelationshipGroup = WM.armyGroup;

                    soldierWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (soldierWeapon == 1)
                    {
                        ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 2)
                    {
                        ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (soldierWeapon == 3)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (soldierWeapon == 4)
                    {
                        ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (soldierWeapon == 5)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped4.CanWrithe = false;

                    MarkAfterTime(ped4);

                    Function.Call((Hash)0xBB03C38DD3FB7FFD, ped4, false);


                    jeep1.EngineRunning = true;

                    jeep1.LightsOn = true;

                    jeep1.Speed = (15.0f + jeep1.Speed);

                    MarkAfterTime(jeep1);
                }
            }
        }
    }


    /// <summary>
    /// Waits 2000 ms of game time, then raises the vehicle's render distance to 750 and removes its
    /// own handler from Tick.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        var timer = Game.GameTime + 2000;

        // Declared as null first so the lambda can refer to itself when it unsubscribes.
        EventHandler lod = null;
        // Assigning inside the += keeps lod as the same delegate instance that was subscribed, so
        // Tick -= lod removes exactly this handler.
        Tick += lod = (o, k) =>
        {
            if (vehicle != null)
            {
                // Strict comparison: with a timer of 10000, the change happens on the first tick
                // where game time exceeds 10000, not at exactly 10000.
                if (timer < Game.GameTime)
                {
                    vehicle.LodDistance = 750;
                    Tick -= lod;
                }
            }
        };
    }

    /// <summary>
    /// Delays MarkAsNoLongerNeeded by 3990 ms using a Tick handler built for this one entity. Each
    /// call creates its own timer, flag and handler, so many entities can be pending at once. A
    /// null entity schedules nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        // Set from the game time of the calling tick, so entities spawned in the same Spawn call
        // share the same release time.
        var timer = Game.GameTime + 3990;

        // Set together with the unsubscribe, so the release runs at most once per call.
        var marked = false;

        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
            {
                // Inclusive check, unlike the strict one in ChangeLodDistanceAfterTime: with a
                // timer of 13990, game time 13990 already triggers the release.
                if (!marked && timer <= Game.GameTime)
                {
                    // Hands the entity back to the game, which may then delete it during its own
                    // cleanup, for example once it is far from the player.
                    entity.MarkAsNoLongerNeeded();

                    marked = true;
                    Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Only raises a shared flag read by WM_menu_ui; the jeeps and peds already spawned are not
    /// touched here.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
