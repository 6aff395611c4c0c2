using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

public class WM_spawn_bandits_technicals : Script
{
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
	private Ped playerPed = Game.Player.Character;
	private Player player = Game.Player;
	public WM_spawn_bandits_technicals(  )
	{
		this.Tick += this.Spawn;
		this.Aborted += this.OnAbort;
	}

	private void Spawn( object sender, EventArgs e )
	{
		if ( WM.modEnabled == true && WM_chances.chanceBanditsTechnicals >= 65 && WM_chances.chanceBanditsTechnicals <= 100 )
		{
			WM_chances.totalSpawnedBanditsEntity++;
			WM_chances.chanceBanditsTechnicals = 0;
			int amount_battalions = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 3 );
			if ( amount_battalions >= 1 )
			{
				if ( GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ).DistanceTo( World.GetNextPositionOnStreet( GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) ) ) <= 50f )
				{
					int bandits_weapon = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon == 1 )
					{
						jeep1 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if ( bandits_weapon == 2 )
					{
						jeep1 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if ( bandits_weapon == 3 )
					{
						jeep1 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if ( bandits_weapon == 4 )
					{
						jeep1 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if ( bandits_weapon == 5 )
					{
						jeep1 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					jeep1.PlaceOnGround();
					ped1 = World.CreatePed( "s_m_y_blackops_01", Vector3.Zero );
					ped1.LodDistance = 165;
					ped1.SetIntoVehicle( jeep1, VehicleSeat.Driver );
					ped1.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon1 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon1 == 1 )
					{
						ped1.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon1 == 2 )
					{
						ped1.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon1 == 3 )
					{
						ped1.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon1 == 4 )
					{
						ped1.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon1 == 5 )
					{
						ped1.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped1.CanWrithe = false;
					ped1.Task.CruiseWithVehicle( ped1.CurrentVehicle, 15f );
					ped1.DrivingStyle = DrivingStyle.IgnoreLights;
					MarkAfterTime( ped1 );
					ped2 = World.CreatePed( "s_m_y_blackops_02", Vector3.Zero );
					ped2.LodDistance = 165;
					ped2.SetIntoVehicle( jeep1, VehicleSeat.Passenger );
					ped2.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon2 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon2 == 1 )
					{
						ped2.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon2 == 2 )
					{
						ped2.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon2 == 3 )
					{
						ped2.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon2 == 4 )
					{
						ped2.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon2 == 5 )
					{
						ped2.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped2.CanWrithe = false;
					MarkAfterTime( ped2 );
					ped3 = World.CreatePed( "s_m_y_blackops_03", Vector3.Zero );
					ped3.LodDistance = 165;
					ped3.SetIntoVehicle( jeep1, VehicleSeat.LeftRear );
					ped3.FiringPattern = FiringPattern.FullAuto;
					ped3.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon3 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon3 == 1 )
					{
						ped3.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon3 == 2 )
					{
						ped3.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon3 == 3 )
					{
						ped3.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon3 == 4 )
					{
						ped3.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon3 == 5 )
					{
						ped3.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped3.CanWrithe = false;
					MarkAfterTime( ped3 );
					jeep1.EngineRunning = true;
					jeep1.LightsOn = true;
					jeep1.Speed += 15f;
					MarkAfterTime( jeep1 );
				}
			}
			if ( amount_battalions >= 2 )
			{
				if ( GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ).DistanceTo( World.GetNextPositionOnStreet( GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) ) ) <= 50f )
				{
					int bandits_weapon = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon == 1 )
					{
						jeep2 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if ( bandits_weapon == 2 )
					{
						jeep2 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if ( bandits_weapon == 3 )
					{
						jeep2 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if ( bandits_weapon == 4 )
					{
						jeep2 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if ( bandits_weapon == 5 )
					{
						jeep2 = World.CreateVehicle( VehicleHash.Technical, GameplayCamera.GetOffsetInWorldCoords( new Vector3( 0f, 205f, 0f ) ) );
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					jeep2.PlaceOnGround();
					ped5 = World.CreatePed( "s_m_y_blackops_01", Vector3.Zero );
					ped5.LodDistance = 165;
					ped5.SetIntoVehicle( jeep2, VehicleSeat.Driver );
					ped5.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon1 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon1 == 1 )
					{
						ped5.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon1 == 2 )
					{
						ped5.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon1 == 3 )
					{
						ped5.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon1 == 4 )
					{
						ped5.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon1 == 5 )
					{
						ped5.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped5.CanWrithe = false;
					ped5.Task.CruiseWithVehicle( ped5.CurrentVehicle, 15f );
					ped5.DrivingStyle = DrivingStyle.IgnoreLights;
					MarkAfterTime( ped5 );
					ped6 = World.CreatePed( "s_m_y_blackops_02", Vector3.Zero );
					ped6.LodDistance = 165;
					ped6.SetIntoVehicle( jeep2, VehicleSeat.Passenger );
					ped6.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon2 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon2 == 1 )
					{
						ped6.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon2 == 2 )
					{
						ped6.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon2 == 3 )
					{
						ped6.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon2 == 4 )
					{
						ped6.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon2 == 5 )
					{
						ped6.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped6.CanWrithe = false;
					MarkAfterTime( ped6 );
					ped7 = World.CreatePed( "s_m_y_blackops_03", Vector3.Zero );
					ped7.LodDistance = 165;
					ped7.SetIntoVehicle( jeep2, VehicleSeat.LeftRear );
					ped7.FiringPattern = FiringPattern.FullAuto;
					ped7.RelationshipGroup = WM.banditsGroup;
					int bandits_weapon3 = Function.Call<int>( Hash.GET_RANDOM_INT_IN_RANGE, 1, 6 );
					if ( bandits_weapon3 == 1 )
					{
						ped7.Weapons.Give( WeaponHash.CarbineRifleMk2, 999, true, true );
					}
					else if ( bandits_weapon3 == 2 )
					{
						ped7.Weapons.Give( WeaponHash.SpecialCarbineMk2, 999, true, true );
					}
					else if ( bandits_weapon3 == 3 )
					{
						ped7.Weapons.Give( WeaponHash.AssaultSMG, 999, true, true );
					}
					else if ( bandits_weapon3 == 4 )
					{
						ped7.Weapons.Give( WeaponHash.SniperRifle, 999, true, true );
					}
					else if ( bandits_weapon3 == 5 )
					{
						ped7.Weapons.Give( WeaponHash.AssaultShotgun, 999, true, true );
					}
					ped7.CanWrithe = false;
					MarkAfterTime( ped7 );
					jeep2.EngineRunning = true;
					jeep2.LightsOn = true;
					jeep2.Speed += 15f;
					MarkAfterTime( jeep2 );
				}
			}
		}
	}

	private void MarkAfterTime( Entity entity )
	{
		long timer = Game.GameTime + 3990;
		bool marked = false;
		if ( entity != null )
		{
			EventHandler mark = null;
			this.Tick += mark = ( o, k ) =>
			{
				if ( !marked && timer <= Game.GameTime )
				{
					entity.MarkAsNoLongerNeeded();
					marked = true;
					this.Tick -= mark;
				}
			};
		}
	}

	private void OnAbort( object sender, EventArgs e )
	{
		WM_menu_ui.showWarningOnAnyScriptAbort = true;
	}
}
