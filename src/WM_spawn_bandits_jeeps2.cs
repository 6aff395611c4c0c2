/*
 * Spawns one or two armed bandit vehicles on the street about 205 units ahead of the gameplay
 * camera, each with four crew in the driver, front passenger and both rear seats. The per-tick
 * Spawn handler acts only when the mod is enabled and the shared WM_chances.chanceBanditsJeeps2
 * value is between 50 and 100, then resets that value to 0 so each trigger gives one spawn
 * attempt. Every ped and vehicle created is passed to MarkAfterTime, which hooks a Tick handler
 * that releases the entity to the game after about four seconds and then removes itself. The
 * static jeep and ped fields hold only the latest spawn and are overwritten by the next one.
 */
using System;
using GTA;
using GTA.Native;
using GTA.Math;

public class WM_spawn_bandits_jeeps2 : Script
{
	/// <summary>
	/// Static handles to the most recent spawn; a new spawn overwrites them, and earlier entities
	/// stay referenced only by their MarkAfterTime closures.
	/// </summary>
	public static Vehicle jeep1; public static Vehicle jeep2;
	public static Ped ped1; public static Ped ped2; public static Ped ped3; public static Ped ped4;
	public static Ped ped5; public static Ped ped6; public static Ped ped7; public static Ped ped8;
	/// <summary>
	/// Field initializers run once when the script is constructed, so these keep the player and
	/// character that existed at that moment.
	/// </summary>
	Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    public WM_spawn_bandits_jeeps2()
    {
        // Spawn runs on every script tick, so its gate has to reset itself or it would spawn on
        // every frame.
        Tick += Spawn;
		Aborted += OnAbort;
    }
  
