/*
 * Spawns a roadblock of six hostile guards with sandbag cover somewhere down the road ahead of the
 * camera whenever another part of the mod pushes the shared blockpost chance value into the 70–100
 * band. The Tick handler Spawn checks that shared state, consumes it, then builds each guard the
 * same way and surrounds it with two cover props. Every created ped and prop is passed to
 * MarkAfterTime, which hooks a one-shot Tick handler that hands the entity back to the game after
 * about four seconds. Abort only raises a flag that the menu UI reads.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

/// <summary>
/// Registered by the script host; its Tick drives both spawning and the delayed release of the
/// entities it creates.
/// </summary>
public class WM_spawn_bandits_blockposts : Script
{
    public static Vehicle jeep1;
    /// <summary>
    /// Hold only the most recent roadblock's guards, because each spawn overwrites them; any other
    /// script reading them sees the latest group.
    /// </summary>
    public static Ped ped1, ped2, ped3, ped4, ped5, ped6;

    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;

    /// <summary>
    /// Spawn and the abort flag are wired here, so spawning can only begin once the script instance
    /// exists.
    /// </summary>
    public WM_spawn_bandits_blockposts()
    {
        this.Tick += Spawn;
        this.Aborted += OnAbort;
    }

    /// <summary>
    /// Runs every tick but only acts when the chance value lands in the 70–100 band, which in
    /// practice makes it a one-shot per roll.
    /// </summary>
    private void Spawn(object sender, EventArgs e)
    {
        if (WM.modEnabled && WM_chances.chanceBanditsBlockposts >= 70 && WM_chances.chanceBanditsBlockposts <= 100)
        {
            // The counter goes up and the chance is zeroed before any entity is created, so the
            // next tick cannot spawn a second roadblock from the same roll.
            WM_chances.totalSpawnedBanditsEntity += 1;
            WM_chances.chanceBanditsBlockposts = 0;
            int blockpostCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 1);
            // The point 170 m in front of the camera is snapped to the nearest street position, so
            // the roadblock appears on a road ahead rather than in open terrain.
            Vector3 spawnPlace = World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 170, 0)));
            // All six guards and their cover are created together inside this one branch; the
            // count value only decides whether the branch runs at all.
            if (blockpostCount >= 1)
            {
                // Each guard gets its own random radius between 8 and 30 m around the street
                // point, so guards scatter around the road instead of stacking on one spot.
                ped1 = World.CreatePed("s_m_y_blackops_01", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped1.LodDistance = 165; //should be 165m
                ped1.Task.GuardCurrentPosition();
                ped1.RelationshipGroup = WM.banditsGroup;
                // The five branches map roll values 1 to 5 to one weapon each, all with 999
                // rounds.
                int randomWep1 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep1 == 1) ped1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep1 == 2) ped1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep1 == 3) ped1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep1 == 4) ped1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep1 == 5) ped1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                // Turning off writhing means a wounded guard is not left lying on the ground in
                // the writhe state.
                ped1.CanWrithe = false;
                // The guard stays under this script's control for about four seconds, then is
                // released so the game can clean it up normally.
                MarkAfterTime(ped1);

                // The two sacks sit 1 m in front of the guard, 0.5 m to its right and to its left,
                // and take the guard's current heading. That heading is read straight after
                // creation, so the cover lines up with however the ped was spawned, not with the
                // road.
                Prop mainCover = World.CreateProp("prop_conc_sacks", ped1.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped1.Heading), false, true);
                MarkAfterTime(mainCover);
                Prop mainCover1 = World.CreateProp("prop_conc_sacks", ped1.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped1.Heading), false, true);
                MarkAfterTime(mainCover1);

                // Same setup as the first guard, with another model and a fresh random position,
                // weapon and pair of cover props; guards three to six repeat this pattern.
                ped2 = World.CreatePed("s_m_y_blackops_02", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped2.LodDistance = 165; //should be 165m
                ped2.Task.GuardCurrentPosition();
                ped2.RelationshipGroup = WM.banditsGroup;
                int randomWep2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep2 == 1) ped2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep2 == 2) ped2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep2 == 3) ped2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep2 == 4) ped2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep2 == 5) ped2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                ped2.CanWrithe = false;
                MarkAfterTime(ped2);

                Prop mainCover2 = World.CreateProp("prop_conc_sacks", ped2.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped2.Heading), false, true);
                MarkAfterTime(mainCover2);
                Prop mainCover3 = World.CreateProp("prop_conc_sacks", ped2.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped2.Heading), false, true);
                MarkAfterTime(mainCover3);

                ped3 = World.CreatePed("s_m_y_blackops_03", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped3.LodDistance = 165;
                ped3.Task.GuardCurrentPosition();
                ped3.RelationshipGroup = WM.banditsGroup;
                int randomWep3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep3 == 1) ped3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep3 == 2) ped3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep3 == 3) ped3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep3 == 4) ped3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep3 == 5) ped3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                ped3.CanWrithe = false;
                MarkAfterTime(ped3);

                Prop mainCover4 = World.CreateProp("prop_conc_sacks", ped3.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped3.Heading), false, true);
                MarkAfterTime(mainCover4);
                Prop mainCover5 = World.CreateProp("prop_conc_sacks", ped3.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped3.Heading), false, true);
                MarkAfterTime(mainCover5);

                ped4 = World.CreatePed("s_m_y_blackops_01", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped4.LodDistance = 165; //should be 165m
                ped4.Task.GuardCurrentPosition();
                ped4.RelationshipGroup = WM.banditsGroup;
                int randomWep4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep4 == 1) ped4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep4 == 2) ped4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep4 == 3) ped4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep4 == 4) ped4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep4 == 5) ped4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                ped4.CanWrithe = false;
                MarkAfterTime(ped4);

                Prop mainCover6 = World.CreateProp("prop_conc_sacks", ped4.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped4.Heading), false, true);
                MarkAfterTime(mainCover6);
                Prop mainCover7 = World.CreateProp("prop_conc_sacks", ped4.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped4.Heading), false, true);
                MarkAfterTime(mainCover7);

                ped5 = World.CreatePed("s_m_y_blackops_02", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped5.LodDistance = 165; //should be 165m
                ped5.Task.GuardCurrentPosition();
                ped5.RelationshipGroup = WM.banditsGroup;
                int randomWep5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep5 == 1) ped5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep5 == 2) ped5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep5 == 3) ped5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep5 == 4) ped5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep5 == 5) ped5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                ped5.CanWrithe = false;
                MarkAfterTime(ped5);

                Prop mainCover8 = World.CreateProp("prop_conc_sacks", ped5.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped5.Heading), false, true);
                MarkAfterTime(mainCover8);
                Prop mainCover9 = World.CreateProp("prop_conc_sacks", ped5.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped5.Heading), false, true);
                MarkAfterTime(mainCover9);

                ped6 = World.CreatePed("s_m_y_blackops_03", spawnPlace.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 8.0f, 30.0f)));
                ped6.LodDistance = 165;
                ped6.Task.GuardCurrentPosition();
                ped6.RelationshipGroup = WM.banditsGroup;
                int randomWep6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                if (randomWep6 == 1) ped6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                else if (randomWep6 == 2) ped6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                else if (randomWep6 == 3) ped6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                else if (randomWep6 == 4) ped6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                else if (randomWep6 == 5) ped6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                ped6.CanWrithe = false;
                MarkAfterTime(ped6);

                Prop mainCover10 = World.CreateProp("prop_conc_sacks", ped6.GetOffsetInWorldCoords(new Vector3(0.5f, 1f, -0f)), new Vector3(0f, 0f, ped6.Heading), false, true);
                MarkAfterTime(mainCover10);
                Prop mainCover11 = World.CreateProp("prop_conc_sacks", ped6.GetOffsetInWorldCoords(new Vector3(-0.5f, 1f, -0f)), new Vector3(0f, 0f, ped6.Heading), false, true);
                MarkAfterTime(mainCover11);
            }
        }
    }

    /// <summary>
    /// Each call adds one Tick handler of its own, so a single roadblock briefly adds 18 handlers:
    /// six guards and twelve props.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        // Deadline in game-time milliseconds; with GameTime at 10000 the entity is released on the
        // first tick at or after 13990.
        long timer = Game.GameTime + 3990;
        bool marked = false;
        // A null entity gets no handler, so nothing is scheduled for it.
        if (entity != null)
        {
            // The variable must exist before the lambda is assigned so the lambda can refer to
            // itself when it unsubscribes.
            EventHandler mark = null;
            this.Tick += mark = (o, k) =>
            {
                // The marked flag keeps the release from repeating if the handler fires again
                // before the unsubscribe takes effect.
                if (!marked && timer <= Game.GameTime)
                {
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    // Removing itself means the handler stops running after the single release.
                    this.Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Sets a shared flag that the menu UI reads, so the menu knows a script has stopped.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
