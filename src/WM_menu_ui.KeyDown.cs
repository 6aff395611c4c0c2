/*
 * Routes every key press to the menus that are open, moving selection indices and acting on Return
 * and Back. The handler is a long run of independent if blocks, not an else chain, so one press
 * can pass through the main menu, the squad screen, the match screen and the tools menu in that
 * order. The clickInterval and menuToolsTimer stamps stop a Return that opens a screen from also
 * firing that screen's first action. State lives in fields of this partial class: draw flags say
 * which screen is open, selected* indices hold cursor positions, and *Text fields hold the values
 * that spawning and matches read. Actions include toggling a world-clearing mode, deploying armed
 * squads by car, truck or plane, starting a zone match, calling support on cooldowns and jumping
 * into a chosen scenario.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

public partial class WM_menu_ui : Script
{
    /// <summary>
    /// Only Left, Right, Up, Down, Return, Back and B move cursors or trigger actions. Any other
    /// key changes no cursor, but it still reruns the label mappings at the end of the squad block
    /// (for the focused row) and the duration mapping at the end of the match block.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // Main menu. selected holds one of three tabs: per the Return handlers further down, tab 1
        // opens the play list, tab 2 the options list and tab 3 closes the menu. drawOptions and
        // drawPlay mark an open sub-list, and tab movement is locked while either is open.
        if (drawMenu)
        {
            // Left stops at 1 and Right stops at 3, so selected stays in 1..3. For example, from
            // tab 3 two Left presses reach tab 1, and a third Left leaves it there.
            if (e.KeyCode == Keys.Left && selected != 1 && !drawOptions && !drawPlay)
            {
                selected--;
            }
            if (e.KeyCode == Keys.Right && selected != 3 && !drawOptions && !drawPlay)
            {
                selected++;
            }

            // Options list with two rows. Here Up raises the index and Down lowers it, bounded to
            // 1..2, which is the opposite of the tools menu further down, where Up lowers the
            // index.
            if (drawOptions)
            {
                if (e.KeyCode == Keys.Up && selectedOptions != 2)
                {
                    selectedOptions++;
                }
                if (e.KeyCode == Keys.Down && selectedOptions != 1)
                {
                    selectedOptions--;
                }
                // Back closes the list and puts the cursor on row 1, so the list reopens at its
                // first row. The tab-opening checks further down need Return, so this Back press
                // does not reopen anything.
                if (e.KeyCode == Keys.Back)
                {
                    drawOptions = false;
                    selectedOptions = 1;
                }




                // Return flips the flag under the cursor. Each press toggles, so two presses
                // restore the setting. Row 1 drives WM.optimizedSpawnMode and row 2 drives
                // WM.disableCameraExplosionShake.
                if (selectedOptions == 1 && e.KeyCode == Keys.Return)
                {
                    WM.optimizedSpawnMode = !WM.optimizedSpawnMode;
                }
                if (selectedOptions == 2 && e.KeyCode == Keys.Return)
                {
                    WM.disableCameraExplosionShake = !WM.disableCameraExplosionShake;
                }
            }
            // Play list with four rows, using the same Up-raises convention and bounded to 1..4.
            // Row 1 toggles WM.modEnabled, row 2 jumps into a scenario, row 3 opens the squad
            // screen and row 4 opens matchmaking.
            if (drawPlay)
            {
                if (e.KeyCode == Keys.Up && selectedPlay != 4)
                {
                    selectedPlay++;
                }
                if (e.KeyCode == Keys.Down && selectedPlay != 1)
                {
                    selectedPlay--;
                }
                // Back closes the play list and resets its cursor to row 1. The main tab stays
                // where it was, so the next Return on tab 1 reopens this list at row 1.
                if (e.KeyCode == Keys.Back)
                {
                    drawPlay = false;
                    selectedPlay = 1;
                }


                // Row 1 flips WM.modEnabled and applies the matching world setup right away, on
                // the same key press. The branch taken follows the new value: a press that turns
                // the mode on runs the clearing branch, and the next press runs the restoring
                // branch.
                if (selectedPlay == 1 && e.KeyCode == Keys.Return)
                {
                    WM.modEnabled = !WM.modEnabled;

                    // Enabling caps the wanted level at 0 and clears the current one. It then adds
                    // a scenario blocking box spanning -10000..10000 on X and Y and -1000..1000 on
                    // Z, switches off random cops, boats, trains and garbage trucks, and deletes
                    // the existing trains.
                    if (WM.modEnabled)
                    {
                        Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0);
                        Game.Player.WantedLevel = 0;

                        Function.Call(Hash.ADD_SCENARIO_BLOCKING_AREA, -10000f, -10000f, -1000f, 10000f, 10000f, 1000f, 0, 1, 1, 1);

                        Function.Call(Hash.SET_CREATE_RANDOM_COPS, false);
                        Function.Call(Hash.SET_RANDOM_BOATS, false);
                        Function.Call(Hash.SET_RANDOM_TRAINS, false);
                        Function.Call(Hash.SET_GARBAGE_TRUCKS, false);
                        Function.Call(Hash.DELETE_ALL_TRAINS);

                        // Two natives without names are called by raw hash. The enable branch
                        // calls this pair with 0 twice, here and again below the generator
                        // settings, and the disable branch calls the same two hashes with 3.
                        Function.Call((Hash)0x8C95333CFC3340F3, 0);
                        Function.Call((Hash)0xCB9E1EB3BE2AF4E9, 0);

                        // Low-priority vehicle generators are switched off and the parked vehicle
                        // count is set to 0. The three density multipliers named _THIS_FRAME are
                        // set to 0, and those setters act on the current frame only.
                        Function.Call(Hash.SET_ALL_LOW_PRIORITY_VEHICLE_GENERATORS_ACTIVE, false);
                        Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, 0);
                        Function.Call((Hash)0xF796359A959DF65D, false);
                        Function.Call(Hash.DISABLE_VEHICLE_DISTANTLIGHTS, true);

                        Function.Call((Hash)0xCB9E1EB3BE2AF4E9, 0);
                        Function.Call((Hash)0x8C95333CFC3340F3, 0);
                        Function.Call(Hash.SET_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
                        Function.Call(Hash.SET_RANDOM_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
                        Function.Call(Hash.SET_PARKED_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);

                        // The prison alarm is stopped, then every running instance of each of the
                        // seven listed script names is terminated. The disable branch below does
                        // not restart any of them.
                        Function.Call(Hash.STOP_ALARM, "PRISON_ALARMS", true);


                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prison");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prisonerlift");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "am_prison");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_lossantosintl");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_armybase");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome");
                        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome_putting");

                        Function.Call((Hash)0x2F9A292AD0A3BD89);

                        Function.Call((Hash)0x5F3B7749C112D552);

                        // Every ped except the player's character is deleted. On an empty world
                        // the array is empty, so nothing is deleted whether or not the Count()
                        // test passes.
                        Ped[] allpeds = World.GetAllPeds();
                        if (allpeds.Count() > 0)
                        {
                            foreach (var ped in allpeds)
                            {
                                if (ped != Game.Player.Character) ped.Delete();
                            }
                        }

                        // Every vehicle except the one the player is sitting in is deleted. When
                        // the player is on foot, CurrentVehicle matches no vehicle, so every
                        // vehicle in the world is removed, including any the player had just
                        // stepped out of.
                        var allVehs = World.GetAllVehicles();
                        if (allVehs.Count() > 0)
                        {
                            foreach (var veh in allVehs)
                            {
                                if (veh != Game.Player.Character.CurrentVehicle) veh.Delete();
                            }
                        }
                    }
                    else
                    {
                        // Disabling allows wanted levels up to 5, removes all scenario blocking
                        // areas, and switches random traffic and all vehicle generators back on.
                        // It sets the parked vehicle count to -1 and calls the two raw hashes with
                        // 3. The peds, vehicles and scripts removed by the enable branch are not
                        // recreated here.
                        Function.Call(Hash.SET_MAX_WANTED_LEVEL, 5);
                        Function.Call(Hash.REMOVE_SCENARIO_BLOCKING_AREAS);

                        Function.Call(Hash.SET_CREATE_RANDOM_COPS, true);
                        Function.Call(Hash.SET_RANDOM_BOATS, true);
                        Function.Call(Hash.SET_RANDOM_TRAINS, true);
                        Function.Call(Hash.SET_GARBAGE_TRUCKS, true);
                        Function.Call((Hash)0x8C95333CFC3340F3, 3);

                        Function.Call((Hash)0xCB9E1EB3BE2AF4E9, 3);
                        Function.Call(Hash.SET_ALL_VEHICLE_GENERATORS_ACTIVE);

                        Function.Call(Hash.SET_ALL_LOW_PRIORITY_VEHICLE_GENERATORS_ACTIVE, true);
                        Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, -1);
                        Function.Call((Hash)0xF796359A959DF65D, true);
                        Function.Call(Hash.DISABLE_VEHICLE_DISTANTLIGHTS, false);
                    }
                }
                // Row 2 works only while WM.modEnabled is true. Otherwise the else branch shows a
                // red warning for 3000 ms instead. On success all three menu flags are cleared,
                // the play cursor is reset and canDrawMenu is set before the fade.
                if (selectedPlay == 2 && e.KeyCode == Keys.Return && WM.modEnabled)
                {
                    canDrawMenu = true;
                    drawMenu = false;
                    drawPlay = false;
                    selectedPlay = 1;

                    // FadeScreenOut(0) blacks out the screen at once, and Wait(1250) holds this
                    // handler for 1.25 s. Only then are randomBecomesCount bumped, player control
                    // restored and WM.becomeInRandomScenario raised, so all three happen after the
                    // screen has been black for that long.
                    Game.FadeScreenOut(0);
                    Wait(1250);
                    randomBecomesCount++;
                    Game.Player.CanControlCharacter = true;
                    WM.becomeInRandomScenario = true;
                }
                else if (selectedPlay == 2 && e.KeyCode == Keys.Return && WM.modEnabled == false)
                {
                    DrawWarningOnScreen("WARNING", "YOU CAN BECOME AS RANDOM SCENARIO ONLY IF WARFARE MODE ENABLED", 3000, Color.DarkRed);
                }


                // Row 3 switches to the squad screen. The drawSquad block below runs later in this
                // same call, and its Return handlers need clickInterval <= GameTime, so the stamp
                // now + 200 keeps this Return from also firing Back or Deploy there. For example,
                // at GameTime 5000 the stamp becomes 5200, and Return on the squad screen is
                // ignored until 5200.
                if (selectedPlay == 3 && e.KeyCode == Keys.Return)
                {
                    drawSquad = true;
                    drawMenu = false;

                    clickInterval = Game.GameTime + 200;
                }
                // Row 4 opens the match screen only while WM.modEnabled is false, with the same
                // 200 ms stamp guarding the drawMatch block further down. While the mode is on, a
                // 3000 ms warning is shown instead and no screen changes.
                if (selectedPlay == 4 && e.KeyCode == Keys.Return && WM.modEnabled == false)
                {
                    drawMatch = true;
                    drawMenu = false;

                    clickInterval = Game.GameTime + 200;
                }
                else if (selectedPlay == 4 && e.KeyCode == Keys.Return && WM.modEnabled == true)
                {
                    DrawWarningOnScreen("WARNING", "YOU CAN USE MATCHMAKING ONLY IF WARFARE MODE DISABLED", 3000, Color.DarkRed);
                }
            }
            // Return on tab 1 opens the play list and on tab 2 the options list, but only while
            // neither list is open. These checks read the flags as already changed by the list
            // handling above in this same call. Because the condition needs drawPlay to be false,
            // the toggle always sets it to true.
            if (selected == 1 && e.KeyCode == Keys.Return && drawOptions == false && drawPlay == false)
            {
                drawPlay = !drawPlay;
            }
            if (selected == 2 && e.KeyCode == Keys.Return && drawOptions == false && drawPlay == false)
            {
                drawOptions = !drawOptions;
            }
            // Tab 3 closes the main menu, gives control back to the player and sets canDrawMenu.
            // The sub-list flags are already false here, since the condition requires it.
            if (selected == 3 && e.KeyCode == Keys.Return && drawOptions == false && drawPlay == false)
            {
                drawMenu = false;
                Game.Player.CanControlCharacter = true;
                canDrawMenu = true;
            }
        }
        // Squad screen. selectedSquadFromDown picks one of four rows: row 1 back or deploy, row 2
        // movement, row 3 member count and row 4 spawn method. Left and Right change only the
        // value of the focused row.
        if (drawSquad)
        {
            // Row 1 holds selectedSquad in 1..2. Value 1 is the back action and value 2 is the
            // deploy action, as the Return handlers below show.
            if (selectedSquadFromDown == 1)
            {
                if (e.KeyCode == Keys.Left && selectedSquad != 1)
                {
                    selectedSquad--;
                }
                if (e.KeyCode == Keys.Right && selectedSquad != 2)
                {
                    selectedSquad++;
                }
            }
            if (selectedSquadFromDown == 2)
            {
                // Row 2 holds the movement choice in 1..2, which the label mapping at the end of
                // this block turns into text.
                if (e.KeyCode == Keys.Left && selectedSquadMove != 1)
                {
                    selectedSquadMove--;
                }
                if (e.KeyCode == Keys.Right && selectedSquadMove != 2)
                {
                    selectedSquadMove++;
                }
            }
            if (selectedSquadFromDown == 3)
            {
                // Row 3 holds a member choice in 1..4, which is later mapped to 2, 4, 6 or 8
                // soldiers.
                if (e.KeyCode == Keys.Left && selectedSquadMembers != 1)
                {
                    selectedSquadMembers--;
                }
                if (e.KeyCode == Keys.Right && selectedSquadMembers != 4)
                {
                    selectedSquadMembers++;
                }
            }
            if (selectedSquadFromDown == 4)
            {
                // Row 4 holds the spawn choice in 1..3, which the deploy code reads directly: 1
                // places soldiers near a car, 2 seats them in a truck and 3 flies them in by
                // plane.
                if (e.KeyCode == Keys.Left && selectedSquadSpawn != 1)
                {
                    selectedSquadSpawn--;
                }
                if (e.KeyCode == Keys.Right && selectedSquadSpawn != 3)
                {
                    selectedSquadSpawn++;
                }
            }


            // Up raises the row index and Down lowers it, bounded to 1..4. The row moves before
            // the Return checks below, but Return and the arrows are different keys, so moving
            // never triggers an action.
            if (e.KeyCode == Keys.Up && selectedSquadFromDown != 4)
            {
                selectedSquadFromDown++;
            }
            if (e.KeyCode == Keys.Down && selectedSquadFromDown != 1)
            {
                selectedSquadFromDown--;
            }

            // Row 1 with value 1 returns to the main menu. Both this and deploy wait out the
            // clickInterval stamp set when the screen was opened. selectedSquad is not reset, so
            // the screen reopens on the same value.
            if (selectedSquad == 1 && selectedSquadFromDown == 1 && e.KeyCode == Keys.Return && clickInterval <= Game.GameTime)
            {
                drawSquad = false;
                drawMenu = true;
            }
            if (selectedSquad == 2 && selectedSquadFromDown == 1 && e.KeyCode == Keys.Return && clickInterval <= Game.GameTime)
            {
                // The notification is shown before any spawning, whatever the method.
                // selectedSquadMembersText sets the count: each of the thresholds 2, 4, 6 and 8
                // that it reaches adds two soldiers. For example, a value of 6 passes the first
                // three tests and spawns six.
                DrawWarningOnScreen("NOTIFICATION", "YOUR SQUAD SUCCESSFULLY DEPLOYED", 3000, Color.Yellow);

                if (selectedSquadSpawn == 1)
                {
                    // NEAR: a police car is created at offset (0, -100, 0) from the gameplay
                    // camera and moved with PlaceOnNextStreet. It serves only as a reference
                    // point: soldiers are placed on foot around its position, and the car is
                    // released and deleted after the last one.
                    Vehicle spawnedNearVehicle = World.CreateVehicle("Police", GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, -100, 0)));
                    spawnedNearVehicle.PlaceOnNextStreet();

                    if (selectedSquadMembersText >= 2)
                    {
                        // Each soldier appears on foot at a random distance of 1 to 15 units
                        // around the car's position. AddToSquad runs right after creation, before
                        // the relationship group, the weapon and the flags are set.
                        Ped ped_9 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_9);
                        ped_9.RelationshipGroup = WM.armyGroup;
                        // The random value picks one of five weapons, with each of the values 1 to
                        // 5 mapped to a single branch. The chosen weapon comes with 999 rounds and
                        // is equipped at once.
                        int rndWeapMaleSolder = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder == 1)
                        {
                            ped_9.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder == 2)
                        {
                            ped_9.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder == 3)
                        {
                            ped_9.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder == 4)
                        {
                            ped_9.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder == 5)
                        {
                            ped_9.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        // CanWrithe false, a raw-hash native called with false, and IsEnemy false
                        // finish the setup. Every soldier in all three spawn methods gets this
                        // same tail, and parachute soldiers also get a parachute just before it.
                        ped_9.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_9, false);
                        ped_9.IsEnemy = false;
                        // The second soldier of the first pair is set up the same way, with its
                        // own random weapon roll, so the two can end up carrying different
                        // weapons.
                        Ped ped_10 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_10);
                        ped_10.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder2 == 1)
                        {
                            ped_10.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder2 == 2)
                        {
                            ped_10.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder2 == 3)
                        {
                            ped_10.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder2 == 4)
                        {
                            ped_10.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder2 == 5)
                        {
                            ped_10.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_10.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_10, false);
                        ped_10.IsEnemy = false;
                    }
                    // At a value of 4 or more, a second pair spawns around the same car position,
                    // bringing the NEAR total to four.
                    if (selectedSquadMembersText >= 4)
                    {
                        Ped ped_11 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_11);
                        ped_11.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder3 == 1)
                        {
                            ped_11.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder3 == 2)
                        {
                            ped_11.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder3 == 3)
                        {
                            ped_11.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder3 == 4)
                        {
                            ped_11.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder3 == 5)
                        {
                            ped_11.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_11.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_11, false);
                        ped_11.IsEnemy = false;
                        // This is the fourth NEAR soldier, again with an independent position
                        // offset and weapon roll.
                        Ped ped_12 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_12);
                        ped_12.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder4 == 1)
                        {
                            ped_12.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder4 == 2)
                        {
                            ped_12.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder4 == 3)
                        {
                            ped_12.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder4 == 4)
                        {
                            ped_12.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder4 == 5)
                        {
                            ped_12.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_12.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_12, false);
                        ped_12.IsEnemy = false;
                    }
                    // At a value of 6 or more, a third pair brings the total to six.
                    if (selectedSquadMembersText >= 6)
                    {
                        Ped ped_13 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_13);
                        ped_13.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder5 == 1)
                        {
                            ped_13.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder5 == 2)
                        {
                            ped_13.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder5 == 3)
                        {
                            ped_13.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder5 == 4)
                        {
                            ped_13.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder5 == 5)
                        {
                            ped_13.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_13.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_13, false);
                        ped_13.IsEnemy = false;
                        Ped ped_14 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_14);
                        ped_14.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder6 == 1)
                        {
                            ped_14.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder6 == 2)
                        {
                            ped_14.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder6 == 3)
                        {
                            ped_14.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder6 == 4)
                        {
                            ped_14.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder6 == 5)
                        {
                            ped_14.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_14.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_14, false);
                        ped_14.IsEnemy = false;
                    }
                    // At a value of 8, the last pair brings the total to eight. There is no higher
                    // threshold, so eight is the most any method spawns.
                    if (selectedSquadMembersText >= 8)
                    {
                        Ped ped_15 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_15);
                        ped_15.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder7 == 1)
                        {
                            ped_15.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder7 == 2)
                        {
                            ped_15.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder7 == 3)
                        {
                            ped_15.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder7 == 4)
                        {
                            ped_15.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder7 == 5)
                        {
                            ped_15.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_15.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_15, false);
                        ped_15.IsEnemy = false;
                        Ped ped_16 = World.CreatePed("s_m_y_marine_03", spawnedNearVehicle.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 1f, 15f)));
                        AddToSquad(ped_16);
                        ped_16.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder8 == 1)
                        {
                            ped_16.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder8 == 2)
                        {
                            ped_16.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder8 == 3)
                        {
                            ped_16.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder8 == 4)
                        {
                            ped_16.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder8 == 5)
                        {
                            ped_16.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_16.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_16, false);
                        ped_16.IsEnemy = false;
                    }
                    // The car is released and then deleted, so after NEAR only the soldiers remain
                    // in the world. Their positions were read from the car before it was removed.
                    spawnedNearVehicle.MarkAsNoLongerNeeded();
                    if (spawnedNearVehicle != null)
                    {
                        spawnedNearVehicle.Delete();
                    }
                }
                // TRUCK: a Barracks truck is created at the same camera offset and placed on the
                // next street. Soldiers are created in its seats rather than around it, and the
                // truck itself is kept.
                if (selectedSquadSpawn == 2)
                {
                    Vehicle spawnedNearVehicle = World.CreateVehicle(VehicleHash.Barracks, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, -100, 0)));
                    spawnedNearVehicle.PlaceOnNextStreet();

                    if (selectedSquadMembersText >= 2)
                    {
                        // Seats fill in a fixed order: Driver and Passenger for the first pair,
                        // LeftRear and RightRear at 4, ExtraSeat1 and 2 at 6, and ExtraSeat3 and 4
                        // at 8. A two-member truck squad is therefore a driver plus one passenger.
                        Ped ped_17 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.Driver, "s_m_y_marine_03");
                        AddToSquad(ped_17);
                        ped_17.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder9 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder9 == 1)
                        {
                            ped_17.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder9 == 2)
                        {
                            ped_17.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder9 == 3)
                        {
                            ped_17.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder9 == 4)
                        {
                            ped_17.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder9 == 5)
                        {
                            ped_17.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_17.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_17, false);
                        ped_17.IsEnemy = false;
                        // The first pair's second soldier takes the Passenger seat and gets the
                        // same weapon roll and flags as the driver.
                        Ped ped_18 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.Passenger, "s_m_y_marine_03");
                        AddToSquad(ped_18);
                        ped_18.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder10 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder10 == 1)
                        {
                            ped_18.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder10 == 2)
                        {
                            ped_18.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder10 == 3)
                        {
                            ped_18.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder10 == 4)
                        {
                            ped_18.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder10 == 5)
                        {
                            ped_18.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_18.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_18, false);
                        ped_18.IsEnemy = false;
                    }
                    // At 4 or more, the two rear seats are filled, so a four-member squad rides
                    // with both front seats and both rear seats taken.
                    if (selectedSquadMembersText >= 4)
                    {
                        Ped ped_19 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.LeftRear, "s_m_y_marine_03");
                        AddToSquad(ped_19);
                        ped_19.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder11 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder11 == 1)
                        {
                            ped_19.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder11 == 2)
                        {
                            ped_19.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder11 == 3)
                        {
                            ped_19.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder11 == 4)
                        {
                            ped_19.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder11 == 5)
                        {
                            ped_19.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_19.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_19, false);
                        ped_19.IsEnemy = false;
                        Ped ped_20 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.RightRear, "s_m_y_marine_03");
                        AddToSquad(ped_20);
                        ped_20.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder12 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder12 == 1)
                        {
                            ped_20.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder12 == 2)
                        {
                            ped_20.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder12 == 3)
                        {
                            ped_20.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder12 == 4)
                        {
                            ped_20.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder12 == 5)
                        {
                            ped_20.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_20.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_20, false);
                        ped_20.IsEnemy = false;
                    }
                    // At 6 or more, ExtraSeat1 and ExtraSeat2 are filled next.
                    if (selectedSquadMembersText >= 6)
                    {
                        Ped ped_21 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat1, "s_m_y_marine_03");
                        AddToSquad(ped_21);
                        ped_21.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder13 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder13 == 1)
                        {
                            ped_21.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder13 == 2)
                        {
                            ped_21.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder13 == 3)
                        {
                            ped_21.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder13 == 4)
                        {
                            ped_21.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder13 == 5)
                        {
                            ped_21.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_21.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_21, false);
                        ped_21.IsEnemy = false;
                        Ped ped_22 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat2, "s_m_y_marine_03");
                        AddToSquad(ped_22);
                        ped_22.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder14 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder14 == 1)
                        {
                            ped_22.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder14 == 2)
                        {
                            ped_22.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder14 == 3)
                        {
                            ped_22.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder14 == 4)
                        {
                            ped_22.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder14 == 5)
                        {
                            ped_22.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_22.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_22, false);
                        ped_22.IsEnemy = false;
                    }
                    // At 8, ExtraSeat3 and ExtraSeat4 complete eight occupants across eight
                    // distinct seats.
                    if (selectedSquadMembersText >= 8)
                    {
                        Ped ped_23 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat3, "s_m_y_marine_03");
                        AddToSquad(ped_23);
                        ped_23.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder15 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder15 == 1)
                        {
                            ped_23.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder15 == 2)
                        {
                            ped_23.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder15 == 3)
                        {
                            ped_23.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder15 == 4)
                        {
                            ped_23.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder15 == 5)
                        {
                            ped_23.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_23.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_23, false);
                        ped_23.IsEnemy = false;
                        Ped ped_24 = spawnedNearVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat4, "s_m_y_marine_03");
                        AddToSquad(ped_24);
                        ped_24.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder16 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder16 == 1)
                        {
                            ped_24.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder16 == 2)
                        {
                            ped_24.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder16 == 3)
                        {
                            ped_24.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder16 == 4)
                        {
                            ped_24.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder16 == 5)
                        {
                            ped_24.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_24.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_24, false);
                        ped_24.IsEnemy = false;
                    }
                    // 15 is added to the truck's speed after all seats are filled. Unlike the NEAR
                    // car, the truck is neither released nor deleted here.
                    spawnedNearVehicle.Speed += 15;

                }
                // PARACHUTE: a Titan is created at offset (0, -698, 0) from the camera and given
                // the player's heading. Its Position is then rewritten with Z + 125. LodDistance
                // 1000 is set on the plane and on each soldier it carries.
                if (selectedSquadSpawn == 3)
                {
                    Vehicle spawnedTransportVehicle = World.CreateVehicle(VehicleHash.Titan, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, -698, 0)));
                    spawnedTransportVehicle.LodDistance = 1000;
                    spawnedTransportVehicle.Heading = Game.Player.Character.Heading;
                    spawnedTransportVehicle.Position = new Vector3(spawnedTransportVehicle.Position.X, spawnedTransportVehicle.Position.Y, spawnedTransportVehicle.Position.Z + 125);

                    if (selectedSquadMembersText >= 2)
                    {
                        // No Driver seat is filled in this method, so the first soldier takes
                        // Passenger. Each soldier gets a one-unit parachute after the weapon roll.
                        // ParachuteToPlayer receives a value that grows by 2000 per soldier in
                        // seat order: 2000, 4000 and so on up to 16000 for the eighth.
                        Ped ped_25 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.Passenger, "s_m_y_marine_03");
                        AddToSquad(ped_25);
                        ped_25.LodDistance = 1000;
                        ped_25.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder17 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder17 == 1)
                        {
                            ped_25.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder17 == 2)
                        {
                            ped_25.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder17 == 3)
                        {
                            ped_25.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder17 == 4)
                        {
                            ped_25.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder17 == 5)
                        {
                            ped_25.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_25.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_25.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_25, false);
                        ped_25.IsEnemy = false;
                        ParachuteToPlayer(ped_25, 2000);
                        // The second soldier sits in LeftRear and is passed 4000, so the first
                        // pair uses 2000 and 4000.
                        Ped ped_26 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.LeftRear, "s_m_y_marine_03");
                        AddToSquad(ped_26);
                        ped_26.LodDistance = 1000;
                        ped_26.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder18 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder18 == 1)
                        {
                            ped_26.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder18 == 2)
                        {
                            ped_26.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder18 == 3)
                        {
                            ped_26.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder18 == 4)
                        {
                            ped_26.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder18 == 5)
                        {
                            ped_26.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_26.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_26, false);
                        ped_26.IsEnemy = false;
                        ParachuteToPlayer(ped_26, 4000);
                    }
                    // At 4 or more, RightRear and ExtraSeat1 are filled and passed 6000 and 8000.
                    if (selectedSquadMembersText >= 4)
                    {
                        Ped ped_27 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.RightRear, "s_m_y_marine_03");
                        AddToSquad(ped_27);
                        ped_27.LodDistance = 1000;
                        ped_27.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder19 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder19 == 1)
                        {
                            ped_27.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder19 == 2)
                        {
                            ped_27.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder19 == 3)
                        {
                            ped_27.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder19 == 4)
                        {
                            ped_27.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder19 == 5)
                        {
                            ped_27.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_27.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_27.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_27, false);
                        ped_27.IsEnemy = false;
                        ParachuteToPlayer(ped_27, 6000);
                        Ped ped_28 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat1, "s_m_y_marine_03");
                        AddToSquad(ped_28);
                        ped_28.LodDistance = 1000;
                        ped_28.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder20 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder20 == 1)
                        {
                            ped_28.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder20 == 2)
                        {
                            ped_28.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder20 == 3)
                        {
                            ped_28.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder20 == 4)
                        {
                            ped_28.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder20 == 5)
                        {
                            ped_28.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_28.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_28.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_28, false);
                        ped_28.IsEnemy = false;
                        ParachuteToPlayer(ped_28, 8000);
                    }
                    // At 6 or more, ExtraSeat2 and ExtraSeat3 are filled and passed 10000 and
                    // 12000.
                    if (selectedSquadMembersText >= 6)
                    {
                        Ped ped_29 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat2, "s_m_y_marine_03");
                        AddToSquad(ped_29);
                        ped_29.LodDistance = 1000;
                        ped_29.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder21 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder21 == 1)
                        {
                            ped_29.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder21 == 2)
                        {
                            ped_29.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder21 == 3)
                        {
                            ped_29.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder21 == 4)
                        {
                            ped_29.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder21 == 5)
                        {
                            ped_29.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_29.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_29.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_29, false);
                        ped_29.IsEnemy = false;
                        ParachuteToPlayer(ped_29, 10000);
                        Ped ped_30 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat3, "s_m_y_marine_03");
                        AddToSquad(ped_30);
                        ped_30.LodDistance = 1000;
                        ped_30.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder22 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder22 == 1)
                        {
                            ped_30.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder22 == 2)
                        {
                            ped_30.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder22 == 3)
                        {
                            ped_30.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder22 == 4)
                        {
                            ped_30.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder22 == 5)
                        {
                            ped_30.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_30.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_30.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_30, false);
                        ped_30.IsEnemy = false;
                        ParachuteToPlayer(ped_30, 12000);
                    }
                    // At 8, ExtraSeat4 and ExtraSeat5 are filled and passed 14000 and 16000. This
                    // is the only method that uses ExtraSeat5, because it leaves Driver empty.
                    if (selectedSquadMembersText >= 8)
                    {
                        Ped ped_31 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat4, "s_m_y_marine_03");
                        AddToSquad(ped_31);
                        ped_31.LodDistance = 1000;
                        ped_31.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder23 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder23 == 1)
                        {
                            ped_31.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder23 == 2)
                        {
                            ped_31.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder23 == 3)
                        {
                            ped_31.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder23 == 4)
                        {
                            ped_31.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder23 == 5)
                        {
                            ped_31.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_31.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_31.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_31, false);
                        ped_31.IsEnemy = false;
                        ParachuteToPlayer(ped_31, 14000);
                        Ped ped_32 = spawnedTransportVehicle.CreatePedOnSeat(VehicleSeat.ExtraSeat5, "s_m_y_marine_03");
                        AddToSquad(ped_32);
                        ped_32.LodDistance = 1000;
                        ped_32.RelationshipGroup = WM.armyGroup;
                        int rndWeapMaleSolder24 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                        if (rndWeapMaleSolder24 == 1)
                        {
                            ped_32.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder24 == 2)
                        {
                            ped_32.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                        }
                        else if (rndWeapMaleSolder24 == 3)
                        {
                            ped_32.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                        }
                        else if (rndWeapMaleSolder24 == 4)
                        {
                            ped_32.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                        }
                        else if (rndWeapMaleSolder24 == 5)
                        {
                            ped_32.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                        }
                        ped_32.Weapons.Give(WeaponHash.Parachute, 1, true, true);
                        ped_32.CanWrithe = false;
                        Function.Call((Hash)0xBB03C38DD3FB7FFD, ped_32, false);
                        ped_32.IsEnemy = false;
                        ParachuteToPlayer(ped_32, 16000);
                    }


                    // The plane joins the squad only after every soldier has been seated, and
                    // AddScriptFlyToPlane is applied to it. Collision, engine, lights and closing
                    // landing gear are set, 55 is added to its speed, and BreakDoor removes the
                    // trunk door.
                    AddToSquad(spawnedTransportVehicle);
                    AddScriptFlyToPlane(spawnedTransportVehicle);
                    spawnedTransportVehicle.HasCollision = true;
                    spawnedTransportVehicle.EngineRunning = true;
                    spawnedTransportVehicle.LightsOn = true;
                    spawnedTransportVehicle.LandingGear = VehicleLandingGear.Closing;
                    spawnedTransportVehicle.Speed += 55;
                    spawnedTransportVehicle.BreakDoor(VehicleDoor.Trunk);
                }
            }

            // The label mappings run after the deploy handling, and each one only while its row is
            // focused. A Left or Right press on row 4 therefore updates the label in the same
            // call: for example, selectedSquadSpawn 3 on row 4 gives PARACHUTE.
            if (selectedSquadSpawn == 1 && selectedSquadFromDown == 4)
            {
                selectedSquadSpawnText = "NEAR";
            }
            if (selectedSquadSpawn == 2 && selectedSquadFromDown == 4)
            {
                selectedSquadSpawnText = "TRUCK";
            }
            if (selectedSquadSpawn == 3 && selectedSquadFromDown == 4)
            {
                selectedSquadSpawnText = "PARACHUTE";
            }
            // Member index n maps to 2n soldiers: 1 gives 2, 2 gives 4, 3 gives 6 and 4 gives 8.
            // This is the value the spawn thresholds read, so a deploy uses the count last set
            // while row 3 was focused.
            if (selectedSquadMembers == 1 && selectedSquadFromDown == 3)
            {
                selectedSquadMembersText = 2;
            }
            if (selectedSquadMembers == 2 && selectedSquadFromDown == 3)
            {
                selectedSquadMembersText = 4;
            }
            if (selectedSquadMembers == 3 && selectedSquadFromDown == 3)
            {
                selectedSquadMembersText = 6;
            }
            if (selectedSquadMembers == 4 && selectedSquadFromDown == 3)
            {
                selectedSquadMembersText = 8;
            }
            // Only the movement label is set from the movement index. Nothing in this handler
            // reads selectedSquadMoveText.
            if (selectedSquadMove == 1 && selectedSquadFromDown == 2)
            {
                selectedSquadMoveText = "FOLLOW";
            }
            if (selectedSquadMove == 2 && selectedSquadFromDown == 2)
            {
                selectedSquadMoveText = "FOLLOW AND COVER";
            }
        }

        // Match screen. It uses the same four-row layout and arrow handling as the squad screen:
        // row 1 is back or start, row 2 the duration, row 3 the mode and row 4 the map.
        if (drawMatch)
        {
            if (selectedMatchFromDown == 1)
            {
                if (e.KeyCode == Keys.Left && selectedMatch != 1)
                {
                    selectedMatch--;
                }
                if (e.KeyCode == Keys.Right && selectedMatch != 2)
                {
                    selectedMatch++;
                }
            }
            if (selectedMatchFromDown == 2)
            {
                // The duration index is bounded to 1..4 and is turned into seconds at the end of
                // this block.
                if (e.KeyCode == Keys.Left && selectedMatchTime != 1)
                {
                    selectedMatchTime--;
                }
                if (e.KeyCode == Keys.Right && selectedMatchTime != 4)
                {
                    selectedMatchTime++;
                }
            }
            if (selectedMatchFromDown == 3)
            {
                if (e.KeyCode == Keys.Left && selectedMatchMode != 1)
                {
                    selectedMatchMode--;
                }
                if (e.KeyCode == Keys.Right && selectedMatchMode != 1)
                {
                    selectedMatchMode++;
                }
            }
            if (selectedMatchFromDown == 4)
            {
                if (e.KeyCode == Keys.Left && selectedMatchMap != 1)
                {
                    selectedMatchMap--;
                }
                if (e.KeyCode == Keys.Right && selectedMatchMap != 1)
                {
                    selectedMatchMap++;
                }
            }


            // Up raises the row index and Down lowers it, bounded to 1..4, as on the squad screen.
            if (e.KeyCode == Keys.Up && selectedMatchFromDown != 4)
            {
                selectedMatchFromDown++;
            }
            if (e.KeyCode == Keys.Down && selectedMatchFromDown != 1)
            {
                selectedMatchFromDown--;
            }


            // Back returns to the main menu, guarded by the 200 ms stamp set when this screen
            // opened. The row and value are left as they were.
            if (selectedMatch == 1 && selectedMatchFromDown == 1 && e.KeyCode == Keys.Return && clickInterval <= Game.GameTime)
            {
                drawMatch = false;
                drawMenu = true;
            }
            // Start closes every menu and resets the match cursor, the main tab and the play-list
            // flag, so the main menu later opens on tab 1 with no list shown. Only mode 1 is
            // handled here: it sets WM_zoneControl.start and clears
            // WM_zoneControl.settingsRestarted.
            if (selectedMatch == 2 && selectedMatchFromDown == 1 && e.KeyCode == Keys.Return && clickInterval <= Game.GameTime)
            {
                drawMenu = false;
                drawMatch = false;
                selectedMatch = 1;
                selectedMatchFromDown = 1;
                selected = 1;
                drawPlay = false;

                if (selectedMatchMode == 1)
                {
                    WM_zoneControl.start = true;
                    WM_zoneControl.settingsRestarted = false;
                }
            }
            // Duration index n maps to 60n seconds, so index 3 gives 180. Unlike the squad labels,
            // this mapping runs on every key while the match screen is open, whatever row is
            // focused.
            if (selectedMatchTime == 1) //60 sec
            {
                selectedMatchTimeText = 60;
            }
            if (selectedMatchTime == 2) //120 sec
            {
                selectedMatchTimeText = 120;
            }
            if (selectedMatchTime == 3) //180 sec
            {
                selectedMatchTimeText = 180;
            }
            if (selectedMatchTime == 4) //240 sec
            {
                selectedMatchTimeText = 240;
            }
        }

        // B toggles the tools menu only while the main, squad and match screens are all closed,
        // and a second B closes it. Closing with B leaves menuToolsCategory and selectedMenuTools
        // as they were, so reopening shows the same list and row. Back at the top level resets the
        // cursor instead.
        if (!drawMenu && !drawSquad && !drawMatch)
        {
            if (e.KeyCode == Keys.B)
            {
                drawMenuTools = !drawMenuTools;
            }
        }
        // Tools menu. menuToolsCategory names the open list, with "none" for the top level. In
        // every list Up lowers selectedMenuTools and Down raises it, with bounds none 1..4,
        // airSupport 1..2, landSupport 1..4, airdrop 1..2, other 1..1 and scenarioSelector 1..9.
        if (drawMenuTools)
        {
            // Back and Return actions need menuToolsTimer < GameTime and push the timer 150 ms
            // ahead. The arrow keys ignore it, so the cursor always moves at once.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "none" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "none" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "none" && selectedMenuTools != 4)
            {
                selectedMenuTools++;
            }

            // Back from a sub-list returns to "none" with the cursor on row 1. The "none" Back
            // check has already run earlier in this call, and the fresh timer would block it
            // anyway, so one press never also closes the menu.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "airSupport" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "none";
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "airSupport" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "airSupport" && selectedMenuTools != 2)
            {
                selectedMenuTools++;
            }

            // landSupport follows the same Back rule, returning to the top level on row 1.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "landSupport" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "none";
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "landSupport" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "landSupport" && selectedMenuTools != 4)
            {
                selectedMenuTools++;
            }

            // airdrop follows the same Back rule.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "airdrop" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "none";
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "airdrop" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "airdrop" && selectedMenuTools != 2)
            {
                selectedMenuTools++;
            }

            // Back from "other" returns to the top level. Its Up and Down bounds are both 1, which
            // matches its single row.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "other" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "none";
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "other" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "other" && selectedMenuTools != 1)
            {
                selectedMenuTools++;
            }

            // Back from scenarioSelector goes to "other", where it was opened from, not to "none".
            // The "other" Back check sits above and has already run, so one press climbs exactly
            // one level.
            if (e.KeyCode == Keys.Back && menuToolsCategory == "scenarioSelector" && menuToolsTimer < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "other";
                selectedMenuTools = 1;
            }
            if (e.KeyCode == Keys.Up && menuToolsCategory == "scenarioSelector" && selectedMenuTools != 1)
            {
                selectedMenuTools--;
            }
            if (e.KeyCode == Keys.Down && menuToolsCategory == "scenarioSelector" && selectedMenuTools != 9)
            {
                selectedMenuTools++;
            }


            // Return at the top level opens the list under the cursor, with the cursor reset to 1:
            // row 1 opens airSupport, 2 landSupport, 3 airdrop and 4 other. For example, at
            // GameTime 9000 the timer becomes 9150, so the airSupport row-1 check below fails in
            // this same call and the opening press calls no missile.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "none")
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "airSupport";
                selectedMenuTools = 1;
            }
            if (selectedMenuTools == 2 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "none")
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "landSupport";
                selectedMenuTools = 1;
            }
            if (selectedMenuTools == 3 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "none")
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "airdrop";
                selectedMenuTools = 1;
            }
            if (selectedMenuTools == 4 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "none")
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "other";
                selectedMenuTools = 1;
            }


            // Support calls need both the 150 ms menu timer and their own cooldown field. The
            // missile and the helicopter each wait 8 s, tracked separately, so calling one does
            // not delay the other.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "airSupport" && callMissileInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callMissileInterval = Game.GameTime + 8000;
                CallMissile();
            }
            if (selectedMenuTools == 2 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "airSupport" && callHelicopterInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callHelicopterInterval = Game.GameTime + 8000;
                CallAttackHelicopter();
            }

            // Land support cooldowns: the patrol SUV waits 7 s, the APC 15 s, and the truck and
            // tank 12 s each. Every one has its own field, so calling a tank does not block a
            // truck.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "landSupport" && callPatrolInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callPatrolInterval = Game.GameTime + 7000;
                CallPatrolSuv();
            }
            if (selectedMenuTools == 2 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "landSupport" && callApcInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callApcInterval = Game.GameTime + 15000;
                CallApc();
            }
            if (selectedMenuTools == 3 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "landSupport" && callTruckInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callTruckInterval = Game.GameTime + 12000;
                CallTruck();
            }
            if (selectedMenuTools == 4 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "landSupport" && callTankInterval < Game.GameTime)
            {
                menuToolsTimer = Game.GameTime + 150;
                callTankInterval = Game.GameTime + 12000;
                CallTank();
            }

            // Both airdrops share callAirdropInterval with a 25 s cooldown. An ammo drop at
            // GameTime 10000 sets it to 35000, so a weapons drop at 20000 is refused and one at
            // 35001 goes through.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "airdrop" && callAirdropInterval < Game.GameTime)   //Ammo
            {
                menuToolsTimer = Game.GameTime + 150;
                callAirdropInterval = Game.GameTime + 25000;
                CallAirdropAmmo();
            }
            if (selectedMenuTools == 2 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "airdrop" && callAirdropInterval < Game.GameTime)   //Weapon
            {
                menuToolsTimer = Game.GameTime + 150;
                callAirdropInterval = Game.GameTime + 25000;
                CallAirdropWeapons();
            }

            // The single row of "other" opens the scenario selector. As at the top level, the
            // fresh timer absorbs this press, so scenario 1 below is not triggered by it.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "other")  //opensceenarioSelector
            {
                menuToolsTimer = Game.GameTime + 150;
                menuToolsCategory = "scenarioSelector";
                selectedMenuTools = 1;
            }


            // Each of the nine scenario rows does the same work with its own number. It closes the
            // tools menu, turns off WM_becomeRandom.autoChance, sets WM_becomeRandom.chance to the
            // row index, fades out at once, waits 1250 ms and raises WM.becomeInRandomScenario.
            // Row 4, for example, sets chance to 4.
            if (selectedMenuTools == 1 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario1
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 1;
                // Unlike the play-list route, this leaves randomBecomesCount and player control
                // untouched and does not check WM.modEnabled. menuToolsCategory stays
                // "scenarioSelector", so reopening the tools menu with B lands back in the
                // selector.
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            if (selectedMenuTools == 2 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario2
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 2;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            // Row 3 picks chance 3, with the same fade and 1250 ms wait before the flag.
            if (selectedMenuTools == 3 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario3
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 3;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            if (selectedMenuTools == 4 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario4
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 4;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            // Row 5 picks chance 5. The selector cursor was reset to 1 before the wait, so it
            // reopens on the first row.
            if (selectedMenuTools == 5 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario5
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 5;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            if (selectedMenuTools == 6 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario6
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 6;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            // Row 7 picks chance 7, closing the tools menu just as the other rows do.
            if (selectedMenuTools == 7 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario7
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 7;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            
            if (selectedMenuTools == 8 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario8
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 8;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
            // Row 9 is the last row, since Down stops at 9 in the selector, and it sets chance to
            // 9.
            if (selectedMenuTools == 9 && e.KeyCode == Keys.Return && menuToolsTimer < Game.GameTime && menuToolsCategory == "scenarioSelector")  //Scenario9
            {
                menuToolsTimer = Game.GameTime + 150;
                drawMenuTools = false;
                selectedMenuTools = 1;
                WM_becomeRandom.autoChance = false;
                WM_becomeRandom.chance = 9;
                Game.FadeScreenOut(0);
                Wait(1250);
                WM.becomeInRandomScenario = true;
            }
        }
    }
}
