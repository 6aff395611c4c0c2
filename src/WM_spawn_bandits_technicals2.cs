/*
 * Spawns one or two technicals full of armed, hostile soldiers on the road ahead of the camera
 * when a shared chance value reaches its trigger range. Spawn runs every tick. When it fires, it
 * resets that value and rolls the number of vehicles. It builds each vehicle 205 units in front of
 * the camera, but only if a street lies within 50 units of that point. Each vehicle gets three
 * armed peds in the bandits relationship group, and its driver starts cruising. Each created
 * entity is passed to MarkAfterTime, which hooks a one-shot tick handler that releases it to the
 * game about four seconds later.
 */
using System;
using GTA;
using GTA.Native;
using GTA.Math;
using System.Windows.Forms;

/// <summary>
/// As a Script subclass, its Tick and Aborted events are raised by the scripting runtime once this
/// class is constructed.
/// </summary>
public class WM_spawn_bandits_technicals2 : Script
{
    
    /// <summary>
    /// Static slots for the latest spawned technicals and crews; a new spawn overwrites the slots
    /// it uses, so they only point at the most recent group.
    /// </summary>
    public static Vehicle jeep1;
    public static Vehicle jeep2;
    public static Ped ped1;
    public static Ped ped2;
    public static Ped ped3;
    public static Ped ped4;
    public static Ped ped5;
    public static Ped ped6;
    public static Ped ped7;
    public static Ped ped8;

    /// <summary>
    /// These are read once when the script object is built, so they hold the player and character
    /// of that moment.
    /// </summary>
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    public WM_spawn_bandits_technicals2()
    {
        // Spawn is checked on every tick; OnAbort only records that the script stopped.
        Tick += Spawn;
        Aborted += OnAbort;
    }

