/*
 * Spawns a Barracks army truck with six armed soldiers on a street about 205 units ahead of the
 * gameplay camera. This happens when the mod is enabled and the shared
 * WM_chances.chanceArmyBarracks2 counter is between 70 and 100. Spawn uses up that counter and
 * raises the shared army total before it checks that the point ahead lies within 50 units of a
 * street. It then creates the truck, seats and arms the crew in the WM army relationship group,
 * and sets the truck moving. MarkAfterTime then releases each soldier and the truck to the game's
 * cleanup about four seconds later. Only the truck is kept in a static field.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;

public class WM_spawn_army_trucks2 : Script
{
    /// <summary>
    /// Static and shared: each spawn overwrites truck1, so it refers only to the most recent truck.
    /// </summary>
    public static Vehicle truck1;
    public static Vehicle truck2;

    Ped playerPed = Game.Player.Character;

    Player player = Game.Player;

    public WM_spawn_army_trucks2()
    {
        // Spawn is called on every tick; the counter window below stops it from firing each frame.
        Tick += Spawn;
        Aborted += OnAbort;

    }

    private void Spawn(object sender, EventArgs e)
    {
        if (WM.modEnabled)
        {
            // The floor here is 70, above the jeeps' 50. A counter of 70 through 100 inclusive
            // starts an attempt, while 69 or 101 leaves this tick idle.
            if (WM_chances.chanceArmyBarracks2 >= 70 && WM_chances.chanceArmyBarracks2 <= 100)
            {
                // Counting and zeroing happen before the street test, so a failed placement still
                // uses up the chance and still adds to the shared army total.
                WM_chances.totalSpawnedArmyEntity += 1;
                WM_chances.chanceArmyBarracks2 = 0;

                if (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 2) >= 1)
                {
                    // Measures from the point 205 units ahead of the camera to the nearest street
                    // position the game finds from it. Only a distance of 50 or less lets the
                    // truck spawn, so a view that lands 60 units off-road skips this attempt.
                    if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)))) <= 50f)
                    {
                        // Created at that raw point, then moved onto the street, and only after
                        // that settled onto the ground.
                        truck1 = World.CreateVehicle(VehicleHash.Barracks, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 205, 0)));
                        truck1.PlaceOnNextStreet();
                        // LOD distances of 200 for the truck and 165 for each soldier set how far
                        // away the game keeps them visible.
                        truck1.LodDistance = 200;
                        truck1.PlaceOnGround();

                        // The soldiers here are locals, unlike the jeep spawner's static peds.
                        // Once Spawn returns, the only references this class keeps to them are
                        // those captured by MarkAfterTime's handlers.
                        Ped ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped2.LodDistance = 165;
                        // Spawned at the world origin and put straight into the driver's seat, so
                        // the creation point plays no part.
                        ped2.SetIntoVehicle(truck1, VehicleSeat.Driver);
                        ped2.RelationshipGroup = WM.armyGroup;

                        // A roll picks one of five weapons, given with 999 rounds and equipped in
                        // hand; a value outside 1 to 5 falls through every branch and leaves the
                        // soldier unarmed by this code.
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
                        // Disabling writhe keeps a downed soldier out of the wounded crawl state.
                        ped2.CanWrithe = false;
                        // The driver alone gets a task, cruising at speed 15 and ignoring traffic
                        // lights; the five others only ride.
                        ped2.Task.CruiseWithVehicle(ped2.CurrentVehicle, 15);
                        ped2.DrivingStyle = DrivingStyle.IgnoreLights;

                        // Release is queued here but happens about four seconds later, so the
                        // native call below still acts before the ped is released.
                        MarkAfterTime(ped2);
                        Function.Call(Hash.SET_PED_AS_COP, ped2, false);

                        Ped ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped3.LodDistance = 165;
                        // Each soldier gets a different seat, so no two SetIntoVehicle calls
                        // compete for the same place.
                        ped3.SetIntoVehicle(truck1, VehicleSeat.Passenger);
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

                        MarkAfterTime(ped3);

                        Ped ped4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped4.LodDistance = 165;
                        // ExtraSeat1 through ExtraSeat4 take the remaining four soldiers, one per
                        // seat, for a crew of six.
                        ped4.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat1);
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

                        MarkAfterTime(ped4);
                        Function.Call(Hash.SET_PED_AS_COP, ped4, false);

                        Ped ped5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped5.LodDistance = 165;
                        ped5.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat2);
                        ped5.RelationshipGroup = WM.armyGroup;
                        int weapon5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (weapon5 == 1)
                        {
                            ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (weapon5 == 2)
                        {
                            ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (weapon5 == 3)
                        {
                            ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (weapon5 == 4)
                        {
                            ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (weapon5 == 5)
                        {
                            ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped5.CanWrithe = false;

                        MarkAfterTime(ped5);
                        Function.Call(Hash.SET_PED_AS_COP, ped5, false);

                        Ped ped6 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped6.LodDistance = 165;
                        ped6.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat3);
                        ped6.RelationshipGroup = WM.armyGroup;
                        int weapon6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (weapon6 == 1)
                        {
                            ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (weapon6 == 2)
                        {
                            ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (weapon6 == 3)
                        {
                            ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (weapon6 == 4)
                        {
                            ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (weapon6 == 5)
                        {
                            ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped6.CanWrithe = false;

                        MarkAfterTime(ped6);
                        Function.Call(Hash.SET_PED_AS_COP, ped6, false);

                        Ped ped7 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                        ped7.LodDistance = 165;
                        ped7.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat4);
                        ped7.RelationshipGroup = WM.armyGroup;
                        int weapon7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (weapon7 == 1)
                        {
                            ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (weapon7 == 2)
                        {
                            ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (weapon7 == 3)
                        {
                            ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (weapon7 == 4)
                        {
                            ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (weapon7 == 5)
                        {
                            ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped7.CanWrithe = false;

                        MarkAfterTime(ped7);
                        Function.Call(Hash.SET_PED_AS_COP, ped7, false);

                        // Engine on, lights on and 15 added to the current speed, so the truck
                        // starts rolling instead of starting from a standstill.
                        truck1.EngineRunning = true;
                        truck1.LightsOn = true;
                        truck1.Speed += 15;
                        // The truck gets the same release delay of about four seconds as its crew.
                        MarkAfterTime(truck1);
                    }
                }
            }
        }
    }
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        // Two seconds of game time ahead; because the comparison is strict, the LOD distance of
        // 750 is applied on the first tick after that.
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        // Declaring the handler as null before assigning it lets the lambda refer to itself and
        // unsubscribe after one use.
        Tick += lod = (o, k) =>
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                Tick -= lod;
            }
        };
    }

    private void MarkAfterTime(Entity entity) // mark entity as no longer needed and let CoA or GTA V itself handle them
    {
        // 3990 ms ahead in game time: with GameTime at 10000 when this is called, release happens
        // on the first tick where GameTime reaches 13990.
        long timer = Game.GameTime + 3990;
        bool marked = false;

        // The entity is checked for null only once, here; a null entity never gets a handler.
        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
            {
                // The marked flag plus the unsubscribe limit MarkAsNoLongerNeeded to a single call
                // per entity.
                if (!marked && timer <= Game.GameTime)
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
        // Aborted is raised when ScriptHookVDotNet stops this script; setting this WM_menu_ui flag
        // is its only effect here.
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }

}
