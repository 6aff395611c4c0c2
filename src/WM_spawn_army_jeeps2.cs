/*
 * Spawns an armed army jeep on a street ahead of the camera whenever a shared chance counter
 * reaches its spawn range. On each tick, Spawn checks the counter held in WM_chances, resets it to
 * zero and raises the spawned-entity total. It then creates a Crusader with four marines in the
 * driver, passenger and two rear seats, each given a random weapon and the WM army relationship
 * group. The driver alone gets a cruise task. Every ped and the jeep are passed to MarkAfterTime,
 * whose one-shot tick handler releases them to the game after four seconds of game time and then
 * removes itself.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

public class WM_spawn_army_jeeps2 : Script
{
    // variables shared with other classes
    public static Vehicle jeep1;

    public static Vehicle jeep2;

    /// <summary>
    /// ped1 to ped4 hold the crew of the latest jeep, in driver, passenger, left rear and right
    /// rear order, and are overwritten on every spawn.
    /// </summary>
    public static Ped ped1;

    public static Ped ped2;

    public static Ped ped3;

    public static Ped ped4;

    public static Ped ped5;

    public static Ped ped6;

    public static Ped ped7;

    public static Ped ped8;

    // private objects
    private Ped playerPed = Game.Player.Character;

    private Player player = Game.Player;

    /// <summary>
    /// Both handlers are wired here, so Spawn is polled every tick for the life of the script,
    /// while OnAbort runs only if the script is aborted.
    /// </summary>
    public WM_spawn_army_jeeps2()
    {
        // attach a method to be executed on every game tick
        this.Tick += Spawn;

        // attach a method to be executed if this script is aborted
        this.Aborted += OnAbort;
    }

    private void Spawn(System.Object sender, System.EventArgs e)
    {
        // The counter must lie in 50 to 100 inclusive; at 49 nothing happens, and at 50 or 100 a
        // spawn is attempted.
        if (WM.modEnabled && (WM_chances.chanceArmyJeeps2 >= 50) && (WM_chances.chanceArmyJeeps2 <= 100))
        {
            // Counting and resetting happen before the street check, so a failed placement still
            // spends the chance and still adds to the total.
            WM_chances.totalSpawnedArmyEntity++;
            WM_chances.chanceArmyJeeps2 = 0;

            // random chance to spawn
            int randomNumberArmy = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);

            // A spawn needs the point 205 units ahead of the camera to lie within 50 of the next
            // street position found from that point; otherwise nothing is created this time.
            if (randomNumberArmy >= 1)
            {
                // spawn only if a street lies within 50m of the point ahead of the camera
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)))) <= 50f)
                {
                    // The jeep is created at the camera point, snapped to the next street, then
                    // dropped onto the ground; the street placement comes first so the ground
                    // placement applies at the street position.
                    jeep1 = World.CreateVehicle(VehicleHash.Crusader, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                    jeep1.PlaceOnNextStreet();
                    // An LOD distance of 200 lets the jeep render from farther than its crew,
                    // which use 165.
                    jeep1.LodDistance = 200;
                    jeep1.PlaceOnGround();

                    // Peds are created at the origin and warped straight into a seat, so their
                    // creation position has no effect.
                    ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    ped1.LodDistance = 165;
                    ped1.SetIntoVehicle(jeep1, VehicleSeat.Driver);
                    ped1.RelationshipGroup = WM.armyGroup;

                    // Each draw from 1 to 5 maps to one weapon with 999 rounds, equipped at once;
                    // any other value gets no weapon from this chain.
                    int weapon1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (weapon1 == 1)
                    {
                        ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (weapon1 == 2)
                    {
                        ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (weapon1 == 3)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (weapon1 == 4)
                    {
                        ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (weapon1 == 5)
                    {
                        ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped1.CanWrithe = false;
                    // Only the driver receives a task, cruising at 15 with a light-ignoring style;
                    // the passengers simply ride along.
                    ped1.Task.CruiseWithVehicle(ped1.CurrentVehicle, 15f);
                    ped1.DrivingStyle = DrivingStyle.IgnoreLights;

                    // MarkAfterTime
                    MarkAfterTime(ped1);

                    // WM_weapons_NPC_grenades
                    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped1, false);

                    // The passenger gets the same model, LOD, group, weapon draw and release timer
                    // as the driver, but no driving task.
                    ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    ped2.LodDistance = 165;
                    ped2.SetIntoVehicle(jeep1, VehicleSeat.Passenger);
                    ped2.RelationshipGroup = WM.armyGroup;

                    int weapon2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (weapon2 == 1)
                    {
                        ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (weapon2 == 2)
                    {
                        ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (weapon2 == 3)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (weapon2 == 4)
                    {
                        ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (weapon2 == 5)
                    {
                        ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped2.CanWrithe = false;

                    // MarkAfterTime
                    MarkAfterTime(ped2);

                    // WM_weapons_NPC_grenades
                    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped2, false);

                    // The left rear seat is filled in the same way as the passenger.
                    ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    ped3.LodDistance = 165;
                    ped3.SetIntoVehicle(jeep1, VehicleSeat.LeftRear);
                    ped3.RelationshipGroup = WM.armyGroup;

                    int weapon3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (weapon3 == 1)
                    {
                        ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (weapon3 == 2)
                    {
                        ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (weapon3 == 3)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (weapon3 == 4)
                    {
                        ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (weapon3 == 5)
                    {
                        ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped3.CanWrithe = false;

                    // MarkAfterTime
                    MarkAfterTime(ped3);

                    // WM_weapons_NPC_grenades
                    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped3, false);

                    // The right rear seat is filled last, so the jeep is fully crewed before the
                    // engine is started.
                    ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    ped4.LodDistance = 165;
                    ped4.SetIntoVehicle(jeep1, VehicleSeat.RightRear);
                    ped4.RelationshipGroup = WM.armyGroup;

                    int weapon4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (weapon4 == 1)
                    {
                        ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (weapon4 == 2)
                    {
                        ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (weapon4 == 3)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (weapon4 == 4)
                    {
                        ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (weapon4 == 5)
                    {
                        ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }

                    ped4.CanWrithe = false;

                    // MarkAfterTime
                    MarkAfterTime(ped4);

                    // WM_weapons_NPC_grenades
                    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped4, false);

                    // The engine and lights are turned on, and 15 is added to the current speed so
                    // the jeep starts rolling rather than from rest.
                    jeep1.EngineRunning = true;
                    jeep1.LightsOn = true;
                    // The jeep is released on the same four-second timer as its crew.
                    jeep1.Speed = jeep1.Speed + 15f;

                    // MarkAfterTime
                    MarkAfterTime(jeep1);
                }
            }
        }
    }

    /// <summary>
    /// Registers a one-shot tick handler that, once more than 2000 ms of game time have passed,
    /// sets the vehicle's LOD distance to 750 and unsubscribes itself. The handler variable starts
    /// as null so that the delegate can refer to itself for removal.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;

        // attach to tick event
        EventHandler lod = null;
        this.Tick += lod = delegate (object o, EventArgs k) {
            if (vehicle != null && timer < Game.GameTime) { vehicle.LodDistance = 750; this.Tick -= lod; }
        };
    }

    /// <summary>
    /// Releases the entity by marking it no longer needed 4000 ms of game time after the call. A
    /// null entity registers nothing. The marked flag keeps the release to a single call.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 4000;
        bool marked = false;

        if (entity != null)
        {
            // attach to tick event
            EventHandler mark = null;
            this.Tick += mark = delegate (object o, EventArgs k) {
                if (!marked && timer <= Game.GameTime)
                {
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    this.Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Only sets the shared abort flag in WM_menu_ui; the spawned entities are left as they are.
    /// </summary>
    private void OnAbort(System.Object sender, System.EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