    void Spawn(object sender, EventArgs e)
    {
		// Both bounds are inclusive, so a value of 73 passes while 49 or 101 do not.
		if (WM.modEnabled &&
			WM_chances.chanceBanditsJeeps2 >= 50 && WM_chances.chanceBanditsJeeps2 <= 100)
            {
                // Counted once per trigger, before the street check, so it rises even when the
                // street test fails and nothing is created.
                WM_chances.totalSpawnedBanditsEntity++;
				// Dropping to 0 puts the value below 50, so later ticks fail the gate until
				// something else raises it again.
				WM_chances.chanceBanditsJeeps2 = 0;
				
				// to randomize a quantitative of jeeps spawn
				int jeepCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
				// The integer form of this native excludes its upper bound, so jeepCount is 1 or
				// 2: with 1 only this block runs, with 2 both blocks run.
				if (jeepCount >= 1) { // SPAWN FIRST JEEP + BANDITS
					// Compares the point 205 units straight ahead of the camera with the nearest
					// street position and spawns only if that street is within 50 units; facing
					// open ground with the nearest road 80 units from that point, this vehicle is
					// skipped.
					if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)))) <= 50) {
						// With the exclusive top bound this yields 1 to 11, one value per branch
						// below, so every branch assigns jeep1.
						int randomJeepShape = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 12);
						if (randomJeepShape == 1) {
							// The vehicle is created at the raw camera offset, moved onto the
							// nearest street, and given a draw distance of 200.
							jeep1 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 2) {
							jeep1 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 3) {
							jeep1 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 4) {
							jeep1 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 5) {
							jeep1 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 6) {
							jeep1 = World.CreateVehicle(VehicleHash.FQ2, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 7) {
							jeep1 = World.CreateVehicle(VehicleHash.RancherXL, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 8) {
							jeep1 = World.CreateVehicle(VehicleHash.Felon, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 9) {
							jeep1 = World.CreateVehicle(VehicleHash.Oracle, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 10) {
							jeep1 = World.CreateVehicle(VehicleHash.Pony, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						} else if (randomJeepShape == 11) {
							jeep1 = World.CreateVehicle(VehicleHash.Surfer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep1.PlaceOnNextStreet();
							jeep1.LodDistance = 200;
						}
						// Settles the vehicle onto the road surface after the street placement.
						jeep1.PlaceOnGround();
						
						// Bandit JEEP 1 DRIVER
						ped1 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
						// Peds are created at the world origin and then warped straight into a
						// seat; their draw distance of 165 is shorter than the vehicle's 200.
						ped1.LodDistance = 165;
						// The seat has to be assigned before the driving task below, because
						// CruiseWithVehicle is given CurrentVehicle, which is set by this call.
						ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);
						// Putting every crew member in the shared WM.banditsGroup makes all of
						// them follow that group's relationship settings.
						ped1.RelationshipGroup = WM.banditsGroup;
						// Gives 1 to 5, one value per weapon branch; the chosen weapon comes with
						// 999 rounds and is equipped and loaded at once.
						int randomBanditWeapon1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon1 == 1) {
							ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon1 == 2) {
							ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon1 == 3) {
							ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon1 == 4) {
							ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon1 == 5) {
							ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						// Turning off writhe keeps wounded bandits from going into the injured
						// writhing state.
						ped1.CanWrithe = false;
						// Only the driver gets a driving task, a cruise at speed 15 that ignores
						// traffic lights; the other seats just ride along.
						ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15);
						ped1.DrivingStyle = DrivingStyle.IgnoreLights;
						// Hands the driver to the game about four seconds after spawning.
						MarkAfterTime(ped1);
						
						// Bandit JEEP 1 PASSENGERS
						ped2 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
						ped2.LodDistance = 165;
						ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);
						ped2.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon2 == 1) {
							ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon2 == 2) {
							ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon2 == 3) {
							ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon2 == 4) {
							ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon2 == 5) {
							ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped2.CanWrithe = false;
						MarkAfterTime(ped2);

						ped3 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
						ped3.LodDistance = 165;
						// The rear seats are filled the same way as the front ones, each crew
						// member with an independent weapon roll.
						ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);
						ped3.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon3 == 1) {
							ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon3 == 2) {
							ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon3 == 3) {
							ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon3 == 4) {
							ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon3 == 5) {
							ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped3.CanWrithe = false;
						MarkAfterTime(ped3);
						
						// Bandit JEEP 1 GUNNER
						ped4 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
						ped4.LodDistance = 165;
						ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);
						ped4.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon4 == 1) {
							ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon4 == 2) {
							ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon4 == 3) {
							ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon4 == 4) {
							ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon4 == 5) {
							ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped4.CanWrithe = false;
						MarkAfterTime(ped4);

						// after SETS INTO VEHICLE TURN ON JEEP 1 ENGINE AND LIGHTS ON, START ACCELERATION WITH SPEED
						jeep1.EngineRunning = true;
						jeep1.LightsOn = true;
						// Adds 15 to the current speed so the vehicle is already moving when the
						// driver's cruise task takes over.
						jeep1.Speed += 15;
						// The vehicle is released on the same four-second timer as its crew.
						MarkAfterTime(jeep1);
                    }
				}
				
				// This block repeats the street test on its own, so the second vehicle can spawn
				// even if the first one was skipped, and the reverse.
				if (jeepCount >= 2) { // SPAWN SECOND JEEP + BANDITS
					if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)))) <= 50) {
						// This pool has only five models, so the roll is 1 to 5 and each value has
						// its own branch.
						int randomJeepShape = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomJeepShape == 1) {
							// Both vehicles start from the same camera offset and are then moved
							// onto the nearest street.
							jeep2 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep2.PlaceOnNextStreet();
							jeep2.LodDistance = 200;
						} else if (randomJeepShape == 2) {
							jeep2 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep2.PlaceOnNextStreet();
							jeep2.LodDistance = 200;
						} else if (randomJeepShape == 3) {
							jeep2 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep2.PlaceOnNextStreet();
							jeep2.LodDistance = 200;
						} else if (randomJeepShape == 4) {
							jeep2 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep2.PlaceOnNextStreet();
							jeep2.LodDistance = 200;
						} else if (randomJeepShape == 5) {
							jeep2 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
							jeep2.PlaceOnNextStreet();
							jeep2.LodDistance = 200;
						}
						jeep2.PlaceOnGround();
						
						// Bandit JEEP 2 DRIVER
						ped5 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
						ped5.LodDistance = 165;
						ped5.SetIntoVehicle(jeep2, VehicleSeat.Driver);
						ped5.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon5 == 1) {
							ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon5 == 2) {
							ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon5 == 3) {
							ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon5 == 4) {
							ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon5 == 5) {
							ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped5.CanWrithe = false;
						// As with the first vehicle, only this driver gets the cruise task and the
						// light-ignoring driving style.
						ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15);
						ped5.DrivingStyle = DrivingStyle.IgnoreLights;
						MarkAfterTime(ped5);
						
						// Bandit JEEP 2 PASSENGERS
						ped6 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
						ped6.LodDistance = 165;
						ped6.SetIntoVehicle(jeep2, VehicleSeat.Passenger);
						ped6.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon6 == 1) {
							ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon6 == 2) {
							ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon6 == 3) {
							ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon6 == 4) {
							ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon6 == 5) {
							ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped6.CanWrithe = false;
						MarkAfterTime(ped6);

						ped7 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
						ped7.LodDistance = 165;
						ped7.SetIntoVehicle(jeep2, VehicleSeat.LeftRear);
						ped7.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon7 == 1) {
							ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon7 == 2) {
							ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon7 == 3) {
							ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon7 == 4) {
							ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon7 == 5) {
							ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped7.CanWrithe = false;
						MarkAfterTime(ped7);
						
						// Bandit JEEP 2 GUNNER
						ped8 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
						ped8.LodDistance = 165;
						ped8.SetIntoVehicle(jeep2, VehicleSeat.RightRear);
						ped8.RelationshipGroup = WM.banditsGroup;
						int randomBanditWeapon8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
						if (randomBanditWeapon8 == 1) {
							ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
						} else if (randomBanditWeapon8 == 2) {
							ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
						} else if (randomBanditWeapon8 == 3) {
							ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
						} else if (randomBanditWeapon8 == 4) {
							ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
						} else if (randomBanditWeapon8 == 5) {
							ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
						}
						ped8.CanWrithe = false;
						MarkAfterTime(ped8);

						// after SETS INTO VEHICLE TURN ON JEEP 2 ENGINE AND LIGHTS ON, START ACCELERATION WITH SPEED
						jeep2.EngineRunning = true;
						jeep2.LightsOn = true;
						// Gives the second vehicle the same push of 15 before its driver's task
						// takes over.
						jeep2.Speed += 15;
						MarkAfterTime(jeep2);
					}
                }
			}
    }
    /// <summary>
    /// Hooks a Tick handler that, once 2000 ms of game time have passed, raises the vehicle's draw
    /// distance to 750 and unhooks itself.
    /// </summary>
    void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
		
		// Declared as null first so the lambda can refer to itself when it unsubscribes; C#
		// rejects a variable used inside its own initializer.
		EventHandler lod = null;
		Tick += lod = (o, k) =>
		{
			// The comparison is strict, so the change happens on the first tick after the
			// deadline, not on the deadline itself.
			if (vehicle != null && timer < Game.GameTime) { 
				vehicle.LodDistance = 750;
				Tick -= lod;
			}
		};
    }
	void MarkAfterTime(Entity entity)
    {
        // GameTime counts milliseconds, so an entity spawned at 120000 is released on the first
        // tick at or after 123990.
        long timer = Game.GameTime + 3990;
		// Each call captures its own flag, which makes MarkAsNoLongerNeeded run at most once for
		// this entity.
		bool marked = false;
		
        // A null entity gets no handler at all.
        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
            {
                if (!marked && timer <= Game.GameTime)
                {
                    // Returns the entity to the game's population handling, which may then remove
                    // it; the static fields can still hold a reference to it.
                    entity.MarkAsNoLongerNeeded();
					marked = true;
					// Removing the handler stops this closure from running on every later tick.
					Tick -= mark;
                }
            };
        }
    }
	
	void OnAbort(object sender, EventArgs e)
    {
		// Any abort of this script sets the menu's shared warning flag.
		WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
