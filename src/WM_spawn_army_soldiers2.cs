/*
 * Spawns a squad of armed marine peds ahead of the camera whenever a shared spawn chance reaches
 * its threshold, then hands each soldier back to the game a few seconds later. The constructor
 * hooks Spawn to every script tick and OnAbort to the abort event. Spawn reads the WM and
 * WM_chances settings, resets the chance so one squad comes from one raise of it, draws a squad
 * size, and runs up to ten identical setup blocks, one per soldier. Each block calls
 * MarkAfterTime, which adds its own temporary tick handler that releases the ped after a delay and
 * then removes itself, so the script's Tick list grows while soldiers wait to be released and
 * shrinks as they are.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;

/// <summary>
/// Run by the script host as a Script; the soldiers it creates are kept in static slots, and its
/// spawn decisions come from the shared WM and WM_chances settings.
/// </summary>
public class WM_spawn_army_soldiers2 : Script
{
    /// <summary>
    /// Slots for the most recent squad, public and static so they belong to the class rather than
    /// to an instance. Each spawn overwrites only the slots up to the drawn count, so after a squad
    /// of 6 followed by a squad of 3, ped1 to ped3 hold the new soldiers while ped4 to ped6 still
    /// refer to the older ones.
    /// </summary>
    public static Ped ped1;
    public static Ped ped2;
    public static Ped ped3;
    public static Ped ped4;
    public static Ped ped5;
    public static Ped ped6;
    public static Ped ped7;
    public static Ped ped8;
    public static Ped ped9;
    public static Ped ped10;

    /// <summary>
    /// Both references are read once by the field initializers when the script object is built;
    /// later ticks do not refresh them if the player's character changes.
    /// </summary>
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;

    public WM_spawn_army_soldiers2()
    {
        // Spawn runs on every tick, so its guard condition is checked every frame and must stay
        // cheap when it fails.
        Tick += Spawn;
        // OnAbort sets a shared WM_menu_ui flag when the script host aborts this script, and does
        // nothing else.
        Aborted += OnAbort;
    }

    /// <summary>
    /// Fires once per raise of chanceArmySoldiers2: the first tick that sees the chance between 50
    /// and 100 spawns a squad and drops the chance to 0, so following ticks fail the guard until
    /// other code raises it again. A chance above 100, a disabled mod, or a squad limit below 2
    /// also fails the guard.
    /// </summary>
    private void Spawn(object sender, System.EventArgs e)
    {
        // Check if the mod is enabled
        // Check if the chances are at least 50%
        // Check if the max squads with soldiers is at least 2
        if (WM.modEnabled
            && WM_chances.chanceArmySoldiers2 >= 50
            && WM_chances.chanceArmySoldiers2 <= 100
            && WM.maxArmySoldiersSquads >= 2)
        {
            // Increment the total spawned army entity
            WM_chances.totalSpawnedArmyEntity++;

            // Reset the spawning chances
            WM_chances.chanceArmySoldiers2 = 0;

            // Amount of soldiers to be spawned
            int amountOfSoldiersToSpawn = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE,
                WM.minArmySoldiers, WM.maxArmySoldiers
            );

            // Ten cumulative checks stand in for a loop: a draw of 3 passes the checks for 1, 2
            // and 3 and fails the rest, so ped1 to ped3 are created in that order. The bounds come
            // straight from minArmySoldiers and maxArmySoldiers, and a draw of 0 or below spawns
            // nothing, although the total counter and the chance reset above have already been
            // applied.
            if (amountOfSoldiersToSpawn >= 1)
            {
                // The probe point is 170 units along the camera's forward axis, snapped to the
                // nearest street position, so soldiers appear ahead of the view on a road rather
                // than beside the player. Around then moves it by a random 1 to 30 units and the
                // heading is drawn from 0 to 360, so squad members scatter around that street
                // point facing different ways.
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped1 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                // A failed creation ends the whole Spawn call, not just this soldier: every later
                // block is skipped, while the chance reset and spawn counter above stay applied.
                if (ped1 == null) return;
                // Sets the distance up to which the ped keeps being drawn to 165 units, then
                // raises its combat ability through the native call.
                ped1.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped1, 100);

                // Relationship Group
                ped1.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                // weaponType1 selects one of five weapons; every branch gives 999 rounds and sets
                // both flags to true. A value that matches none of the branches leaves the ped
                // with whatever it was created with.
                if (weaponType1 == 1)
                {
                    ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType1 == 2)
                {
                    ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType1 == 3)
                {
                    ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType1 == 4)
                {
                    ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType1 == 5)
                {
                    ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped1.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped1);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped1, false);
            }

            // Second soldier with the same setup; its own street lookup and random radius place it
            // at a separate spot around the point ahead of the camera.
            if (amountOfSoldiersToSpawn >= 2)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped2 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped2 == null) return;
                ped2.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped2, 100);

                // Relationship Group
                ped2.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType2 == 1)
                {
                    ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType2 == 2)
                {
                    ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType2 == 3)
                {
                    ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType2 == 4)
                {
                    ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType2 == 5)
                {
                    ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped2.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped2);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped2, false);
            }

            // Third soldier; if ped1 or ped2 failed to be created, this block is never reached
            // because the earlier return has already left Spawn.
            if (amountOfSoldiersToSpawn >= 3)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped3 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped3 == null) return;
                ped3.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped3, 100);

                // Relationship Group
                ped3.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType3 == 1)
                {
                    ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType3 == 2)
                {
                    ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType3 == 3)
                {
                    ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType3 == 4)
                {
                    ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType3 == 5)
                {
                    ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped3.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped3);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped3, false);
            }

            // Fourth soldier; its MarkAfterTime timer is computed from the game clock on this same
            // tick, so the whole squad is released at about the same time, roughly four seconds
            // after spawning.
            if (amountOfSoldiersToSpawn >= 4)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped4 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped4 == null) return;
                ped4.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped4, 100);

                // Relationship Group
                ped4.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType4 == 1)
                {
                    ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType4 == 2)
                {
                    ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType4 == 3)
                {
                    ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType4 == 4)
                {
                    ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType4 == 5)
                {
                    ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped4.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped4);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped4, false);
            }

            // Fifth soldier; ped5 still refers to this ped after MarkAfterTime has released it to
            // the game, until a later squad of five or more overwrites the slot.
            if (amountOfSoldiersToSpawn >= 5)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped5 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped5 == null) return;
                ped5.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped5, 100);

                // Relationship Group
                ped5.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType5 == 1)
                {
                    ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType5 == 2)
                {
                    ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType5 == 3)
                {
                    ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType5 == 4)
                {
                    ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType5 == 5)
                {
                    ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped5.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped5);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped5, false);
            }

            // Sixth soldier; like the others it joins WM.armyGroup, so its reactions to the player
            // and to other peds follow whatever relations that group has been given.
            if (amountOfSoldiersToSpawn >= 6)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped6 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped6 == null) return;
                ped6.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped6, 100);

                // Relationship Group
                ped6.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType6 == 1)
                {
                    ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType6 == 2)
                {
                    ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType6 == 3)
                {
                    ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType6 == 4)
                {
                    ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType6 == 5)
                {
                    ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped6.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped6);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped6, false);
            }

            // Seventh soldier; each soldier adds one pending tick handler through MarkAfterTime,
            // so a full squad of ten leaves ten extra handlers running on every tick until their
            // timers expire.
            if (amountOfSoldiersToSpawn >= 7)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped7 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped7 == null) return;
                ped7.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped7, 100);

                // Relationship Group
                ped7.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType7 == 1)
                {
                    ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType7 == 2)
                {
                    ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType7 == 3)
                {
                    ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType7 == 4)
                {
                    ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType7 == 5)
                {
                    ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped7.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped7);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped7, false);
            }

            // Eighth soldier; cowering in cover is switched off after the weapon is given and
            // after the release timer is scheduled, the same order as in every other block.
            if (amountOfSoldiersToSpawn >= 8)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped8 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped8 == null) return;
                ped8.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped8, 100);

                // Relationship Group
                ped8.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType8 == 1)
                {
                    ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType8 == 2)
                {
                    ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType8 == 3)
                {
                    ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType8 == 4)
                {
                    ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType8 == 5)
                {
                    ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped8.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped8);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped8, false);
            }

            // Ninth soldier; it is created only when the draw is at least 9, which requires
            // maxArmySoldiers to allow a value that high.
            if (amountOfSoldiersToSpawn >= 9)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped9 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped9 == null) return;
                ped9.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped9, 100);

                // Relationship Group
                ped9.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType9 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType9 == 1)
                {
                    ped9.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType9 == 2)
                {
                    ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType9 == 3)
                {
                    ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType9 == 4)
                {
                    ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType9 == 5)
                {
                    ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped9.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped9);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped9, false);
            }

            // Tenth and final block: a draw above 10 still spawns only ten soldiers, since this is
            // the highest count checked.
            if (amountOfSoldiersToSpawn >= 10)
            {
                Vector3 nextPositionOnStreet = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped10 = World.CreatePed("s_m_y_marine_03", nextPositionOnStreet.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped10 == null) return;
                ped10.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped10, 100);

                // Relationship Group
                ped10.RelationshipGroup = WM.armyGroup;

                // Weapons
                int weaponType10 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weaponType10 == 1)
                {
                    ped10.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                }
                else if (weaponType10 == 2)
                {
                    ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (weaponType10 == 3)
                {
                    ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (weaponType10 == 4)
                {
                    ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (weaponType10 == 5)
                {
                    ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }

                // Can Writhe
                ped10.CanWrithe = false;
                // Mark As No Longer Needed
                MarkAfterTime(ped10);
                // Disable Cover
                Function.Call(Hash.SET_PED_CAN_COWER_IN_COVER, ped10, false);
            }
        }
    }

    #region Custom Methods

    // Change the LOD distance after XX seconds
    // Increase the LOD distance of vehicles which prevents them from disappearing
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        // 2000 is milliseconds on the game clock, so the vehicle's LOD distance is raised to 750
        // about two seconds after this call rather than at once. Example: called at GameTime
        // 50000, the change happens on the first tick where GameTime exceeds 52000.
        long timer = Game.GameTime + 2000;

        // The handler variable is declared as null first so the lambda can refer to itself and
        // unsubscribe from Tick once it has done its work.
        EventHandler lod = null;
        Tick += lod = (object o, EventArgs k) =>
        {
            // Until the deadline passes this check fails on each tick and the handler stays
            // subscribed; a null vehicle never passes it.
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                // Unsubscribing here makes the LOD change a one-time action instead of repeating
                // on every later tick.
                Tick -= lod;
            }
        };
    }

    // Mark an entity to no longer needed after XX seconds.
    // This help the game to deallocate memory from the dead peds in the end of a mission.
    private void MarkAfterTime(Entity entity)
    {
        // 3990 is milliseconds on the game clock, so the entity is released roughly four seconds
        // after this call. Example: called at GameTime 100000, the handler releases it on the
        // first tick where GameTime is at least 103990.
        long timer = Game.GameTime + 3990;

        // marked is captured by the lambda and makes the release happen at most once, even if the
        // handler is invoked again after it has fired.
        bool marked = false;

        // A null entity gets no handler at all, so nothing is scheduled and nothing is added to
        // Tick.
        if (entity != null)
        {
            // As in ChangeLodDistanceAfterTime, declaring the handler before assigning it lets the
            // lambda remove itself from Tick.
            EventHandler mark = null;
            Tick += mark = (object o, EventArgs k) =>
            {
                if (!marked && timer <= Game.GameTime)
                {
                    // MarkAsNoLongerNeeded hands the entity back to the game's own population
                    // handling, which may then remove it; the static slots in this class still
                    // hold their references to it.
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    // Removing the handler stops a finished timer from running on every later
                    // tick, so the Tick list returns to just Spawn once all soldiers of a squad
                    // are released.
                    Tick -= mark;
                }
            };
        }
    }

    #endregion

    #region Events

    /// <summary>
    /// Flag the warning to be shown when the script aborts
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnAbort(object sender, EventArgs e)
    {
        // Show the warning
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }

    #endregion
}
