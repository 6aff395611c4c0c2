/*
 * Spawns a squad of hostile soldier peds ahead of the camera whenever the shared chance value for
 * this second bandit squad lies between 50 and 100. Spawn runs on every script tick and reads
 * flags and counters held in WM and WM_chances. When it fires, it resets that chance to zero and
 * creates at most ten peds, the count drawn from the configured minimum and maximum. Each ped gets
 * a model, position, heading, relationship group and random weapon, then goes to MarkAfterTime,
 * which hooks its own tick handler to release the ped to the game about four seconds later. An
 * abort only raises a warning flag for the menu.
 */
using GTA;
using GTA.Math;
using GTA.Native;

using System;
using System.Windows.Forms;

public class WM_spawn_bandits_soldiers2 : Script
{
    /// <summary>
    /// Both handlers are attached once here, so Spawn is polled every tick for the life of the
    /// script and OnAbort runs only when the script is aborted.
    /// </summary>
    public WM_spawn_bandits_soldiers2()
    {
        Tick += Spawn;
        Aborted += OnAbort;
    }

	/// <summary>
	/// Each slot holds the ped most recently created for that position in a batch and is
	/// overwritten by the next batch that reaches it; a slot that a smaller batch does not reach
	/// keeps its older ped.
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
    private GTA.Ped playerPed = Game.Player.Character;
    private GTA.Player player = Game.Player;

