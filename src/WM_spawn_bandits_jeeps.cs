/*
 * Spawns one or two vehicles of armed peds on a road ahead of the camera when a shared chance
 * counter falls in the 50–100 band, then hands each spawned entity back to the game a few seconds
 * later. On every tick, Spawn reads WM.modEnabled and WM_chances.chanceBanditsJeeps, resets that
 * counter to 0 and increments WM_chances.totalSpawnedBanditsEntity, so each qualifying counter
 * value produces one spawn attempt. For each vehicle it picks a random model, moves it to the
 * street nearest a point 205 units in front of the camera, fills four seats with peds in
 * WM.banditsGroup and gives each a random weapon. MarkAfterTime attaches a one-shot Tick handler
 * per entity that marks it as no longer needed after 3990 ms of game time, and OnAbort only raises
 * a flag that WM_menu_ui reads.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Windows.Forms;

public class WM_spawn_bandits_jeeps : Script
{
    /// <summary>
    /// Hold the most recently spawned vehicles and occupants; each spawn overwrites them, so they
    /// refer only to the latest group, never to earlier ones still in the world.
    /// </summary>
    public static Vehicle jeep1, jeep2;
    /// <summary>
    /// ped1–ped4 ride in jeep1 and ped5–ped8 in jeep2, seated driver, front passenger, left rear
    /// and right rear in that order.
    /// </summary>
    public static Ped ped1, ped2, ped3, ped4, ped5, ped6, ped7, ped8;
    /// <summary>
    /// Captured once when the script is constructed, so these refer to the character and player
    /// current at that moment rather than being re-read each tick.
    /// </summary>
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;
	
	/// <summary>
	/// Subscribing Spawn to Tick makes the spawn check run every script frame; the counter reset
	/// inside Spawn is what keeps a single qualifying value from spawning again on the next frame.
	/// </summary>
	public WM_spawn_bandits_jeeps()
	{
        Tick += Spawn;
        Aborted += OnAbort;
	}
	
	/// <summary>
	/// Runs every tick; does nothing unless the mod is on and the shared counter is between 50 and
	/// 100 inclusive, e.g. 75 spawns while 49 or 101 does not.
	/// </summary>
	private void Spawn(object sender, EventArgs e)
	{	
        if (WM.modEnabled && WM_chances.chanceBanditsJeeps >= 50 && WM_chances.chanceBanditsJeeps <= 100)
        {
            // Counted once per spawn attempt, before any vehicle is created, so the total rises
            // even if the street check or vehicle creation later fails.
            WM_chances.totalSpawnedBanditsEntity++;

            // Resetting here means the next ticks skip spawning until other code raises the
            // counter back into the 50–100 band.
            WM_chances.chanceBanditsJeeps = 0;

            // With the native's exclusive upper bound this yields 1 or 2; the later model ranges
            // (1, 12) and (1, 6) rely on the same convention to produce 1–11 and 1–5.
            int jeepCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);

            // Always true for the values above, so the first vehicle is attempted on every
            // qualifying tick and the second only when jeepCount is 2.
            if (jeepCount >= 1)
            {
                // Takes the point 205 units straight ahead of the camera and requires the nearest
                // street position to lie within 50 units of it; for example a point over an open
                // field 80 units from any road fails, and no first vehicle is spawned.
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)))) <= 50)
                {
                    // Picks one of eleven models, 1 through 11, each handled by its own branch
                    // below.
                    int jeep1Model = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 12);

                    if (jeep1Model == 1)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        // A failed creation returns from the whole handler, so neither vehicle nor
                        // any ped is spawned on this attempt, while the counter reset and spawn
                        // total above have already been applied.
                        if (jeep1 == null) return;
                        // Creation happens at the raw camera-offset point and PlaceOnNextStreet
                        // then moves the vehicle onto the road, which the distance check above
                        // ensures is within 50 units.
                        jeep1.PlaceOnNextStreet();
                        // Keeps the vehicle rendered out to 200 units, so it stays visible at
                        // roughly the 205-unit spawn distance.
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 2)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 3)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 4)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 5)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 6)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.FQ2, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 7)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.RancherXL, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 8)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Felon, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 9)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Oracle, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 10)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Pony, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }
                    else if (jeep1Model == 11)
                    {
                        jeep1 = World.CreateVehicle(VehicleHash.Surfer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep1 == null) return;
                        jeep1.PlaceOnNextStreet();
                        jeep1.LodDistance = 200;
                    }

                    // Settles the vehicle onto the ground after the street placement so it does
                    // not start floating or sunk.
                    jeep1.PlaceOnGround();

                    // Peds are created at the world origin and immediately moved into a seat, so
                    // where they are created does not matter.
                    ped1 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
                    ped1.LodDistance = 165;
                    // The driver must be seated before CruiseWithVehicle below, since that task
                    // reads ped1.CurrentVehicle.
                    ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);
                    // Group membership is what ties these peds to the relationships
                    // WM.banditsGroup has with others.
                    ped1.RelationshipGroup = WM.banditsGroup;

                    // Chooses one of five weapons, values 1–5; the same draw is repeated
                    // independently for every ped.
                    int ped1Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped1Weapon == 1)
                    {
                        // Gives 999 rounds and equips the weapon in hand immediately.
                        ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped1Weapon == 2)
                    {
                        ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped1Weapon == 3)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped1Weapon == 4)
                    {
                        ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped1Weapon == 5)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    // Disabling writhing keeps wounded peds from going into the on-ground injured
                    // state.
                    ped1.CanWrithe = false;
                    // Only the drivers get a driving task; at 15 the vehicle cruises through
                    // traffic and IgnoreLights lets it run red lights.
                    ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f);
                    ped1.DrivingStyle = DrivingStyle.IgnoreLights;
                    // Scheduled right after setup, so the 3990 ms delay counts from this ped's
                    // spawn rather than from the end of Spawn.
                    MarkAfterTime(ped1);
                    ped2 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
                    ped2.LodDistance = 165;
                    ped2.SetIntoVehicle(jeep1, VehicleSeat.RightFront);
                    ped2.RelationshipGroup = WM.banditsGroup;

                    int ped2Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped2Weapon == 1)
                    {
                        ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped2Weapon == 2)
                    {
                        ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped2Weapon == 3)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped2Weapon == 4)
                    {
                        ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped2Weapon == 5)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    // Passengers get no task of their own and stay seated until the game's AI or
                    // later events move them.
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
                    }
                    else if (ped3Weapon == 2)
                    {
                        ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped3Weapon == 3)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped3Weapon == 4)
                    {
                        ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped3Weapon == 5)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped3.CanWrithe = false;
                    MarkAfterTime(ped3);

                    ped4 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
                    ped4.LodDistance = 165;
                    ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);
                    ped4.RelationshipGroup = WM.banditsGroup;

                    int ped4Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped4Weapon == 1)
                    {
                        ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped4Weapon == 2)
                    {
                        ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped4Weapon == 3)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped4Weapon == 4)
                    {
                        ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped4Weapon == 5)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped4.CanWrithe = false;
                    MarkAfterTime(ped4);

                    // Engine on, lights on and an initial 15 added to speed so the vehicle is
                    // already moving when the driver's cruise task takes over.
                    jeep1.EngineRunning = true;
                    jeep1.LightsOn = true;
                    jeep1.Speed += 15f;
                    // The vehicle is marked last, after all its occupants have been scheduled.
                    MarkAfterTime(jeep1);
                }
            }

            // Only reached when jeepCount is 2; it repeats the first vehicle's steps against jeep2
            // and ped5–ped8.
            if (jeepCount >= 2)
            {
                // Re-checks the same camera-offset point, so both vehicles are aimed at the same
                // street location and each is moved onto the road independently.
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)))) <= 50)
                {
                    // Draws only 1–5, limiting the second vehicle to the first five models of the
                    // first vehicle's list.
                    int jeep2Model = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (jeep2Model == 1)
                    {
                        jeep2 = World.CreateVehicle(VehicleHash.Patriot, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        // A null here returns after the first vehicle and its crew are already
                        // fully spawned and scheduled.
                        if (jeep2 == null) return;
                        jeep2.PlaceOnNextStreet();
                        jeep2.LodDistance = 200;
                    }
                    else if (jeep2Model == 2)
                    {
                        jeep2 = World.CreateVehicle(VehicleHash.Cavalcade, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep2 == null) return;
                        jeep2.PlaceOnNextStreet();
                        jeep2.LodDistance = 200;
                    }
                    else if (jeep2Model == 3)
                    {
                        jeep2 = World.CreateVehicle(VehicleHash.Granger, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep2 == null) return;
                        jeep2.PlaceOnNextStreet();
                        jeep2.LodDistance = 200;
                    }
                    else if (jeep2Model == 4)
                    {
                        jeep2 = World.CreateVehicle(VehicleHash.Landstalker, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep2 == null) return;
                        jeep2.PlaceOnNextStreet();
                        jeep2.LodDistance = 200;
                    }
                    else if (jeep2Model == 5)
                    {
                        jeep2 = World.CreateVehicle(VehicleHash.Seminole, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        if (jeep2 == null) return;
                        jeep2.PlaceOnNextStreet();
                        jeep2.LodDistance = 200;
                    }

                    // Same ground settling as for jeep1, done before the crew is seated.
                    jeep2.PlaceOnGround();

                    ped5 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
                    ped5.LodDistance = 165;
                    ped5.SetIntoVehicle(jeep2, VehicleSeat.Driver);
                    ped5.RelationshipGroup = WM.banditsGroup;

                    int ped5Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped5Weapon == 1)
                    {
                        ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped5Weapon == 2)
                    {
                        ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped5Weapon == 3)
                    {
                        ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped5Weapon == 4)
                    {
                        ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped5Weapon == 5)
                    {
                        ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped5.CanWrithe = false;
                    // ped5 drives jeep2 with the same speed and driving style as ped1 drives
                    // jeep1.
                    ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15f);
                    ped5.DrivingStyle = DrivingStyle.IgnoreLights;
                    MarkAfterTime(ped5);

                    ped6 = World.CreatePed("s_m_y_blackops_02", Vector3.Zero);
                    ped6.LodDistance = 165;
                    ped6.SetIntoVehicle(jeep2, VehicleSeat.RightFront);
                    ped6.RelationshipGroup = WM.banditsGroup;

                    int ped6Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped6Weapon == 1)
                    {
                        ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped6Weapon == 2)
                    {
                        ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped6Weapon == 3)
                    {
                        ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped6Weapon == 4)
                    {
                        ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped6Weapon == 5)
                    {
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
                    }
                    else if (ped7Weapon == 2)
                    {
                        ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped7Weapon == 3)
                    {
                        ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped7Weapon == 4)
                    {
                        ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped7Weapon == 5)
                    {
                        ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped7.CanWrithe = false;
                    MarkAfterTime(ped7);

                    ped8 = World.CreatePed("s_m_y_blackops_01", Vector3.Zero);
                    ped8.LodDistance = 165;
                    ped8.SetIntoVehicle(jeep2, VehicleSeat.RightRear);
                    ped8.RelationshipGroup = WM.banditsGroup;

                    int ped8Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

                    if (ped8Weapon == 1)
                    {
                        ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (ped8Weapon == 2)
                    {
                        ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (ped8Weapon == 3)
                    {
                        ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (ped8Weapon == 4)
                    {
                        ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (ped8Weapon == 5)
                    {
                        ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped8.CanWrithe = false;
                    MarkAfterTime(ped8);

                    // Same start-up as jeep1: engine, lights and an added 15 to speed before the
                    // driver's task takes effect.
                    jeep2.EngineRunning = true;
                    jeep2.LightsOn = true;
                    jeep2.Speed += 15f;
                    MarkAfterTime(jeep2);
                }
            }
        }
	}

    /// <summary>
    /// Schedules a one-time release of an entity to the game's own cleanup after 3990 ms of game
    /// time; each call adds its own Tick handler, so ten entities spawned together add ten handlers
    /// that each remove themselves.
    /// </summary>
    void MarkAfterTime(Entity entity)
    {
        // Game time is in milliseconds, so a spawn at game time 100000 is released on the first
        // tick at or after 103990.
        long timer = Game.GameTime + 3990;
        // Guards against marking twice if the handler runs again before its removal from Tick
        // takes effect.
        bool marked = false;
        // Declared before assignment so the lambda can refer to itself and unsubscribe with Tick
        // -= mark.
        EventHandler mark = null;
        // A null entity gets no handler, so nothing is scheduled for it; once marked, the entity
        // may be removed by the game while the static fields above still reference it.
        if (entity != null)
            Tick += mark = (object o, EventArgs k) => { if (!marked && timer <= Game.GameTime) { entity.MarkAsNoLongerNeeded(); marked = true; Tick -= mark; } };
    }

    /// <summary>
    /// Does no cleanup of spawned entities; it only raises the flag that WM_menu_ui reads.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
