using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Automation;
using System.Windows.Forms.Design;
using GTV = GTA.Native.VehicleHash;
using GTP = GTA.Native.PedHash;
using GTW = GTA.Native.WeaponHash;
using GTN = GTA.NaturalMotion;
using System.Security.Permissions;
using GTA;
using GTA.Native;
using GTA.Math;

public class WM_spawn_bandits_jeeps3 : Script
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
	Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    public WM_spawn_bandits_jeeps3()
    {
		Tick += Spawn;
		Aborted += OnAbort;
	}

	private void Spawn(object sender, EventArgs e)
	{
		if( WM.modEnabled == true  
		   && WM_chances.chanceBanditsJeeps3 >= 50 
		   && WM_chances.chanceBanditsJeeps3 <= 100 )
		{
			WM_chances.totalSpawnedBanditsEntity++;
			WM_chances.chanceBanditsJeeps3 = 0;
			
			int StockLinksBJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
			if( StockLinksBJ >= 1 )
			{
				Vector3 spawnLocation = GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f));
				float playerDist = spawnLocation.DistanceTo(World.GetNextPositionOnStreet(spawnLocation));
				
				if( playerDist <= 50f )
				{
					int Jeep1Type = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
	
					if( Jeep1Type == 1 )
					{
						jeep1 = World.CreateVehicle(GTV.Patriot, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 2 )
					{
						jeep1 = World.CreateVehicle(GTV.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 3 )
					{
						jeep1 = World.CreateVehicle(GTV.Granger, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 4 )
					{
						jeep1 = World.CreateVehicle(GTV.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 5 )
					{
						jeep1 = World.CreateVehicle(GTV.Seminole, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 6 )
					{
						jeep1 = World.CreateVehicle(GTV.FQ2, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 7 )
					{
						jeep1 = World.CreateVehicle(GTV.RancherXL, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 8 )
					{
						jeep1 = World.CreateVehicle(GTV.Felon, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 9 )
					{
						jeep1 = World.CreateVehicle(GTV.Oracle, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 10 )
					{
						jeep1 = World.CreateVehicle(GTV.Pony, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					else if( Jeep1Type == 11 )
					{
						jeep1 = World.CreateVehicle(GTV.Surfer, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep1.PlaceOnNextStreet();
						jeep1.LodDistance = 200;
					}
					
					jeep1.PlaceOnGround();

					ped1 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped1.LodDistance = 165;
					ped1.SetIntoVehicle(jeep1, GTA.VehicleSeat.Driver);
					ped1.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun1BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun1BJ == 1){ ped1.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun1BJ == 2){ ped1.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun1BJ == 3){ ped1.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun1BJ == 4){ ped1.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun1BJ == 5){ ped1.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped1.CanWrithe = false;
					ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15);
					ped1.DrivingStyle = DrivingStyle.IgnoreLights;
					MarkAfterTime(ped1);
	
	
	
					ped2 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
					ped2.LodDistance = 165;
					ped2.SetIntoVehicle(jeep1, GTA.VehicleSeat.Passenger);
					ped2.RelationshipGroup = WM.banditsGroup;

					int GiveGun2BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun2BJ == 1){ ped2.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun2BJ == 2){ ped2.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun2BJ == 3){ ped2.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun2BJ == 4){ ped2.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun2BJ == 5){ ped2.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped2.CanWrithe = false;
					MarkAfterTime(ped2);
					
					

					ped3 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
					ped3.LodDistance = 165;
					ped3.SetIntoVehicle(jeep1, GTA.VehicleSeat.LeftRear);
					ped3.RelationshipGroup = WM.banditsGroup;

					int GiveGun3BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun3BJ == 1){ ped3.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun3BJ == 2){ ped3.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun3BJ == 3){ ped3.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun3BJ == 4){ ped3.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun3BJ == 5){ ped3.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped3.CanWrithe = false;
					MarkAfterTime(ped3);
					
					
					
					ped4 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped4.LodDistance = 165;
					ped4.SetIntoVehicle(jeep1, GTA.VehicleSeat.RightRear);
					ped4.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun4BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun4BJ == 1){ ped4.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun4BJ == 2){ ped4.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun4BJ == 3){ ped4.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun4BJ == 4){ ped4.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun4BJ == 5){ ped4.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped4.CanWrithe = false;
					MarkAfterTime(ped4);
					
					
					jeep1.EngineRunning = true;
					jeep1.LightsOn = true;
					jeep1.Speed = (jeep1.Speed + 15);
					MarkAfterTime(jeep1);
				}
			}
			if( StockLinksBJ >= 2 )
			{
				Vector3 spawnLocation = GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f));
				float playerDist = spawnLocation.DistanceTo(World.GetNextPositionOnStreet(spawnLocation));
				
				if( playerDist <= 50f )
				{
					int Jeep2Type = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					
					if( Jeep2Type == 1 )
					{
						jeep2 = World.CreateVehicle(GTV.Patriot, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 2 )
					{
						jeep2 = World.CreateVehicle(GTV.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 3 )
					{
						jeep2 = World.CreateVehicle(GTV.Granger, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 4 )
					{
						jeep2 = World.CreateVehicle(GTV.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					else if( Jeep2Type == 5 )
					{
						jeep2 = World.CreateVehicle(GTV.Seminole, GameplayCamera.GetOffsetInWorldCoords(new GTA.Math.Vector3(0f, 205f, 0f)));
						jeep2.PlaceOnNextStreet();
						jeep2.LodDistance = 200;
					}
					
					jeep2.PlaceOnGround();
	
					ped5 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped5.LodDistance = 165;
					ped5.SetIntoVehicle(jeep2, GTA.VehicleSeat.Driver);
					ped5.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun5BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun5BJ == 1){ ped5.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun5BJ == 2){ ped5.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun5BJ == 3){ ped5.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun5BJ == 4){ ped5.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun5BJ == 5){ ped5.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped5.CanWrithe = false;
					ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15);
					ped5.DrivingStyle = DrivingStyle.IgnoreLights;
					MarkAfterTime(ped5);
	
	
	
					ped6 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
					ped6.LodDistance = 165;
					ped6.SetIntoVehicle(jeep2, GTA.VehicleSeat.Passenger);
					ped6.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun6BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun6BJ == 1){ ped6.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun6BJ == 2){ ped6.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun6BJ == 3){ ped6.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun6BJ == 4){ ped6.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun6BJ == 5){ ped6.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped6.CanWrithe = false;
					MarkAfterTime(ped6);
					
					

					ped7 = World.CreatePed("s_m_y_blackops_03", Vector3.Zero);
					ped7.LodDistance = 165;
					ped7.SetIntoVehicle(jeep2, GTA.VehicleSeat.LeftRear);
					ped7.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun7BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun7BJ == 1){ ped7.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun7BJ == 2){ ped7.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun7BJ == 3){ ped7.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun7BJ == 4){ ped7.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun7BJ == 5){ ped7.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped7.CanWrithe = false;
					MarkAfterTime(ped7);
					
					
					
					ped8 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
					ped8.LodDistance = 165;
					ped8.SetIntoVehicle(jeep2, GTA.VehicleSeat.RightRear);
					ped8.RelationshipGroup = WM.banditsGroup;
					
					int GiveGun8BJ = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
					if(GiveGun8BJ == 1){ ped8.Weapons.Give(GTW.CarbineRifleMk2, 999, true, true); }
					else if(GiveGun8BJ == 2){ ped8.Weapons.Give(GTW.SpecialCarbineMk2, 999, true, true); }
					else if(GiveGun8BJ == 3){ ped8.Weapons.Give(GTW.AssaultSMG, 999, true, true); }
					else if(GiveGun8BJ == 4){ ped8.Weapons.Give(GTW.SniperRifle, 999, true, true); }
					else if(GiveGun8BJ == 5){ ped8.Weapons.Give(GTW.AssaultShotgun, 999, true, true); }
					
					ped8.CanWrithe = false;
					MarkAfterTime(ped8);
				
					jeep2.EngineRunning = true;
					jeep2.LightsOn = true;
					jeep2.Speed = (jeep2.Speed + 15);
					MarkAfterTime(jeep2);
				}
			}
		}
	}
	
	private void ChangeLodDistanceAfterTime(Vehicle vehicle) 
	{
		
		long timer = Game.GameTime + 2000;
		EventHandler lod = null;
		Tick += lod = (object o, EventArgs k) =>
		{
			if ( (vehicle != null) && ( timer < Game.GameTime ) ) 
			{
				vehicle.LodDistance = 750;	
				Tick -= lod;
			}
		};
	}
	
	
	private void MarkAfterTime(Entity entity)
	{
		long timer = Game.GameTime + 3990;
		bool marked = false; 
		
		if (entity != null)
		{
			EventHandler mark = null;
			Tick += mark = (object o, EventArgs k) =>
			{
				if ( !marked && ( timer <= Game.GameTime ) )
				{
					entity.MarkAsNoLongerNeeded();	
					marked = true; 	
					Tick -= mark;
				}
			};
		}
	}
	
	private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
	
}
