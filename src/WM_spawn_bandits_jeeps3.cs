/*
 * Spawns one or two vehicles of armed bandits ahead of the gameplay camera once the mod is enabled
 * and a shared chance value sits in the 50 to 100 band. Spawn runs on every script tick. When it
 * fires, it resets that chance to 0, so the next spawn waits until the value is raised into the
 * band again. Each vehicle gets four crew in the bandits relationship group, each with a random
 * weapon, and the driver sets off cruising. Every spawned ped and vehicle is passed to
 * MarkAfterTime, which adds a one-shot Tick handler that releases it to the game a few seconds
 * later.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;

public class WM_spawn_bandits_jeeps3 : Script
{
	/// <summary>
	/// Hold the most recently spawned vehicles and crew. Each trigger overwrites them, and being
	/// public static they stay reachable after Spawn returns.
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
	Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    public WM_spawn_bandits_jeeps3()
    {
		// Spawn is polled every script tick and does nothing until its chance check passes.
		Tick += Spawn;
		Aborted += OnAbort;
	}

	private void Spawn(object sender, EventArgs e)
	{
		// Fires only while the mod is enabled and the shared chance is within 50 to 100 inclusive.
		// Any value outside that band, such as 49 or 101, skips the tick.
		if( WM.modEnabled == true  
		   && WM_chances.chanceBanditsJeeps3 >= 50 
		   && WM_chances.chanceBanditsJeeps3 <= 100 )
		{
			// The counter and reset happen before any placement check. A trigger whose street test
			// fails still counts and still uses up the chance without spawning anything.
			WM_chances.totalSpawnedBanditsEntity++;
			WM_chances.chanceBanditsJeeps3 = 0;
			
			// Picks how many vehicles to try. The first block runs for 1 or more and the second
			// also runs for 2 or more, each with its own street check.
			int jeepCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
			if( jeepCount >= 1 )
			{
				// A point 205 units straight ahead along the camera's forward axis.
				Vector3 spawnLocation = GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f));
				// Distance from that point to the next position on a street. For example, a point
				// 80 units from any road gives 80, so nothing spawns; only points within 50 units
				// pass.
				float playerDist = spawnLocation.DistanceTo(World.GetNextPositionOnStreet(spawnLocation));
				
				if( playerDist <= 50f )
				{
					// Random body type. The chosen vehicle is created at the same forward point,
					// moved to the next street, and given a LOD distance of 200.
					int Jeep1Type = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
	
					if( Jeep1Type == 1 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 2 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 3 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 4 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 5 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 6 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.FQ2, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 7 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.RancherXL, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 8 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Felon, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 9 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Oracle, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 10 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Pony, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 11 )
					{
						jeep1 = World.CreateVehicle(VehicleHash.Surfer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					
					// Settles the vehicle onto the ground after it has been moved to the street.
					jeep1.PlaceOnGround();

					// Crew are created at the world origin and then warped straight into a seat,
					// so their creation position does not decide where they end up.
					ped1 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped1.LodDistance = 165;
					ped1.SetIntoVehicle(jeep1, GTA.VehicleSeat.Driver);
					// Membership in WM.banditsGroup decides how this ped relates to others through
					// that group's relationships.
					ped1.RelationshipGroup = WM.banditsGroup;
					
					// Draws one of five weapons. Each is given with 999 ammo, equipped and placed
					// in hand at once.
					int ped1Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped1Weapon == 1){ ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped1Weapon == 2){ ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped1Weapon == 3){ ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped1Weapon == 4){ ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped1Weapon == 5){ ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					// Stops the ped from entering the injured writhing-on-the-ground state.
					ped1.CanWrithe = false;
					// Only the driver gets a task: cruise at speed 15 with a driving style that
					// ignores traffic lights. Passengers just ride along.
					ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15);
					ped1.DrivingStyle = DrivingStyle.IgnoreLights;
					// Releases the ped to the game about 4 seconds later; until then the script
					// keeps holding it.
					MarkAfterTime(ped1);
	
	
	
					ped2 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
					ped2.LodDistance = 165;
					// Each crew member takes a different seat, so the four peds fill Driver,
					// Passenger, LeftRear and RightRear.
					ped2.SetIntoVehicle(jeep1, GTA.VehicleSeat.Passenger);
					ped2.RelationshipGroup = WM.banditsGroup;

					int ped2Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped2Weapon == 1){ ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped2Weapon == 2){ ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped2Weapon == 3){ ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped2Weapon == 4){ ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped2Weapon == 5){ ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped2.CanWrithe = false;
					MarkAfterTime(ped2);
					
					

					ped3 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
					ped3.LodDistance = 165;
					ped3.SetIntoVehicle(jeep1, GTA.VehicleSeat.LeftRear);
					ped3.RelationshipGroup = WM.banditsGroup;

					int ped3Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped3Weapon == 1){ ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped3Weapon == 2){ ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped3Weapon == 3){ ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped3Weapon == 4){ ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped3Weapon == 5){ ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped3.CanWrithe = false;
					MarkAfterTime(ped3);
					
					
					
					ped4 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped4.LodDistance = 165;
					ped4.SetIntoVehicle(jeep1, GTA.VehicleSeat.RightRear);
					ped4.RelationshipGroup = WM.banditsGroup;
					
					int ped4Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped4Weapon == 1){ ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped4Weapon == 2){ ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped4Weapon == 3){ ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped4Weapon == 4){ ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped4Weapon == 5){ ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped4.CanWrithe = false;
					MarkAfterTime(ped4);
					
					
					// Engine and lights are switched on, and 15 is added to the current speed so
					// the vehicle is already moving as the driver's cruise task begins.
					jeep1.EngineRunning = true;
					jeep1.LightsOn = true;
					jeep1.Speed = (jeep1.Speed + 15);
					// The vehicle is released on its own timer, separately from its crew.
					MarkAfterTime(jeep1);
				}
			}
			// Runs in the same tick right after the first block. It recomputes the camera point
			// and performs its own street check before creating the second vehicle there.
			if( jeepCount >= 2 )
			{
				Vector3 spawnLocation = GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f));
				float playerDist = spawnLocation.DistanceTo(World.GetNextPositionOnStreet(spawnLocation));
				
				if( playerDist <= 50f )
				{
					// Picks one of five body types for the second vehicle, from the same random
					// call used for the first.
					int Jeep2Type = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					
					if( Jeep2Type == 1 )
					{
						jeep2 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 2 )
					{
						jeep2 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 3 )
					{
						jeep2 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 4 )
					{
						jeep2 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 5 )
					{
						jeep2 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					
					jeep2.PlaceOnGround();
	
					ped5 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped5.LodDistance = 165;
					// Same crew layout as the first vehicle: ped5 drives and cruises, while ped6
					// to ped8 fill the remaining seats.
					ped5.SetIntoVehicle(jeep2, GTA.VehicleSeat.Driver);
					ped5.RelationshipGroup = WM.banditsGroup;
					
					int ped5Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped5Weapon == 1){ ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped5Weapon == 2){ ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped5Weapon == 3){ ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped5Weapon == 4){ ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped5Weapon == 5){ ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped5.CanWrithe = false;
					ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15);
					ped5.DrivingStyle = DrivingStyle.IgnoreLights;
					MarkAfterTime(ped5);
	
	
	
					ped6 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
					ped6.LodDistance = 165;
					ped6.SetIntoVehicle(jeep2, GTA.VehicleSeat.Passenger);
					ped6.RelationshipGroup = WM.banditsGroup;
					
					int ped6Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped6Weapon == 1){ ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped6Weapon == 2){ ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped6Weapon == 3){ ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped6Weapon == 4){ ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped6Weapon == 5){ ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped6.CanWrithe = false;
					MarkAfterTime(ped6);
					
					

					ped7 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
					ped7.LodDistance = 165;
					ped7.SetIntoVehicle(jeep2, GTA.VehicleSeat.LeftRear);
					ped7.RelationshipGroup = WM.banditsGroup;
					
					int ped7Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped7Weapon == 1){ ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped7Weapon == 2){ ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped7Weapon == 3){ ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped7Weapon == 4){ ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped7Weapon == 5){ ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped7.CanWrithe = false;
					MarkAfterTime(ped7);
					
					
					
					ped8 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped8.LodDistance = 165;
					ped8.SetIntoVehicle(jeep2, GTA.VehicleSeat.RightRear);
					ped8.RelationshipGroup = WM.banditsGroup;
					
					int ped8Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(ped8Weapon == 1){ ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
					else if(ped8Weapon == 2){ ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); }
					else if(ped8Weapon == 3){ ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); }
					else if(ped8Weapon == 4){ ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); }
					else if(ped8Weapon == 5){ ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); }
					
					ped8.CanWrithe = false;
					MarkAfterTime(ped8);
				
					// Same start-up as the first vehicle: engine, lights, a speed boost of 15,
					// then a delayed release.
					jeep2.EngineRunning = true;
					jeep2.LightsOn = true;
					jeep2.Speed = (jeep2.Speed + 15);
					MarkAfterTime(jeep2);
				}
			}
		}
	}
	
	/// <summary>
	/// Raises a vehicle's LOD distance to 750 once 2000 ms of game time have passed. It does this
	/// by adding a Tick handler that removes itself after making the change.
	/// </summary>
	private void ChangeLodDistanceAfterTime(Vehicle vehicle) 
	{
		
		long timer = Game.GameTime + 2000;
		EventHandler lod = null;
		// The handler is assigned to lod before any tick runs it, which lets the lambda refer to
		// itself when it unsubscribes.
		Tick += lod = (object o, EventArgs k) =>
		{
			if ( (vehicle != null) && ( timer < Game.GameTime ) ) 
			{
				vehicle.LodDistance = 750;	
				Tick -= lod;
			}
		};
	}
	
	
	/// <summary>
	/// Schedules MarkAsNoLongerNeeded for an entity 3990 ms of game time from now. The timer and
	/// the marked flag are captured per call, so each entity gets its own independent countdown and
	/// handler.
	/// </summary>
	private void MarkAfterTime(Entity entity)
	{
		long timer = Game.GameTime + 3990;
		bool marked = false; 
		
		// A null entity gets no handler, so nothing is scheduled for it.
		if (entity != null)
		{
			EventHandler mark = null;
			Tick += mark = (object o, EventArgs k) =>
			{
				// For example, if called at GameTime 10000, the timer is 13990, and the first tick
				// at or after 13990 releases the entity. The marked flag stops the handler from
				// releasing it a second time.
				if ( !marked && ( timer <= Game.GameTime ) )
				{
					entity.MarkAsNoLongerNeeded();	
					marked = true; 	
					Tick -= mark;
				}
			};
		}
	}
	
	/// <summary>
	/// When this script is aborted, sets the shared WM_menu_ui flag that requests the abort
	/// warning.
	/// </summary>
	private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
	
}
