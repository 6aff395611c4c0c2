/*
 * Spawns a squad of up to ten armed peds in the bandits relationship group ahead of the gameplay
 * camera once a shared chance value lands between 50 and 100. On every script tick, Spawn checks
 * switches and counters kept in WM and WM_chances. On a hit it zeroes the chance, counts the
 * spawn, rolls the squad size and creates peds one after another into the static fields ped1 to
 * ped10. Each created ped is passed to MarkAfterTime, which hooks a temporary tick handler that
 * releases the ped to the game's own cleanup about four seconds later and then unhooks itself.
 * Aborting the script sets a warning flag on WM_menu_ui.
 */
using System;

using GTA;
using GTA.Native;
using GTA.Math;

public class WM_spawn_bandits_soldiers3 : Script
{
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;

    /// <summary>
    /// Every squad spawn overwrites these ten slots. Peds from an earlier squad lose their
    /// reference here but stay in the world, because their release is driven by MarkAfterTime's own
    /// captured reference, not by these fields.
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

    public WM_spawn_bandits_soldiers3()
    {
        // Spawn runs on every tick, so the gating test below is re-checked each frame. Nothing
        // happens until the shared values allow it.
        Tick += Spawn;
        Aborted += OnAbort;
    }

    private void Spawn(object sender, EventArgs e)
    {
        // All four conditions must hold together: the mod switch is on, the chance value sits in
        // the inclusive 50..100 band, and the squad setting is at least 2. For example, a chance
        // of 49 or 101 never triggers a spawn.
        if (WM.modEnabled &&
            WM_chances.chanceBanditsSoldiers3 >= 50 &&
            WM_chances.chanceBanditsSoldiers3 <= 100 &&
            WM.maxBanditSoldiersSquads >= 2)
        {
            // Both the counter bump and the reset happen before any ped is created. They stay in
            // effect even if every CreatePed call below fails.
            WM_chances.totalSpawnedBanditsEntity++;
            // Zeroing the chance stops the next tick from spawning again. Another squad appears
            // only after WM_chances code raises the value back into the 50..100 band.
            WM_chances.chanceBanditsSoldiers3 = 0;

            //Ped squad
            int number = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, WM.minBanditSoldiers, WM.maxBanditSoldiers);

            // The blocks are cumulative: a roll of 4 runs the first four blocks and fills ped1 to
            // ped4. A roll of 0 or less creates no peds, and values above 10 still create only
            // ten, since there are no more blocks.
            if (number >= 1)
            {
                //Spawn ped1
                Vector3 positionAroundPlayer = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                // The point lies 170 units along the camera's local forward axis and is snapped to
                // the nearest street position. The ped is then placed at a random radius of 1 to
                // 30 around that point with a random heading. Each block repeats the street lookup
                // for its own ped.
                ped1 = World.CreatePed("s_m_y_blackops_01", positionAroundPlayer.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                // A failed creation returns from the whole tick handler, so no later peds of this
                // squad are created. Peds already made in this pass keep their release timers.
                if (ped1 == null) return;
                ped1.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped1, 100);
                // Joining the shared bandits group lets every squad member follow the same
                // relationship rules that WM sets up for that group.
                ped1.RelationshipGroup = WM.banditsGroup;
                // Each value from 1 to 5 picks exactly one branch below. Any other value would
                // leave the ped without a weapon from this block.
                int ped1Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped1Weapon == 1)
                {
                    ped1.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
                // With writhing off, an injured ped does not fall into the wounded writhe state.
                ped1.CanWrithe = false;
                // This must come after setup. Once the timer fires, the game may delete the ped,
                // so any further configuration would race against cleanup.
                MarkAfterTime(ped1);
            }

            // Models rotate through the three blackops variants in order 01, 02, 03 and then
            // repeat. Ped4, ped7 and ped10 use 01 again.
            if (number >= 2)
            {
                //Spawn ped2
                Vector3 positionAroundPlayer2 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped2 = World.CreatePed("s_m_y_blackops_02", positionAroundPlayer2.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped2 == null) return;
                ped2.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped2, 100);
                ped2.RelationshipGroup = WM.banditsGroup;
                int ped2Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped2Weapon == 1)
                {
                    ped2.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
                ped2.CanWrithe = false;
                MarkAfterTime(ped2);
            }

