/*
 * Spawns a squad of army soldiers ahead of the player's camera whenever shared settings and a roll
 * counter in other scripts allow it. Each game tick, Spawn checks the mod switch, the army roll
 * value and the squad limit, then creates between the configured minimum and maximum number of
 * marine peds, up to ten. Each soldier gets its own street-snapped position, heading, combat
 * settings, relationship group and one randomly picked weapon. MarkAfterTime then hooks a one-shot
 * Tick handler per soldier that releases the ped to the game after about four seconds, so cleanup
 * depends on this script continuing to tick.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using GTA.Math;

/// <summary>
/// Script subclass, so the scripting host constructs it and drives it through Tick and Aborted
/// events.
/// </summary>
public class WM_spawn_army_soldiers : Script
{
    /// <summary>
    /// Hold only the most recent squad: each spawn overwrites them, and peds from earlier squads
    /// stay in the world with no reference kept here. Slots above the rolled count keep whatever an
    /// earlier squad left in them.
    /// </summary>
    public static Ped ped1, ped2, ped3, ped4, ped5, ped6, ped7, ped8, ped9, ped10;

    /// <summary>
    /// Field initializers run once at construction, so these hold the character and player as they
    /// were when the script was created.
    /// </summary>
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;
    public WM_spawn_army_soldiers()
    {
        // Spawn runs on every tick, so its guard condition is what limits spawning to one squad
        // per qualifying roll.
        this.Tick += Spawn;
        // Lets the rest of the mod see that this script stopped, through OnAbort.
        this.Aborted += OnAbort;
    }

    /// <summary>
    /// Creates one squad per call when the guard passes; otherwise it does nothing on this tick.
    /// </summary>
    private void Spawn(object sender, EventArgs e)
    {
        // Needs the mod enabled, the army roll between 50 and 100 inclusive, and at least one
        // squad allowed. A roll of 49 or 101 skips spawning.
        if (WM.modEnabled && WM_chances.chanceArmySoldiers >= 50 && WM_chances.chanceArmySoldiers <= 100 && WM.maxArmySoldiersSquads >= 1)
        {
            // Counts the squad before any ped is created, so a squad cut short by a failed spawn
            // still counts.
            WM_chances.totalSpawnedArmyEntity = WM_chances.totalSpawnedArmyEntity + 1;
            // Resetting the roll to 0 makes the guard fail on the following ticks until the roll
            // is raised back into 50–100, which stops a new squad appearing every frame.
            WM_chances.chanceArmySoldiers = 0;

            // Squad size comes from the shared min and max settings. Only ten blocks follow, so a
            // larger roll still gives ten soldiers, and a roll of 0 or less spawns none.
            int soldiers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, WM.minArmySoldiers, WM.maxArmySoldiers);

            // Each block below runs when the roll is at least its index, so a roll of 3 fills
            // ped1, ped2 and ped3 in that order.
            if (soldiers >= 1)
            {
                // Takes the point 170 units ahead of the gameplay camera and snaps it to the
                // nearest street position. This is computed again for every soldier, so each one
                // gets its own base point.
                Vector3 spawnSoldier1 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                // Scatters the soldier 1 to 30 units around the street point, with a random
                // heading from 0 to 360 degrees.
                ped1 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier1.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                // If creation fails, the return skips this soldier and every later one for this
                // squad. The counter and roll were already updated above.
                if (ped1 == null) return;
                // Keeps the ped rendered out to 165 units, which is near the 170-unit spawn
                // distance.
                ped1.LodDistance = 165;
                // Sets combat ability to the value 100 through a native call.
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped1, 100);
                // The shared army group decides how these soldiers treat the player and other
                // peds.
                ped1.RelationshipGroup = WM.armyGroup;

                // The roll picks one of five weapons. Values 1 through 5 each match one branch
                // below with 999 rounds, and any other value leaves the soldier without a weapon
                // from this code.
                int weapon1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon1 == 1)
                    ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon1 == 2)
                    ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon1 == 3)
                    ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon1 == 4)
                    ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon1 == 5)
                    ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                // Turning writhe off means a wounded soldier is not left writhing on the ground.
                ped1.CanWrithe = false;

                //Gets rid of ped1 later
                MarkAfterTime(ped1);
                // Called after MarkAfterTime, which only schedules the release, so the ped is
                // still owned by this script when this native gets the ped and false.
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped1, false);
            }
            // Second soldier, created only when the roll is 2 or more. It repeats the setup of the
            // first with its own position, heading and weapon roll.
            if (soldiers >= 2)
            {
                Vector3 spawnSoldier2 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped2 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier2.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                // A failed spawn here leaves ped1 in place but skips soldiers two through ten.
                if (ped2 == null) return;
                ped2.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped2, 100);
                ped2.RelationshipGroup = WM.armyGroup;

                // This is rolled separately from the other soldiers, so squad members can carry
                // different weapons.
                int weapon2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon2 == 1)
                    ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon2 == 2)
                    ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon2 == 3)
                    ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon2 == 4)
                    ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon2 == 5)
                    ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped2.CanWrithe = false;

                //Gets rid of ped2 later
                MarkAfterTime(ped2);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped2, false);
            }
            // Third soldier, created only when the roll is 3 or more.
            if (soldiers >= 3)
            {
                Vector3 spawnSoldier3 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped3 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier3.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped3 == null) return;
                ped3.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped3, 100);
                ped3.RelationshipGroup = WM.armyGroup;

                int weapon3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon3 == 1)
                    ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon3 == 2)
                    ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon3 == 3)
                    ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon3 == 4)
                    ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon3 == 5)
                    ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped3.CanWrithe = false;

                //Gets rid of ped3 later
                MarkAfterTime(ped3);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped3, false);
            }
            // Fourth soldier, created only when the roll is 4 or more.
            if (soldiers >= 4)
            {
                Vector3 spawnSoldier4 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped4 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier4.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped4 == null) return;
                ped4.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped4, 100);
                ped4.RelationshipGroup = WM.armyGroup;

                int weapon4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon4 == 1)
                    ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon4 == 2)
                    ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon4 == 3)
                    ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon4 == 4)
                    ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon4 == 5)
                    ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped4.CanWrithe = false;

                //Gets rid of ped4 later
                MarkAfterTime(ped4);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped4, false);
            }
            // Fifth soldier, created only when the roll is 5 or more.
            if (soldiers >= 5)
            {
                Vector3 spawnSoldier5 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped5 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier5.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped5 == null) return;
                ped5.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped5, 100);
                ped5.RelationshipGroup = WM.armyGroup;

                int weapon5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon5 == 1)
                    ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon5 == 2)
                    ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon5 == 3)
                    ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon5 == 4)
                    ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon5 == 5)
                    ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped5.CanWrithe = false;

                //Gets rid of ped5 later
                MarkAfterTime(ped5);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped5, false);
            }
            // Sixth soldier, created only when the roll is 6 or more.
            if (soldiers >= 6)
            {
                Vector3 spawnSoldier6 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped6 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier6.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped6 == null) return;
                ped6.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped6, 100);
                ped6.RelationshipGroup = WM.armyGroup;

                int weapon6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon6 == 1)
                    ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon6 == 2)
                    ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon6 == 3)
                    ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon6 == 4)
                    ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon6 == 5)
                    ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped6.CanWrithe = false;

                //Gets rid of ped6 later
                MarkAfterTime(ped6);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped6, false);
            }
            // Seventh soldier, created only when the roll is 7 or more.
            if (soldiers >= 7)
            {
                Vector3 spawnSoldier7 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped7 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier7.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped7 == null) return;
                ped7.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped7, 100);
                ped7.RelationshipGroup = WM.armyGroup;

                int weapon7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon7 == 1)
                    ped7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon7 == 2)
                    ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon7 == 3)
                    ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon7 == 4)
                    ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon7 == 5)
                    ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped7.CanWrithe = false;

                //Gets rid of ped7 later
                MarkAfterTime(ped7);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped7, false);
            }
            // Eighth soldier, created only when the roll is 8 or more.
            if (soldiers >= 8)
            {
                Vector3 spawnSoldier8 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped8 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier8.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped8 == null) return;
                ped8.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped8, 100);
                ped8.RelationshipGroup = WM.armyGroup;

                int weapon8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon8 == 1)
                    ped8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon8 == 2)
                    ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon8 == 3)
                    ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon8 == 4)
                    ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon8 == 5)
                    ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped8.CanWrithe = false;

                //Gets rid of ped8 later
                MarkAfterTime(ped8);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped8, false);
            }
            // Ninth soldier, created only when the roll is 9 or more.
            if (soldiers >= 9)
            {
                Vector3 spawnSoldier9 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped9 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier9.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped9 == null) return;
                ped9.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped9, 100);
                ped9.RelationshipGroup = WM.armyGroup;

                int weapon9 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon9 == 1)
                    ped9.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon9 == 2)
                    ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon9 == 3)
                    ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon9 == 4)
                    ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon9 == 5)
                    ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped9.CanWrithe = false;

                //Gets rid of ped9 later
                MarkAfterTime(ped9);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped9, false);
            }
            // Tenth soldier, created only when the roll is 10 or more. This is the last block, so
            // it sets the ten-soldier cap.
            if (soldiers >= 10)
            {
                Vector3 spawnSoldier10 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f)));
                ped10 = World.CreatePed(new Model("s_m_y_marine_03"), spawnSoldier10.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                // The return here only affects this last soldier, because no blocks follow.
                if (ped10 == null) return;
                ped10.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped10, 100);
                ped10.RelationshipGroup = WM.armyGroup;

                int weapon10 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (weapon10 == 1)
                    ped10.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (weapon10 == 2)
                    ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (weapon10 == 3)
                    ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (weapon10 == 4)
                    ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (weapon10 == 5)
                    ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped10.CanWrithe = false;

                //Gets rid of ped10 later
                MarkAfterTime(ped10);
                Function.Call(unchecked((Hash)(-4970914549772615683L)), ped10, false);
            }

        }

    }

    //Change lod after time
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        // Deadline is 2000 ms of game time from the call, for example a call at 10000 fires on the
        // first tick after 12000.
        long timer = Game.GameTime + 2000;
        // Declared as null first so the lambda can refer to itself and unsubscribe.
        EventHandler lod = null;
        // Adds a per-vehicle handler that runs on every tick until the deadline passes.
        this.Tick += lod = (o, k) =>
        {
            // If vehicle is null the check never passes, so the handler stays attached and does
            // nothing.
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                // Unsubscribing after the first change keeps the LOD distance from being set again
                // on later ticks.
                this.Tick -= lod;
            }
        };
    }

    //Mark as no longer needed after time
    private void MarkAfterTime(Entity entity)
    {
        // Release deadline is 3990 ms after the call, so a soldier created at 5000 is released on
        // the first tick at or after 8990.
        long timer = Game.GameTime + 3990;
        // Captured by the lambda so the release happens once even if another tick runs before the
        // unsubscribe takes effect.
        bool marked = false;
        // A null entity gets no handler, so nothing is scheduled for it.
        if (entity != null)
        {
            EventHandler mark = null;
            // Each call adds its own handler with its own timer and flag, so up to ten run at once
            // for a full squad.
            this.Tick += mark = (o, k) =>
            {
                if (marked == false && timer <= Game.GameTime)
                {
                    // Hands the entity back to the game, which may then remove it when it sees
                    // fit.
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    // Removing the handler after release stops it running on every later tick.
                    this.Tick -= mark;
                }
            };
        }
    }

    //Abort Script
    private void OnAbort(object sender, EventArgs e)
    {
        // Sets the shared menu flag when this script is aborted. The menu script decides what to
        // do with that flag.
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }

}