    private void Spawn(object sender, EventArgs e)
    {
        // Fires only when the mod is on and the shared chance is 65 to 100 inclusive; for example,
        // 70 spawns and 64 does nothing.
        if (WM.modEnabled && WM_chances.chanceBanditsTechnicals2 >= 65 && WM_chances.chanceBanditsTechnicals2 <= 100)
        {
            WM_chances.totalSpawnedBanditsEntity++;
            // Resetting to 0 at once makes the next tick fail the check, so one trigger yields one
            // spawn until the value is back in range.
            WM_chances.chanceBanditsTechnicals2 = 0;

            // The native's upper bound is exclusive, so this is 1 or 2; 1 builds only the first
            // technical, and 2 builds both.
            int technicalCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);

         if (technicalCount >= 1)
         {
	        // The spawn point is 205 units straight ahead of the camera, and the technical is
	        // built only if the nearest street position is at most 50 units from it; for example,
	        // 30 units passes and 60 skips this vehicle.
	        if(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)))) <= 50f)
	        {
             // Every branch creates the same Technical at that point and moves it onto the next
             // street, so any roll from 1 to 5 gives the same result.
             int randomVehicle = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (randomVehicle == 1)
             {
                jeep1 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
             } else if (randomVehicle == 2) {
                jeep1 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
             } else if (randomVehicle == 3) {
                jeep1 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
             } else if (randomVehicle == 4) {
                jeep1 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
             } else if (randomVehicle == 5) {
                jeep1 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
             }
             // Settles the vehicle on the ground after the street move, so its wheels rest on the
             // surface before the crew is seated.
             jeep1.PlaceOnGround();

             // Peds are created at the world origin and then warped into a seat, so the creation
             // position does not matter.
             ped1 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
             ped1.LodDistance = 165;
             // The driver must be seated before the cruise task below, because that task is given
             // ped1.CurrentVehicle.
             ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);
             ped1.RelationshipGroup = WM.banditsGroup;

             // Rolls 1 to 5 and gives one of five weapons with 999 rounds, equipped at once; the
             // same pattern arms every crew member.
             int ped1Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped1Weapon == 1)
             {
                ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped1Weapon == 2) {
                ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped1Weapon == 3) {
                ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped1Weapon == 4) {
                ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped1Weapon == 5) {
                ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }

             // With writhing off, wounded crew do not drop into the injured writhe state.
             ped1.CanWrithe = false;
             // Only the driver gets a task: cruise at speed 15 while ignoring traffic lights; the
             // other two simply ride along.
             ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15);
             ped1.DrivingStyle = DrivingStyle.IgnoreLights;
             // The release is delayed rather than immediate, so the ped is kept for about four
             // seconds before the game may clean it up.
             MarkAfterTime(ped1);

             ped2 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
             ped2.LodDistance = 165;
             // The passenger and left rear seats fill out the three-man crew.
             ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);
             ped2.RelationshipGroup = WM.banditsGroup;

             int ped2Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped2Weapon == 1)
             {
                ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped2Weapon == 2) {
                ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped2Weapon == 3) {
                ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped2Weapon == 4) {
                ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped2Weapon == 5) {
                ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }

             ped2.CanWrithe = false;
             MarkAfterTime(ped2);

             ped3 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
             ped3.LodDistance = 165;
             ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);
             ped3.RelationshipGroup = WM.banditsGroup;

             int ped3Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped3Weapon == 1)
             {
                ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped3Weapon == 2) {
                ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped3Weapon == 3) {
                ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped3Weapon == 4) {
                ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped3Weapon == 5) {
                ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }

             ped3.CanWrithe = false;
             MarkAfterTime(ped3);

             // Engine, lights and a 15-unit speed boost are applied after the crew is seated, so
             // the vehicle moves off with its driver already tasked.
             jeep1.EngineRunning = true;
             jeep1.LightsOn = true;
             jeep1.Speed = jeep1.Speed + 15f;
             // The vehicle is released on the same four-second delay as its crew.
             MarkAfterTime(jeep1);
            }
         }

         // The second technical repeats the first block with its own slots. It uses the same spawn
         // point and street check, so both vehicles can be placed near the same street position.
         if (technicalCount >= 2)
         {
            if(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)))) <= 50f)
	        {
             int randomVehicle1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (randomVehicle1 == 1)
             {
                jeep2 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep2.PlaceOnNextStreet();
                jeep2.LodDistance = 200;
             } else if (randomVehicle1 == 2) {
                jeep2 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep2.PlaceOnNextStreet();
                jeep2.LodDistance = 200;
             } else if (randomVehicle1 == 3) {
                jeep2 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep2.PlaceOnNextStreet();
                jeep2.LodDistance = 200;
             } else if (randomVehicle1 == 4) {
                jeep2 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep2.PlaceOnNextStreet();
                jeep2.LodDistance = 200;
             } else if (randomVehicle1 == 5) {
                jeep2 = World.CreateVehicle(VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                jeep2.PlaceOnNextStreet();
                jeep2.LodDistance = 200;
             }
             jeep2.PlaceOnGround();

             // Same crew layout and arming as the first technical.
             ped5 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
             ped5.LodDistance = 165;
             ped5.SetIntoVehicle(jeep2, VehicleSeat.Driver);
             ped5.RelationshipGroup = WM.banditsGroup;

             int ped5Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped5Weapon == 1)
             {
                ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped5Weapon == 2) {
                ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped5Weapon == 3) {
                ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped5Weapon == 4) {
                ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped5Weapon == 5) {
                ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }

             ped5.CanWrithe = false;
             ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15);
             ped5.DrivingStyle = DrivingStyle.IgnoreLights;
             MarkAfterTime(ped5);

             ped6 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
             ped6.LodDistance = 165;
             ped6.SetIntoVehicle(jeep2, VehicleSeat.Passenger);
             ped6.RelationshipGroup = WM.banditsGroup;

             int ped6Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped6Weapon == 1)
             {
                ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped6Weapon == 2) {
                ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped6Weapon == 3) {
                ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped6Weapon == 4) {
                ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped6Weapon == 5) {
                ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }
             ped6.CanWrithe = false;
             MarkAfterTime(ped6);

             ped7 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
             ped7.LodDistance = 165;
             ped7.SetIntoVehicle(jeep2, VehicleSeat.LeftRear);
             ped7.RelationshipGroup = WM.banditsGroup;

             int ped7Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
             if (ped7Weapon == 1)
             {
                ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
             } else if (ped7Weapon == 2) {
                ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
             } else if (ped7Weapon == 3) {
                ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
             } else if (ped7Weapon == 4) {
                ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
             } else if (ped7Weapon == 5) {
                ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
             }

             ped7.CanWrithe = false;
             MarkAfterTime(ped7);

             jeep2.EngineRunning = true;
             jeep2.LightsOn = true;
             jeep2.Speed = jeep2.Speed + 15f;
             MarkAfterTime(jeep2);
            }
        }
       }
    }

    /// <summary>
    /// Schedules a one-time release of the entity about 3990 ms after this call. Each call adds its
    /// own tick handler, whose closure captures the entity, the deadline and a marked flag. On the
    /// first tick at or past the deadline, the handler marks the entity as no longer needed and
    /// detaches itself. A null entity schedules nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;

            if (entity != null)
            {
                // Declared first as null so the lambda can refer to itself when it unsubscribes.
                EventHandler mark = null;
                Tick += mark = (o, k) =>
                {
                    // Example: if this is called at game time 10000, the deadline is 13990, so
                    // earlier ticks skip and the first tick at 13990 or later releases the entity.
                    if (!marked && timer <= Game.GameTime)
                    {
                        // After this the game may delete the entity when it chooses, so nothing
                        // should count on it staying.
                        entity.MarkAsNoLongerNeeded();
                        marked = true;
                        // Removing the handler stops finished timers from running every tick, and
                        // the marked flag keeps the release to at most once.
                        Tick -= mark;
                    }
                };
            }
    }

        /// <summary>
        /// Sets the shared flag named for showing a warning whenever any script aborts.
        /// </summary>
        private void OnAbort(object sender, EventArgs e)
        {
            WM_menu_ui.showWarningOnAnyScriptAbort = true;
        }

    }