            if (number >= 3)
            {
                //Spawn ped3
                Vector3 positionAroundPlayer3 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped3 = World.CreatePed("s_m_y_blackops_03", positionAroundPlayer3.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped3 == null) return;
                ped3.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped3, 100);
                ped3.RelationshipGroup = WM.banditsGroup;
                int ped3Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped3Weapon == 1)
                {
                    ped3.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
            }

            if (number >= 4)
            {
                //Spawn ped4
                Vector3 positionAroundPlayer4 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped4 = World.CreatePed("s_m_y_blackops_01", positionAroundPlayer4.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped4 == null) return;
                ped4.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped4, 100);
                ped4.RelationshipGroup = WM.banditsGroup;
                int ped4Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped4Weapon == 1)
                {
                    ped4.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
            }

            if (number >= 5)
            {
                //Spawn ped5
                Vector3 positionAroundPlayer5 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped5 = World.CreatePed("s_m_y_blackops_02", positionAroundPlayer5.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped5 == null) return;
                ped5.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped5, 100);
                ped5.RelationshipGroup = WM.banditsGroup;
                int ped5Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped5Weapon == 1)
                {
                    // Only ped5's first weapon roll differs from the other peds. The rifle is
                    // given without being equipped, and a launcher with 2 rounds is equipped in
                    // its place.
                    ped5.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, false, true);
                    ped5.Weapons.Give(WeaponHash.RPG, 2, true, true);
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
                MarkAfterTime(ped5);
            }

            if (number >= 6)
            {
                //Spawn ped6
                Vector3 positionAroundPlayer6 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped6 = World.CreatePed("s_m_y_blackops_03", positionAroundPlayer6.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped6 == null) return;
                ped6.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped6, 100);
                ped6.RelationshipGroup = WM.banditsGroup;
                int ped6Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped6Weapon == 1)
                {
                    ped6.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
            }

            if (number >= 7)
            {
                //Spawn ped7
                Vector3 positionAroundPlayer7 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped7 = World.CreatePed("s_m_y_blackops_01", positionAroundPlayer7.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped7 == null) return;
                ped7.LodDistance = 165;

                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped7, 100);
                ped7.RelationshipGroup = WM.banditsGroup;
                int ped7Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped7Weapon == 1)
                {
                    ped7.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
            }

            if (number >= 8)
            {
                //Spawn ped8
                Vector3 positionAroundPlayer8 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped8 = World.CreatePed("s_m_y_blackops_02", positionAroundPlayer8.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped8 == null) return;
                ped8.LodDistance = 165;
                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped8, 100);
                ped8.RelationshipGroup = WM.banditsGroup;
                int ped8Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped8Weapon == 1)
                {
                    ped8.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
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
            }

            if (number >= 9)
            {
                //Spawn ped9
                Vector3 positionAroundPlayer9 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped9 = World.CreatePed("s_m_y_blackops_03", positionAroundPlayer9.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped9 == null) return;
                ped9.LodDistance = 165;

                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped9, 100);
                ped9.RelationshipGroup = WM.banditsGroup;
                int ped9Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped9Weapon == 1)
                {
                    ped9.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                }
                else if (ped9Weapon == 2)
                {
                    ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (ped9Weapon == 3)
                {
                    ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (ped9Weapon == 4)
                {
                    ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (ped9Weapon == 5)
                {
                    ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }
                ped9.CanWrithe = false;
                MarkAfterTime(ped9);
            }

            // This is the last block, which makes ten the most peds a single squad can have,
            // whatever the configured maximum.
            if (number >= 10)
            {
                //Spawn ped10
                Vector3 positionAroundPlayer10 = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0.0f, 170.0f, 0.0f)));
                ped10 = World.CreatePed("s_m_y_blackops_01", positionAroundPlayer10.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f));
                if (ped10 == null) return;
                ped10.LodDistance = 165;

                Function.Call(Hash.SET_PED_DROPS_WEAPONS_WHEN_DEAD, ped10, 100);
                ped10.RelationshipGroup = WM.banditsGroup;
                int ped10Weapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (ped10Weapon == 1)
                {
                    ped10.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                }
                else if (ped10Weapon == 2)
                {
                    ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                }
                else if (ped10Weapon == 3)
                {
                    ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                }
                else if (ped10Weapon == 4)
                {
                    ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                }
                else if (ped10Weapon == 5)
                {
                    ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                }
                ped10.CanWrithe = false;
                MarkAfterTime(ped10);
            }
        }
    }

    /// <summary>
    /// This only schedules the release and returns at once. The returned-to caller never waits, and
    /// each call adds its own independent tick handler. A null entity registers nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        // The deadline is an absolute game-time value in milliseconds. For example, if GameTime is
        // 100000, the ped is released on the first tick at or after 103990.
        long timer = Game.GameTime + 3990;
        // The marked flag and timer are captured by the lambda, so each scheduled entity keeps its
        // own state across ticks.
        bool marked = false;
        if (entity != null)
        {
            // The handler variable is declared as null first so the lambda can refer to itself
            // when it unsubscribes.
            EventHandler mark = null;
            Tick += mark = (o, k) =>
            {
                // Before the deadline this is a cheap comparison each tick. The flag also keeps
                // MarkAsNoLongerNeeded from running twice if the handler fires again before
                // removal takes effect.
                if (!marked && timer <= Game.GameTime)
                {
                    // From here on, the game's population cleanup owns the ped and may remove it
                    // once it is out of range or out of view.
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    // Removing itself keeps Tick from collecting dead handlers. A ten-ped squad
                    // briefly has ten of these running, and all of them unhook once their
                    // deadlines pass.
                    Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// This runs when the script host stops this script, for instance after an unhandled exception
    /// in a tick handler.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        // This flag is the only effect. Peds already spawned and the pending release handlers are
        // left as they are.
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