    /// <summary>
    /// Runs every tick but does work only on the tick where the guard passes; the batch size is
    /// drawn once, and the blocks below are cumulative thresholds on that number rather than
    /// alternatives.
    /// </summary>
    private void Spawn(object sender, EventArgs e)
    {
        // The chance value is set elsewhere; this squad responds only to values from 50 to 100 and
        // only when at least two bandit squads are allowed, so the first squad's script can run
        // alone at lower limits.
        if (WM.modEnabled && WM_chances.chanceBanditsSoldiers2 >= 50 && WM_chances.chanceBanditsSoldiers2 <= 100 && WM.maxBanditSoldiersSquads >= 2)
        {
            // The counter and the reset happen before the batch size is known, so a draw below 1
            // still counts as a spawn and still consumes the chance, yet creates no peds.
            WM_chances.totalSpawnedBanditsEntity++;
            // Setting the chance to zero stops this guard from passing again on the next tick;
            // another spawn needs the shared value raised into range again.
            WM_chances.chanceBanditsSoldiers2 = 0;
            // Example: a minimum of 2 and a maximum of 6 give a value from 2 upward; a value of 4
            // passes the first four blocks and creates ped1 through ped4, while any value above 10
            // still stops at ped10.
            int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, WM.minBanditSoldiers, WM.maxBanditSoldiers);
            if (random >= 1)
            {
                // The target sits 170 units straight ahead of the gameplay camera and is snapped
                // to the nearest street position; because this is recomputed in every block, peds
                // in one batch can land on slightly different street points if the camera moves.
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                // Scatters the ped from 1 to 30 units around the street point and faces it in a
                // random heading from 0 to 360 degrees.
                ped1 = World.CreatePed("s_m_y_blackops_01", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                // A failed creation leaves Spawn entirely, so no later ped in this batch is made;
                // peds already created keep their setup and their release timers.
                if (ped1 == null) return;
                // Sets how far away, in game units, the ped keeps being drawn at full detail,
                // which keeps a squad that spawns 170 units ahead visible.
                ped1.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped1, 100);
                // Joining the shared bandits group is what makes the squad act on whatever
                // relations WM sets for that group.
                ped1.RelationshipGroup = WM.banditsGroup;
                // Each value from 1 to 5 maps to one weapon below; the last two arguments of Give
                // equip the weapon at once and load its ammo.
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped1.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                // Stops the ped from lying on the ground wounded, so it stays in the fight or
                // dies.
                ped1.CanWrithe = false;
                // Called only after setup succeeds, so every ped that reaches this line gets its
                // own delayed release.
                MarkAfterTime(ped1);
            }
            // Every later block repeats this setup with the next slot, cycling through three
            // blackops models; only the threshold and the slot differ.
            if (random >= 2)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped2 = World.CreatePed("s_m_y_blackops_02", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped2 == null) return;
                ped2.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped2, 100);
                ped2.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped2.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped2.CanWrithe = false;
                MarkAfterTime(ped2);
            }
            if (random >= 3)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped3 = World.CreatePed("s_m_y_blackops_03", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped3 == null) return;
                ped3.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped3, 100);
                ped3.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped3.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped3.CanWrithe = false;
                MarkAfterTime(ped3);
            }
            if (random >= 4)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped4 = World.CreatePed("s_m_y_blackops_01", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped4 == null) return;
                ped4.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped4, 100);
                ped4.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped4.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped4.CanWrithe = false;
                MarkAfterTime(ped4);
            }
            if (random >= 5)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped5 = World.CreatePed("s_m_y_blackops_02", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped5 == null) return;
                ped5.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped5, 100);
                ped5.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                // The fifth ped's first weapon roll differs from the others and gives two weapons
                // instead of one.
                if (randomWeapon == 1)
                {
                    // The rifle is given without being equipped so that the launcher given next
                    // ends up in the ped's hands.
                    ped5.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, false, true);
                    // The launcher gets only two rounds.
                    ped5.Weapons.Give(WeaponHash.RPG, 2, true, true);
                }
                else if (randomWeapon == 2) ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped5.CanWrithe = false;
                MarkAfterTime(ped5);
            }
            if (random >= 6)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped6 = World.CreatePed("s_m_y_blackops_03", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped6 == null) return;
                ped6.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped6, 100);
                ped6.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped6.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped6.CanWrithe = false;
                MarkAfterTime(ped6);
            }
            if (random >= 7)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped7 = World.CreatePed("s_m_y_blackops_01", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped7 == null) return;
                ped7.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped7, 100);
                ped7.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped7.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped7.CanWrithe = false;
                MarkAfterTime(ped7);
            }
            if (random >= 8)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped8 = World.CreatePed("s_m_y_blackops_02", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped8 == null) return;
                ped8.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped8, 100);
                ped8.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped8.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped8.CanWrithe = false;
                MarkAfterTime(ped8);
            }
            if (random >= 9)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped9 = World.CreatePed("s_m_y_blackops_03", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped9 == null) return;
                ped9.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped9, 100);
                ped9.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped9.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped9.CanWrithe = false;
                MarkAfterTime(ped9);
            }
            if (random >= 10)
            {
                Vector3 loc = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170f, 0)));
                ped10 = World.CreatePed("s_m_y_blackops_01", loc.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 30f)), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                if (ped10 == null) return;
                ped10.LodDistance = 165;
                Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped10, 100);
                ped10.RelationshipGroup = WM.banditsGroup;
                int randomWeapon = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWeapon == 1) ped10.Weapons.Give(WeaponHash.AssaultrifleMk2, 999, true, true);
                else if (randomWeapon == 2) ped10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWeapon == 3) ped10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWeapon == 4) ped10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWeapon == 5) ped10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);

                ped10.CanWrithe = false;
                MarkAfterTime(ped10);
            }
        }
    }

    /// <summary>
    /// Schedules a one-time release of the entity to the engine; each call subscribes a separate
    /// handler, so a batch of ten adds ten handlers that remove themselves independently.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        // Deadline in game-time milliseconds; for example, a call at game time 50000 releases the
        // entity on the first tick at or after 53990.
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            // The handler is declared before it is assigned so the lambda can refer to itself when
            // it unsubscribes.
            EventHandler mark = null;
            // A null entity adds no handler at all, so nothing is released and nothing is left
            // hooked to Tick.
            Tick += mark = (o, k) =>
            {
                // The marked flag makes sure the release runs only once, even if another tick
                // fires before the removal takes effect.
                if (!marked && timer <= Game.GameTime)
                {
                    // The ped stays in the world but is no longer held by this script, so the game
                    // may remove it on its own terms.
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    // Unhooking here stops the handler from being called after its single release.
                    Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Does not release or clear any spawned peds; it only tells the menu that a script was
    /// aborted.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
