/*
 * Spawns one randomly chosen military scenario when other code sets WM.becomeInRandomScenario: the
 * player becomes a marine, gets weapons and is seated in, or placed beside, military vehicles
 * crewed by armed peds in WM.armyGroup. Spawn runs on every tick but acts only while that flag is
 * set, and clears it at the end, so each request produces one scenario. Behaviour that must
 * outlast one frame is handed to helper methods. Each helper attaches its own Tick lambda, whose
 * captured locals hold that entity's timers and flags; these cover delayed release, LOD changes,
 * scripted flight, reseating crew and jump timing. Public static fields expose the scenario number
 * and the spawned vehicles and peds.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;
using System.Windows.Forms;

/// <summary>
/// Runs as a script whose Tick event drives both the one-shot spawn and every per-entity follow-up
/// lambda added by the helpers below.
/// </summary>
public class WM_becomeRandom : Script
{
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;
    /// <summary>
    /// When false, the next run uses the value already stored in chance instead of drawing one, and
    /// then sets this back to true. A preset number therefore applies to a single spawn only.
    /// </summary>
    public static bool autoChance = true;
    /// <summary>
    /// Scenario number. Values 1 to 8 each have their own branch and 9 or more share the last
    /// branch. A value below 1 matches no branch, so only the model change, flag reset and fade
    /// happen.
    /// </summary>
    public static int chance = 1;

    /// <summary>
    /// Holds the most recently spawned vehicles. Each run overwrites only the fields its branch
    /// uses. jeep1 is reused by branches 1, 2, 3 and the last branch, and plane1 by branches 5 and
    /// 8.
    /// </summary>
    public static Vehicle jeep1 = null;
    public static Vehicle jeep2 = null;
    public static Vehicle jeep3 = null;
    public static Vehicle truck1 = null;
    public static Vehicle helicopter1 = null;
    public static Vehicle plane1 = null;
    public static Vehicle strikeforce1 = null;

    /// <summary>
    /// Holds the most recent crew members, each overwritten whenever its seat is filled again.
    /// Branches 4 and 8 declare locals named ped1 to ped3, which hide these fields, so their crews
    /// are not stored here.
    /// </summary>
    public static Ped ped1 = null;
    public static Ped ped2 = null;
    public static Ped ped3 = null;
    public static Ped ped4 = null;
    public static Ped ped5 = null;
    public static Ped ped6 = null;
    public static Ped ped7 = null;
    public static Ped ped8 = null;
    public static Ped ped9 = null;
    public static Ped ped10 = null;
    public static Ped ped11 = null;
    public static Ped ped12 = null;

    /// <summary>
    /// Subscribes once at construction. Every later behaviour hangs off these two events.
    /// </summary>
    public WM_becomeRandom()
    {
        // Spawn is checked every frame. The lambdas that the helpers add to Tick run alongside it
        // in the same event.
        Tick += Spawn;
        Aborted += OnAbort;
    }


    /// <summary>
    /// Tick handler that performs the whole spawn in a single frame. The flag test at the top makes
    /// it a no-op on every other tick.
    /// </summary>
    private void Spawn(object sender, EventArgs e)
    {
        // Set elsewhere in the program. The end of this block resets it, so a request yields
        // exactly one scenario.
        if (WM.becomeInRandomScenario)
        {
            // The model is changed before the outfit is randomized, so the randomization applies
            // to the marine model just set.
            Game.Player.ChangeModel("s_m_y_marine_03");
            Game.Player.Character.RandomizeOutfit();

            // Draws the scenario number only when no preset is pending. With the bounds 1 and 10,
            // a result of 9 or above falls into the last branch.
            if (autoChance) { chance = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 10); }
            // Re-arms automatic drawing after a preset chance has been consumed, so the following
            // run draws again.
            if (!autoChance) { autoChance = true; }

            // Branch 1: one Crusader with up to four marines, and the player placed into whichever
            // seat the seat draw selects.
            if (chance == 1)
            {
                // The rifle is equipped in hand. The pistol is only added to the inventory,
                // because its equip flag is false.
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);

                // Spawns the vehicle at a random distance of 500 to 5000 units around the player.
                // The next line moves it onto a road.
                jeep1 = World.CreateVehicle(VehicleHash.Crusader, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                // Snaps the vehicle to the nearest street so the driver can cruise. Without this
                // it could sit off-road at the random point.
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
                int secondRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                // Builds the driver: spawned at the origin, then warped into the seat, made a
                // non-cop, put in the army group and given one of five weapons. A random value of
                // 1 gives the carbine rifle and 5 the shotgun, and any other value gives none from
                // the list. The driver is given a cruise task at 15 that ignores lights, is
                // released after 3 s and is held in the seat for 5 s.
                if (secondRandom != 1) { ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped1.LodDistance = 165; ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped1, false); ped1.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped1.CanWrithe = false; ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f); ped1.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped1); AlwaysSetPedIntoVehicleTimed(ped1, ped1.CurrentVehicle, VehicleSeat.Driver, 5000); }
                // Passengers follow the driver template but get no driving task. They are released
                // after 3 s and reseated for 5 s, so they are not thrown out while the vehicle
                // starts moving.
                if (secondRandom != 2) { ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped2.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped2); AlwaysSetPedIntoVehicleTimed(ped2, ped2.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (secondRandom != 3) { ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped3.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped3); AlwaysSetPedIntoVehicleTimed(ped3, ped3.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (secondRandom != 4) { ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped4.LodDistance = 165; ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped4, false); ped4.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped4.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped4); AlwaysSetPedIntoVehicleTimed(ped4, ped4.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                // The player is seated after the crew, into the single seat the draw left empty.
                if (secondRandom == 1) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Driver); }
                if (secondRandom == 2) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Passenger); }
                if (secondRandom == 3) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); }
                if (secondRandom == 4) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.RightRear); }
                // Engine, lights and an extra 15 of speed make the vehicle start already moving
                // instead of from a standstill.
                jeep1.EngineRunning = true;
                jeep1.LightsOn = true;
                jeep1.Speed = jeep1.Speed + 15f;
                // The vehicle is released after 3 s, so the game may clean it up once it no longer
                // matters.
                MarkEntityAsNoLongerNeededAfterTime(jeep1);
            }
            // Branch 2: two Crusaders in a column. A place draw decides which jeep the player
            // rides in, and a separate seat draw per jeep decides which seat is left for the
            // player.
            if (chance == 2)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);

                // Lead jeep, spawned and snapped to a street the same way as in branch 1.
                jeep1 = World.CreateVehicle(VehicleHash.Crusader, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
                int playerPlace = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
                // Seat draw for jeep1. It only moves the player when the place draw is 1. The crew
                // lines below skip the matching seat whatever jeep the player ends up in.
                int playerSeat = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                // Maps seat values 1 to 4 to driver, passenger, left rear and right rear. Any
                // other value leaves the player where they are.
                if (playerPlace == 1) { if (playerSeat == 1) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Driver); } if (playerSeat == 2) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Passenger); } if (playerSeat == 3) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); } if (playerSeat == 4) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.RightRear); } }
                if (playerSeat != 1) { ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped1.LodDistance = 165; ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped1, false); ped1.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped1.CanWrithe = false; ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f); ped1.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped1); AlwaysSetPedIntoVehicleTimed(ped1, ped1.CurrentVehicle, VehicleSeat.Driver, 5000); }
                if (playerSeat != 2) { ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped2.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped2); AlwaysSetPedIntoVehicleTimed(ped2, ped2.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (playerSeat != 3) { ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped3.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped3); AlwaysSetPedIntoVehicleTimed(ped3, ped3.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (playerSeat != 4) { ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped4.LodDistance = 165; ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped4, false); ped4.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped4.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped4); AlwaysSetPedIntoVehicleTimed(ped4, ped4.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                jeep1.EngineRunning = true;
                jeep1.LightsOn = true;
                jeep1.Speed = jeep1.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(jeep1);

                // Second jeep, placed 8 units ahead along jeep1's local forward axis. Copying
                // jeep1's heading keeps the two aligned in one lane.
                jeep2 = World.CreateVehicle(VehicleHash.Crusader, jeep1.GetOffsetInWorldCoords(new Vector3(0, 8, 0)));
                jeep2.Heading = jeep1.Heading;
                jeep2.LodDistance = 200;
                // Separate seat draw for jeep2. It decides which of ped5 to ped8 is skipped and,
                // when the place draw is 2 or more, where the player sits.
                int playerSeat1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                if (playerPlace >= 2) { if (playerSeat1 == 1) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.Driver); } if (playerSeat1 == 2) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.Passenger); } if (playerSeat1 == 3) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.LeftRear); } if (playerSeat1 == 4) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.RightRear); } }
                // Only jeep drivers get the cruise task, so each jeep moves under its own driver
                // rather than following another.
                if (playerSeat1 != 1) { ped5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped5.LodDistance = 165; ped5.SetIntoVehicle(jeep2, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped5, false); ped5.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped5.CanWrithe = false; ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15f); ped5.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped5); AlwaysSetPedIntoVehicleTimed(ped5, ped5.CurrentVehicle, VehicleSeat.Driver, 5000); }
                if (playerSeat1 != 2) { ped6 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped6.LodDistance = 165; ped6.SetIntoVehicle(jeep2, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped6, false); ped6.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped6.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped6); AlwaysSetPedIntoVehicleTimed(ped6, ped6.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (playerSeat1 != 3) { ped7 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped7.LodDistance = 165; ped7.SetIntoVehicle(jeep2, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped7, false); ped7.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped7.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped7); AlwaysSetPedIntoVehicleTimed(ped7, ped7.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (playerSeat1 != 4) { ped8 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped8.LodDistance = 165; ped8.SetIntoVehicle(jeep2, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped8, false); ped8.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped8.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped8); AlwaysSetPedIntoVehicleTimed(ped8, ped8.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                // Starts jeep2 with the same boost as jeep1, so the pair leave at a matching pace.
                jeep2.EngineRunning = true;
                jeep2.LightsOn = true;
                jeep2.Speed = jeep2.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(jeep2);
            }
            // Branch 3: same as branch 2 plus a third jeep behind the first. Place values of 3 or
            // more also put the player into jeep3.
            if (chance == 3)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);

                jeep1 = World.CreateVehicle(VehicleHash.Crusader, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
                // Place draw for branch 3. A value of 1 targets jeep1 and 2 targets jeep2. A value
                // of 3 or more satisfies both the jeep2 and the jeep3 test, so the player is
                // seated twice and ends in jeep3.
                int playerPlace = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
                int playerSeat = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                if (playerPlace == 1) { if (playerSeat == 1) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Driver); } if (playerSeat == 2) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Passenger); } if (playerSeat == 3) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); } if (playerSeat == 4) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.RightRear); } }
                if (playerSeat != 1) { ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped1.LodDistance = 165; ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped1, false); ped1.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped1.CanWrithe = false; ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f); ped1.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped1); AlwaysSetPedIntoVehicleTimed(ped1, ped1.CurrentVehicle, VehicleSeat.Driver, 5000); }
                if (playerSeat != 2) { ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped2.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped2); AlwaysSetPedIntoVehicleTimed(ped2, ped2.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (playerSeat != 3) { ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped3.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped3); AlwaysSetPedIntoVehicleTimed(ped3, ped3.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (playerSeat != 4) { ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped4.LodDistance = 165; ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped4, false); ped4.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped4.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped4); AlwaysSetPedIntoVehicleTimed(ped4, ped4.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                jeep1.EngineRunning = true;
                jeep1.LightsOn = true;
                jeep1.Speed = jeep1.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(jeep1);

                // Jeep2 again starts 8 units ahead of jeep1.
                jeep2 = World.CreateVehicle(VehicleHash.Crusader, jeep1.GetOffsetInWorldCoords(new Vector3(0, 8, 0)));
                jeep2.Heading = jeep1.Heading;
                jeep2.LodDistance = 200;
                int playerSeat1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                if (playerPlace >= 2) { if (playerSeat1 == 1) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.Driver); } if (playerSeat1 == 2) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.Passenger); } if (playerSeat1 == 3) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.LeftRear); } if (playerSeat1 == 4) { Game.Player.Character.SetIntoVehicle(jeep2, VehicleSeat.RightRear); } }
                if (playerSeat1 != 1) { ped5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped5.LodDistance = 165; ped5.SetIntoVehicle(jeep2, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped5, false); ped5.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped5.CanWrithe = false; ped5.Task.CruiseWithVehicle(ped5.CurrentVehicle, 15f); ped5.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped5); AlwaysSetPedIntoVehicleTimed(ped5, ped5.CurrentVehicle, VehicleSeat.Driver, 5000); }
                if (playerSeat1 != 2) { ped6 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped6.LodDistance = 165; ped6.SetIntoVehicle(jeep2, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped6, false); ped6.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped6.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped6); AlwaysSetPedIntoVehicleTimed(ped6, ped6.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (playerSeat1 != 3) { ped7 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped7.LodDistance = 165; ped7.SetIntoVehicle(jeep2, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped7, false); ped7.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped7.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped7); AlwaysSetPedIntoVehicleTimed(ped7, ped7.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (playerSeat1 != 4) { ped8 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped8.LodDistance = 165; ped8.SetIntoVehicle(jeep2, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped8, false); ped8.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped8.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped8); AlwaysSetPedIntoVehicleTimed(ped8, ped8.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                jeep2.EngineRunning = true;
                jeep2.LightsOn = true;
                jeep2.Speed = jeep2.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(jeep2);

                // Jeep3 uses offset y -8, which puts it 8 units behind jeep1 and forms a
                // three-vehicle column with jeep1 in the middle.
                jeep3 = World.CreateVehicle(VehicleHash.Crusader, jeep1.GetOffsetInWorldCoords(new Vector3(0, -8, 0)));
                jeep3.Heading = jeep1.Heading;
                jeep3.LodDistance = 200;
                // Seat draw for jeep3, used for ped9 to ped12 and for the player when the place
                // draw reaches 3.
                int playerSeat2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
                if (playerPlace >= 3) { if (playerSeat2 == 1) { Game.Player.Character.SetIntoVehicle(jeep3, VehicleSeat.Driver); } if (playerSeat2 == 2) { Game.Player.Character.SetIntoVehicle(jeep3, VehicleSeat.Passenger); } if (playerSeat2 == 3) { Game.Player.Character.SetIntoVehicle(jeep3, VehicleSeat.LeftRear); } if (playerSeat2 == 4) { Game.Player.Character.SetIntoVehicle(jeep3, VehicleSeat.RightRear); } }
                // Unlike the other drivers, ped9 is also marked as no longer needed immediately,
                // besides the 3 s timed release and the 5 s reseating.
                if (playerSeat2 != 1) { ped9 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped9.LodDistance = 165; ped9.SetIntoVehicle(jeep3, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped9, false); ped9.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped9.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped9.CanWrithe = false; ped9.Task.CruiseWithVehicle(ped9.CurrentVehicle, 15f); MarkEntityAsNoLongerNeededAfterTime(ped9); ped9.DrivingStyle = DrivingStyle.IgnoreLights; ped9.MarkAsNoLongerNeeded(); AlwaysSetPedIntoVehicleTimed(ped9, ped9.CurrentVehicle, VehicleSeat.Driver, 5000); }
                if (playerSeat2 != 2) { ped10 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped10.LodDistance = 165; ped10.SetIntoVehicle(jeep3, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped10, false); ped10.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped10.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped10.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped10); AlwaysSetPedIntoVehicleTimed(ped10, ped10.CurrentVehicle, VehicleSeat.Passenger, 5000); }
                if (playerSeat2 != 3) { ped11 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped11.LodDistance = 165; ped11.SetIntoVehicle(jeep3, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped11, false); ped11.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped11.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped11.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped11.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped11.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped11.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped11.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped11); AlwaysSetPedIntoVehicleTimed(ped11, ped11.CurrentVehicle, VehicleSeat.LeftRear, 5000); }
                if (playerSeat2 != 4) { ped12 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped12.LodDistance = 165; ped12.SetIntoVehicle(jeep3, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped12, false); ped12.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped12.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped12.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped12.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped12.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped12.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped12.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped12); AlwaysSetPedIntoVehicleTimed(ped12, ped12.CurrentVehicle, VehicleSeat.RightRear, 5000); }
                jeep3.EngineRunning = true;
                jeep3.LightsOn = true;
                jeep3.Speed = jeep3.Speed + 15f;

                // Jeep3 is released on the same 3 s delay as the other vehicles.
                MarkEntityAsNoLongerNeededAfterTime(jeep3);
            }
            // Branch 4: an Annihilator helicopter spawned high in front of the camera. The player
            // sits in a rear seat, and scripted level flight is handled by
            // AddScriptFlyToHelicopter.
            if (chance == 4)
            {
                // A combat MG replaces the rifle here so the player can fire from the open rear
                // seat.
                Game.Player.Character.Weapons.Give(WeaponHash.CombatMG, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);
                // The offset is in camera space: 1000 units ahead and raised by the player's Z
                // plus 500, so spawning starts well above and away from the player.
                helicopter1 = World.CreateVehicle(VehicleHash.Annihilator, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 1000, Game.Player.Character.Position.Z + 500)));
                // Random heading from 0 to 360. The flight lambda captures this heading and holds
                // the aircraft on it.
                helicopter1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0, 360f);
                // Lifts the helicopter a further 40 units after spawning.
                helicopter1.Position = new Vector3(helicopter1.Position.X, helicopter1.Position.Y, helicopter1.Position.Z + 40);
                // Place draw: 1 puts the player in the left rear seat, and 2 or more in the right
                // rear seat.
                int playerPlace = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
                if (playerPlace == 1) { Game.Player.Character.SetIntoVehicle(helicopter1, VehicleSeat.LeftRear); }
                if (playerPlace >= 2) { Game.Player.Character.SetIntoVehicle(helicopter1, VehicleSeat.RightRear); }

                // Pilot, stored in a local that hides the ped1 field. The helicopter's Driver
                // property is used to reach it later.
                Ped ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                ped1.LodDistance = 165;
                ped1.SetIntoVehicle(helicopter1, VehicleSeat.Driver);
                ped1.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                // Caps driving speed at 25, matching the speed the flight lambda keeps setting.
                ped1.MaxDrivingSpeed = 25;
                Function.Call(Hash.SET_PED_AS_COP, ped1, false);
                ped1.RelationshipGroup = WM.armyGroup;
                ped1.CanWrithe = false;
                // Gives the pilot a drive task toward a point 999 units ahead of itself at speed
                // 25. The flight lambda also forces speed and rotation on its own.
                ped1.Task.DriveTo(helicopter1, ped1.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25);
                ped1.DrivingStyle = DrivingStyle.Rushed;
                // Released at once instead of on a timer, unlike the ground crews.
                ped1.MarkAsNoLongerNeeded();

                // Left-rear gunner, created only when the player is not there. A place value of 1
                // means the player took left rear, so this block is skipped. The very long wait
                // task keeps the gunner seated and idle, at about 9,999,999 ms.
                if (playerPlace != 1) { Ped ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(helicopter1, VehicleSeat.LeftRear); ped2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true); ped2.Task.Wait(9999999); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; ped2.CanWrithe = false; ped2.DrivingStyle = DrivingStyle.Rushed; ped2.MarkAsNoLongerNeeded(); }
                // Right-rear gunner, created only for place value 1. For 2 or 3 the player sits
                // right rear, so each rear seat holds exactly one occupant when the value is 1 to
                // 3.
                if (playerPlace != 2 && playerPlace != 3) { Ped ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(helicopter1, VehicleSeat.RightRear); ped3.Weapons.Give(WeaponHash.CombatMG, 2000, true, true); ped3.Task.Wait(9999999); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; ped3.CanWrithe = false; ped3.DrivingStyle = DrivingStyle.Rushed; ped3.MarkAsNoLongerNeeded(); }

                // The LOD starts at 280 and is raised to 600 two seconds later by
                // ChangeLodDistanceAfterTime.
                helicopter1.LodDistance = 280;
                // Driver is the pilot seated above. Full-auto firing affects only that ped's
                // shooting pattern.
                helicopter1.Driver.FiringPattern = FiringPattern.FullAuto;
                ChangeLodDistanceAfterTime(helicopter1);
                helicopter1.EngineRunning = true;
                helicopter1.LightsOn = true;
                // A boost of 25 matches the speed the flight lambda will keep enforcing.
                helicopter1.Speed = helicopter1.Speed + 25f;
                // Starts the per-tick loop that holds speed and heading until the helicopter is
                // low, damaged, driverless or the pilot fights.
                AddScriptFlyToHelicopter(helicopter1);
                MarkEntityAsNoLongerNeededAfterTime(helicopter1);
            }
            // Branch 5: the player alone in a Lazer jet, spawned high ahead of the camera like the
            // helicopter, with a parachute in hand.
            if (chance == 5)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.Parachute, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);
                // Uses the same camera-space spawn offset as branch 4.
                plane1 = World.CreateVehicle(VehicleHash.Lazer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 1000, Game.Player.Character.Position.Z + 500)));
                plane1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0, 360f);
                plane1.Position = new Vector3(plane1.Position.X, plane1.Position.Y, plane1.Position.Z + 40);
                // The player takes the driver seat, so no crew is created in this branch.
                Game.Player.Character.SetIntoVehicle(plane1, VehicleSeat.Driver);
                plane1.LodDistance = 280;
                ChangeLodDistanceAfterTime(plane1);
                plane1.EngineRunning = true;
                plane1.LightsOn = true;
                // A boost of 90 gives the jet enough speed at spawn to stay airborne.
                plane1.Speed = plane1.Speed + 90;
                MarkEntityAsNoLongerNeededAfterTime(plane1);
            }
            // Branch 6: the same setup as branch 5 with a Strikeforce and a larger speed boost of
            // 150.
            if (chance == 6)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.Parachute, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);
                strikeforce1 = World.CreateVehicle(VehicleHash.Strikeforce, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 1000, Game.Player.Character.Position.Z + 500)));
                strikeforce1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0, 360f);
                strikeforce1.Position = new Vector3(strikeforce1.Position.X, strikeforce1.Position.Y, strikeforce1.Position.Z + 40);
                Game.Player.Character.SetIntoVehicle(strikeforce1, VehicleSeat.Driver);
                strikeforce1.LodDistance = 280;
                ChangeLodDistanceAfterTime(strikeforce1);
                strikeforce1.EngineRunning = true;
                strikeforce1.LightsOn = true;
                strikeforce1.Speed = strikeforce1.Speed + 150;
                MarkEntityAsNoLongerNeededAfterTime(strikeforce1);
            }
            // Branch 7: a Barracks truck with six seats. The player takes one and marines fill the
            // other five.
            if (chance == 7)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);

                // Spawned 500 to 5000 units away and snapped to a street, like the jeeps.
                truck1 = World.CreateVehicle(VehicleHash.Barracks, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                truck1.PlaceOnNextStreet();
                truck1.LodDistance = 200;
                // Place draw over seats 1 to 6, in the order driver, passenger, left rear, right
                // rear, extra 1, extra 2. For example, 5 puts the player in ExtraSeat1, and ped5
                // is skipped.
                int playerPlace = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (playerPlace == 1) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.Driver); }
                if (playerPlace == 2) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.Passenger); }
                if (playerPlace == 3) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.LeftRear); }
                if (playerPlace == 4) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.RightRear); }
                if (playerPlace == 5) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat1); }
                if (playerPlace == 6) { Game.Player.Character.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat2); }
                // Truck crew follow the jeep templates but are not kept seated. Only the 3 s
                // release follows them.
                if (playerPlace != 1) { ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped1.LodDistance = 165; ped1.SetIntoVehicle(truck1, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped1, false); ped1.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped1.CanWrithe = false; ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f); ped1.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped1); }
                if (playerPlace != 2) { ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(truck1, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped2.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped2); }
                if (playerPlace != 3) { ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(truck1, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped3.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped3); }
                if (playerPlace != 4) { ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped4.LodDistance = 165; ped4.SetIntoVehicle(truck1, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped4, false); ped4.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped4.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped4); }
                if (playerPlace != 5) { ped5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped5.LodDistance = 165; ped5.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat1); Function.Call(Hash.SET_PED_AS_COP, ped5, false); ped5.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped5.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped5); }
                // The last crew slot, skipped only when the place draw is 6.
                if (playerPlace != 6) { ped6 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped6.LodDistance = 165; ped6.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat2); Function.Call(Hash.SET_PED_AS_COP, ped6, false); ped6.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped6.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped6); }
                truck1.EngineRunning = true;
                truck1.LightsOn = true;
                truck1.Speed = truck1.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(truck1);
            }
            // Branch 8: the player and one marine stand inside the cargo hold of a Titan that is
            // lifted 300 units, its rear door torn off and eased up to speed, and the marine jumps
            // out on a timer.
            if (chance == 8)
            {
                // None of the three weapons is equipped. The parachute gets 3 in ammo.
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, false, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);
                Game.Player.Character.Weapons.Give(WeaponHash.Parachute, 3, false, true);
                // The Titan is first placed on a street near a random point, which gives a valid
                // ground position to lift from.
                plane1 = World.CreateVehicle(VehicleHash.Titan, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                plane1.PlaceOnNextStreet();
                plane1.LodDistance = 200;
                // Raises the plane 300 units above the street position.
                plane1.Position = new Vector3(plane1.Position.X, plane1.Position.Y, plane1.Position.Z + 300);
                // Puts the player at local offset (0, -1, -0.85), inside the fuselage just behind
                // the plane's origin and below it.
                Game.Player.Character.Position = plane1.GetOffsetInWorldCoords(new Vector3(0, -1, -0.85f));
                Game.Player.Character.Heading = plane1.Heading + 180;
                // The marine spawns 5.25 units back, between the player and the opening. The local
                // hides the ped1 field.
                Ped ped1 = World.CreatePed("s_m_y_marine_03", plane1.GetOffsetInWorldCoords(new Vector3(0, -5.25f, -0.85f)));
                ped1.LodDistance = 165;
                Function.Call(Hash.SET_PED_AS_COP, ped1, false);
                // Matches the player's heading, so the marine also faces the rear opening.
                ped1.Heading = Game.Player.Character.Heading;
                ped1.RelationshipGroup = WM.armyGroup;
                // Draws one weapon from 1 to 5. Only value 1 equips it, and the others only add
                // it.
                int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); }
                else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, false, true); }
                else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, false, true); }
                else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, false, true); }
                else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, false, true); }
                ped1.CanWrithe = false;
                // Jump after 2000 ms and parachute task after 6000 ms. TaskJumpFromTitan also
                // hands over a parachute first.
                TaskJumpFromTitan(ped1, 2000, 6000, plane1);
                // Both peds have ragdoll disabled while within 10 units of the plane, so the
                // plane's motion does not knock them over inside the hold.
                MakeNoRagdollIfNearWithVehicle(ped1, plane1);
                MarkEntityAsNoLongerNeededAfterTime(ped1);
                MakeNoRagdollIfNearWithVehicle(Game.Player.Character, plane1);

                // A LOD of 1000 keeps the large plane drawn from far away while the player is
                // aboard and after jumping.
                plane1.LodDistance = 1000;
                plane1.EngineRunning = true;
                plane1.LightsOn = true;
                // Starts at zero because the flight lambda ramps speed from 0 toward 30.
                plane1.Speed = 0;
                // Removing the trunk door opens the rear of the hold for jumping.
                plane1.BreakDoor(VehicleDoor.Trunk);
                // Eased flight at 30: speed rises by 1 every 350 ms, so it reaches 30 after 30
                // steps, about 10.5 s.
                AddScriptFlyToPlane(plane1, 30f, true);
                MarkEntityAsNoLongerNeededAfterTime(plane1);
            }
            // Last branch, for chance 9 or higher: a Barrage with up to four marines that are kept
            // seated indefinitely, and the player in a rear seat.
            if (chance >= 9)
            {
                Game.Player.Character.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                Game.Player.Character.Weapons.Give(WeaponHash.PistolMk2, 999, false, true);

                // A Barrage replaces the Crusader, spawned and snapped to a street as before.
                jeep1 = World.CreateVehicle(VehicleHash.Barrage, Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 500f, 5000f)));
                jeep1.PlaceOnNextStreet();
                jeep1.LodDistance = 200;
                // Seat draw starting at 3. Values 1 and 2 cannot occur, so driver and passenger
                // are always crewed. A value of 3 gives the player left rear and skips ped3, and 4
                // or more gives right rear and skips ped4.
                int secondRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 3, 5);
                // This driver cruises at 30 rather than 15 and is reseated every tick with no time
                // limit, through AlwaysSetPedIntoVehicle.
                if (secondRandom != 1) { ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped1.LodDistance = 165; ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver); Function.Call(Hash.SET_PED_AS_COP, ped1, false); ped1.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped1.CanWrithe = false; ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 30f); ped1.DrivingStyle = DrivingStyle.IgnoreLights; MarkEntityAsNoLongerNeededAfterTime(ped1); AlwaysSetPedIntoVehicle(ped1, ped1.CurrentVehicle, VehicleSeat.Driver); }
                // The passenger is the only crew member here that is not kept in its seat.
                if (secondRandom != 2) { ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped2.LodDistance = 165; ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger); Function.Call(Hash.SET_PED_AS_COP, ped2, false); ped2.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped2.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped2); }
                if (secondRandom != 3) { ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped3.LodDistance = 165; ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); Function.Call(Hash.SET_PED_AS_COP, ped3, false); ped3.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped3.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped3); AlwaysSetPedIntoVehicle(ped3, ped3.CurrentVehicle, VehicleSeat.LeftRear); }
                if (secondRandom != 4) { ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero); ped4.LodDistance = 165; ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear); Function.Call(Hash.SET_PED_AS_COP, ped4, false); ped4.RelationshipGroup = WM.armyGroup; int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6); if (random == 1) { ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true); } else if (random == 2) { ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true); } else if (random == 3) { ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true); } else if (random == 4) { ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true); } else if (random == 5) { ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true); } ped4.CanWrithe = false; MarkEntityAsNoLongerNeededAfterTime(ped4); AlwaysSetPedIntoVehicle(ped4, ped4.CurrentVehicle, VehicleSeat.RightRear); }
                if (secondRandom == 1) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Driver); }
                if (secondRandom == 2) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.Passenger); }
                if (secondRandom == 3) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.LeftRear); }
                // Written as >= 4 so any value above 4 still seats the player at right rear.
                if (secondRandom >= 4) { Game.Player.Character.SetIntoVehicle(jeep1, VehicleSeat.RightRear); }
                jeep1.EngineRunning = true;
                jeep1.LightsOn = true;
                jeep1.Speed = jeep1.Speed + 15f;
                MarkEntityAsNoLongerNeededAfterTime(jeep1);
            }

            // Cleared only after every spawn call, so the next tick's Spawn returns immediately
            // until another request sets the flag.
            WM.becomeInRandomScenario = false;
            // Fades the screen in over 1250 ms once the scenario is in place.
            Game.FadeScreenIn(1250);
        }
    }






    /// <summary>
    /// Turns a ped into a military unit with 200 health and 200 armor. Non-player peds also lose
    /// writhing and join the army group, and the player instead becomes the marine model.
    /// </summary>
    private void MakeMilitaryFromPed(Ped ped)
    {
        // Writhing and group change are limited to non-player peds. The player keeps their own
        // relationship group.
        if (ped != Game.Player.Character)
        {
            ped.CanWrithe = false;
        }
        // Health and armor are set on the passed ped before any model change.
        ped.Health = 200;
        ped.Armor = 200;
        if (ped != Game.Player.Character)
        {
            ped.RelationshipGroup = WM.armyGroup;
        }
        if (ped == Game.Player.Character)
        {
            Game.Player.ChangeModel("s_m_y_marine_03"); 
        }
        // Randomizes the player's outfit even when the ped passed in is not the player.
        Game.Player.Character.RandomizeOutfit();
    }





    /// <summary>
    /// Marks an entity as no longer needed 3000 ms of game time after the call. Until then the
    /// script keeps it alive, and afterwards the game may remove it.
    /// </summary>
    private void MarkEntityAsNoLongerNeededAfterTime(Entity entity)
    {
        // Captured by the lambda. Together with the unsubscribe, it ensures the entity is marked
        // only once.
        bool marked = false;
        // Deadline in game milliseconds, so paused time does not count toward the 3 s.
        long timer = Game.GameTime + 3000;

        // Declared before assignment so the lambda can refer to itself and remove itself from
        // Tick.
        EventHandler mark = null;
        // The assignment inside the += captures the same delegate instance that is later removed.
        Tick += mark = (o, k) =>
        {
            // The strict comparison fires on the first tick after the deadline has passed.
            if (timer < Game.GameTime && !marked)
            {
                entity.MarkAsNoLongerNeeded();
                marked = true;
                Tick -= mark;
            }
        };
    }

    /// <summary>
    /// Raises a vehicle's LOD distance to 600 once 2000 ms of game time have passed. The callers
    /// set 280 first.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;

        EventHandler lod = null;
        Tick += lod = (o, k) =>
        {
            // Checks only the captured reference. While it is non-null, the delay runs as normal.
            if (vehicle != null)
            {
                if (timer < Game.GameTime)
                {
                    // After this the handler removes itself, so the change happens once.
                    vehicle.LodDistance = 600;
                    Tick -= lod;
                }
            }
        };
    }

    /// <summary>
    /// Per-tick loop that keeps a helicopter flying level at speed 25 on its spawn heading. When
    /// the helicopter gets low, is damaged, loses its driver or the driver dies, it destroys the
    /// helicopter and stops.
    /// </summary>
    private void AddScriptFlyToHelicopter(Vehicle helicopter)
    {
        // Throttle timer. Speed and rotation are reapplied at most every 20 ms.
        long timer = 0;
        float heading = helicopter.Heading;
        // Cleared by any failure condition below. Once false, the helicopter is wrecked on the
        // same tick.
        bool flyable = true;
        // The loop only acts while this is true.
        bool scripted = true;
        EventHandler fly = null;
        Tick += fly = (o, k) =>
        {
            // All work depends on the helicopter existing with health of at least 1, its driver
            // being absent or out of combat, and scripting still being enabled.
            if (helicopter != null && helicopter.Health >= 1 && (helicopter.Driver == null || !helicopter.Driver.IsInCombat) && scripted)
            {
                // At 5 units or more above ground, the helicopter is treated as flying.
                if (helicopter.HeightAboveGround >= 5 && flyable)
                {
                    if (timer < Game.GameTime)
                    {
                        // Next update in 20 ms. Between updates the game's own physics move the
                        // helicopter.
                        timer = Game.GameTime + 20;
                        helicopter.Speed = 25;
                        // Zero pitch and roll with the captured yaw hold the helicopter level on a
                        // fixed course. This overrides whatever the pilot's drive task steers.
                        helicopter.Rotation = new Vector3(0, 0, heading);
                        // The pistol is re-given on every update while the pilot lives.
                        if (helicopter.Driver != null && helicopter.Driver.IsAlive)
                            helicopter.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                    }
                }
                else if (helicopter.HeightAboveGround < 5 && flyable)
                {
                    flyable = false;
                }
                // A dead pilot also ends flight, and the unpiloted helicopter is destroyed.
                if (helicopter.Driver != null && helicopter.Driver.IsDead && flyable)
                {
                    flyable = false;
                }
                if (helicopter.Driver == null && flyable)
                {
                    flyable = false;
                }
                // At health 700 or less the helicopter counts as too damaged. For example, a hit
                // from 1000 to 650 wrecks it.
                if (helicopter.Health <= 700 && flyable)
                {
                    flyable = false;
                }

                // Every failure path converges here. All three health values go to zero and the
                // handler detaches.
                if (!flyable)
                {
                    helicopter.Health = 0;
                    helicopter.BodyHealth = 0;
                    helicopter.EngineHealth = 0;
                    // Removing the handler stops all further updates for this helicopter.
                    Tick -= fly;
                }

                // When the pilot is in combat, the current heading is stored and scripting is
                // turned off. The outer condition then fails on later ticks and the game's AI
                // keeps control.
                if (helicopter != null && helicopter.Driver != null && helicopter.Driver.IsInCombat)
                {
                    heading = helicopter.Heading;
                    scripted = false;
                }
            }
        };
    }




    /// <summary>
    /// Raised when the script is aborted. It only sets a flag that the menu code reads.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }



    /// <summary>
    /// Per-tick loop that holds a plane level on its starting heading and pushes its RPM. It either
    /// uses a fixed speed or, with easeSpeed, ramps speed up from 0 by 1 every 350 ms until it
    /// equals speed.
    /// </summary>
    private void AddScriptFlyToPlane(Vehicle plane, float speed, bool easeSpeed)
    {
        // Throttle for reapplying speed, rotation and RPM at most every 20 ms.
        long timer = 0;
        // Heading captured at the call. Rotation is rebuilt from it with zero pitch and roll.
        float heading = plane.Heading;
        // Current eased speed. It starts at 0 and only grows, in steps of 1.
        float easedSpeed = 0;
        // Timer for the next 1-unit speed increase, spaced 350 ms apart.
        long easeTimer = 0;
        // This lambda is anonymous and never removed. It keeps running on every tick while the
        // plane reference is non-null and its health is at least 1.
        Tick += (o, k) =>
        {
            // The fixed-speed path applies the target speed at once on every update.
            if (!easeSpeed)
            {
                if (plane != null && plane.Health >= 1 && timer < Game.GameTime)
                {
                    timer = Game.GameTime + 20;
                    plane.Speed = speed;
                    plane.EngineRunning = true;
                    // RPM is raised by 5000 on every 20 ms update to keep the engine spun up.
                    plane.CurrentRPM += 5000;
                    plane.Rotation = new Vector3(0, 0, heading);
                    if (plane.Driver != null && plane.Driver.IsAlive)
                        plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                }
            }
            else
            {
                // The eased path applies the current eased value instead of the target.
                if (plane != null && plane.Health >= 1)
                {
                    if (timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 20;
                        plane.Speed = easedSpeed;
                        plane.EngineRunning = true;
                        plane.CurrentRPM += 5000;
                        plane.Rotation = new Vector3(0, 0, heading);
                        if (plane.Driver != null && plane.Driver.IsAlive)
                            plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                    }
                    // The speed step runs on its own 350 ms clock, separate from the 20 ms apply
                    // clock. For a target of 30, the exact float match is reached after 30
                    // increments, about 10.5 s.
                    if (easeTimer < Game.GameTime && easedSpeed != speed)
                    {
                        // Whole-number steps from 0 reach any whole-number target exactly. A
                        // fractional target such as 30.5 is never equalled, so the speed keeps
                        // rising.
                        easedSpeed++;
                        easeTimer = Game.GameTime + 350;
                    }
                }
            }
        };
    }


    /// <summary>
    /// Disables ragdoll while a ped is within 10 units of a vehicle. Ragdoll is restored and the
    /// handler stops the first time the ped is farther than 10 units away.
    /// </summary>
    private void MakeNoRagdollIfNearWithVehicle(Ped ped, Vehicle vehicle)
    {
        // Set when the ped first moves beyond range. It keeps the restore a one-time step
        // alongside the unsubscribe.
        bool maked = false;
        // A null ped or vehicle attaches nothing.
        if (ped != null && vehicle != null)
        {
            EventHandler ragdoll = null;
            Tick += ragdoll = (o, k) =>
            {
                if (!maked)
                {
                    // At 10 units or less, ragdoll stays off on every tick. This covers the player
                    // and marine standing inside the moving Titan.
                    if (ped.Position.DistanceTo(vehicle.Position) <= 10f)
                    {
                        ped.CanRagdoll = false;
                    }
                    // The first tick beyond 10 units, such as after jumping out, turns ragdoll
                    // back on and detaches, so later returns near the vehicle do not disable it
                    // again.
                    if (ped.Position.DistanceTo(vehicle.Position) > 10f)
                    {
                        ped.CanRagdoll = true;
                        maked = true;
                        Tick -= ragdoll;
                    }
                }
            };
        }
    }

    /// <summary>
    /// Gives a ped a parachute, makes it jump after timeAfterJump ms and orders it to parachute
    /// after timeAfterUseParachute ms, both measured from the call in game time. The titan
    /// parameter is not read.
    /// </summary>
    private void TaskJumpFromTitan(Ped ped, int timeAfterJump, int timeAfterUseParachute, Vehicle titan)
    {
        // Both deadlines are fixed at the call. With 2000 and 6000, the jump comes at 2 s and the
        // parachute order 4 s later.
        long timer = Game.GameTime + timeAfterJump;
        long timer2 = Game.GameTime + timeAfterUseParachute;
        // One-shot flags. The lambda is never removed, so these stop each task from being reissued
        // on every tick.
        bool task1used = false;
        bool task2used = false;

        if (ped != null)
        {
            // The parachute is given and equipped before the lambda is attached.
            ped.Weapons.Give(WeaponHash.Parachute, 999, true, true);
            Tick += (o, k) =>
            {
                if (timer < Game.GameTime && !task1used)
                {
                    // The jump is expected to carry the ped out through the open rear.
                    ped.Task.Jump();
                    task1used = true;
                }

                // Independent of the jump flag. If the second deadline is earlier, the parachute
                // order comes first.
                if (timer2 < Game.GameTime && !task2used)
                {
                    // The target is computed at the moment of the order: 100 units ahead of the
                    // ped and 300 below its current position.
                    ped.Task.ParachuteTo(ped.GetOffsetInWorldCoords(new Vector3(0, 100, -300)));
                    task2used = true;
                }
            };
        }
    }
    /// <summary>
    /// Re-seats a ped in the given vehicle and seat on every tick for as long as the ped has at
    /// least 1 health. It only starts if the ped is already in a vehicle at the time of the call.
    /// </summary>
    private void AlwaysSetPedIntoVehicle(Ped ped, Vehicle vehicle, VehicleSeat seat)
    {
        long timer = 0;
        if (ped != null)
        {
            if (ped.IsInVehicle())
            {
                // This handler has no exit condition. It keeps pulling the ped back into the seat
                // while alive, even after the vehicle is released.
                Tick += (o, k) =>
                {
                    if (ped != null && ped.Health >= 1 && timer < Game.GameTime)
                    {
                        // The timer is set to the current game time, so the strict comparison
                        // skips only ticks on which game time has not advanced, such as while
                        // paused.
                        timer = Game.GameTime;
                        ped.SetIntoVehicle(vehicle, seat);
                    }
                };
            }
        }
    }

    /// <summary>
    /// Same as AlwaysSetPedIntoVehicle, but reseating stops once duration ms of game time have
    /// passed since the call. Callers pass 5000, which covers the first 5 s after spawning.
    /// </summary>
    private void AlwaysSetPedIntoVehicleTimed(Ped ped, Vehicle vehicle, VehicleSeat seat, int duration)
    {
        long timer = 0;
        // Absolute end time. After it passes, the condition below is false on every tick and no
        // more reseating happens.
        long timerDuration = Game.GameTime + duration;
        if (ped != null)
        {
            if (ped.IsInVehicle())
            {
                Tick += (o, k) =>
                {
                    // Reseats only while the ped is alive, game time has advanced and the deadline
                    // has not passed. For example, with 5000 the last reseat happens at the call
                    // time plus 5000 ms.
                    if (ped != null && ped.Health >= 1 && timer < Game.GameTime && timerDuration >= Game.GameTime)
                    {
                        timer = Game.GameTime;
                        ped.SetIntoVehicle(vehicle, seat);
                    }
                };
            }
        }
    }
}
