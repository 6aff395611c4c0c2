/*
 * Spawns one to three hostile helicopter crews in front of the camera each time
 * WM_chances.chanceBanditsHelicopters2 lands between 80 and 100. Spawn polls that counter on every
 * Tick and zeroes it when a wave starts. It builds helicopter1 first because the wingmen are
 * placed and aimed from it, then crews each aircraft with a pilot and two gunners. It then
 * attaches per-vehicle Tick delegates for level flight, delayed LOD widening, release to game
 * cleanup and an optional crash effect. Each delegate keeps its own closure state, and most detach
 * themselves once their condition is met.
 */
using System;
using GTA;
using GTA.Math;
using GTA.Native;

public class WM_spawn_bandits_helicopters2 : Script
    {
        /// <summary>
        /// Point at the most recent wave; slots that a smaller wave leaves unfilled keep their
        /// previous vehicles or stay null.
        /// </summary>
        public static Vehicle helicopter1;
        public static Vehicle helicopter2;
        public static Vehicle helicopter3;
        Ped playerPed = Game.Player.Character;
        Player player = Game.Player;
        /// <summary>
        /// Hooks the spawn poll to the per-frame Tick and reports a script abort to the menu.
        /// </summary>
        public WM_spawn_bandits_helicopters2()
        {
            Tick += Spawn;
            Aborted += OnAbort;
        }
        private void Spawn(object sender, EventArgs e)
        {
        if (WM.modEnabled)
        {
        // The counter is raised outside this class; 80–100 starts a wave, and resetting it to 0
        // right after means one wave per crossing.
        if (WM_chances.chanceBanditsHelicopters2 >= 80 && WM_chances.chanceBanditsHelicopters2 <= 100)
                    {
                    WM_chances.totalSpawnedBanditsEntity++;
                    WM_chances.chanceBanditsHelicopters2 = 0;
					// The exclusive upper bound gives 1 to 3; for example, quantity 3 passes all
					// three checks and builds every helicopter.
					int quantity = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);
					if (quantity >= 1)
                        {
						// Appears 285 units ahead of the gameplay camera with a random heading,
						// then is raised to ground height plus 40 at that point.
						helicopter1 = World.CreateVehicle(VehicleHash.Buzzard, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 285, 0)));
						helicopter1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f);
						helicopter1.LodDistance = 280;
						helicopter1.Position = new Vector3(helicopter1.Position.X, helicopter1.Position.Y, World.GetGroundHeight(new Vector2(helicopter1.Position.X, helicopter1.Position.Y)) + 40);
						// Peds start at the world origin and are moved straight into their seats.
						Ped driver = World.CreatePed("s_m_y_blackops_01", new Vector3(0, 0, 0));
						driver.LodDistance = 165;
						driver.SetIntoVehicle(helicopter1, VehicleSeat.Driver);
						driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
						driver.FiringPattern = FiringPattern.BurstFire;
						driver.MaxDrivingSpeed = 25;
						driver.RelationshipGroup = WM.banditsGroup;
						driver.CanWrithe = false;
						// The drive target is 999 units straight ahead of the seated pilot, so the
						// helicopter crosses the area on its random heading.
						driver.Task.DriveTo(helicopter1, driver.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25);
						driver.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(driver);

						Ped passenger1 = World.CreatePed("s_m_y_blackops_02", new Vector3(0, 0, 0));
						passenger1.LodDistance = 165;
						passenger1.SetIntoVehicle(helicopter1, VehicleSeat.LeftRear);
						passenger1.Weapons.Give(WeaponHash.MG, 2000, true, true);
						// Holds the gunner in place with an effectively endless wait.
						passenger1.Task.Wait(9999999);
						passenger1.RelationshipGroup = WM.banditsGroup;
						passenger1.CanWrithe = false;
						passenger1.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger1);

						Ped passenger2 = World.CreatePed("s_m_y_blackops_03", new Vector3(0, 0, 0));
						passenger2.LodDistance = 165;
						passenger2.SetIntoVehicle(helicopter1, VehicleSeat.RightRear);
						passenger2.Weapons.Give(WeaponHash.MG, 2000, true, true);
						passenger2.Task.Wait(9999999);
						passenger2.RelationshipGroup = WM.banditsGroup;
						passenger2.CanWrithe = false;
						passenger2.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger2);

						// The LOD distance stays at 280 for two seconds and then becomes 600.
						ChangeLodDistanceAfterTime(helicopter1);
						helicopter1.EngineRunning = true;
						helicopter1.LightsOn = true;
						// Gives an initial push of 25 on top of the current speed before the fly
						// handler takes over.
						helicopter1.Speed = helicopter1.Speed + 25;
						AddScriptFlyToHelicopter(helicopter1);
						// Releases the vehicle to game cleanup roughly four seconds after spawn.
						MarkAfterTime(helicopter1);
						}
					if (quantity >= 2)
                        {
						// Offsets are taken from helicopter1, 25 right and 25 back here and 25
						// left and 50 back for the third. Altitude is the player's height plus 40,
						// so the wingmen need not match the leader's height.
						helicopter2 = World.CreateVehicle(VehicleHash.Buzzard, helicopter1.GetOffsetInWorldCoords(new Vector3(25, -25, 0)));
						helicopter2.Heading = helicopter1.Heading;
						helicopter2.LodDistance = 280;
						helicopter2.Position = new Vector3(helicopter2.Position.X, helicopter2.Position.Y, Game.Player.Character.Position.Z + 40);
						Ped driver = World.CreatePed("s_m_y_blackops_01", new Vector3(0, 0, 0));
						driver.LodDistance = 165;
						driver.SetIntoVehicle(helicopter2, VehicleSeat.Driver);
						driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
						driver.FiringPattern = FiringPattern.BurstFire;
						driver.MaxDrivingSpeed = 25;
						driver.RelationshipGroup = WM.banditsGroup;
						driver.CanWrithe = false;
						driver.Task.DriveTo(helicopter2, driver.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25);
						driver.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(driver);

						Ped passenger1 = World.CreatePed("s_m_y_blackops_02", new Vector3(0, 0, 0));
						passenger1.LodDistance = 165;
						passenger1.SetIntoVehicle(helicopter2, VehicleSeat.LeftRear);
						passenger1.Weapons.Give(WeaponHash.MG, 2000, true, true);
						passenger1.Task.Wait(9999999);
						passenger1.RelationshipGroup = WM.banditsGroup;
						passenger1.CanWrithe = false;
						passenger1.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger1);

						Ped passenger2 = World.CreatePed("s_m_y_blackops_03", new Vector3(0, 0, 0));
						passenger2.LodDistance = 165;
						passenger2.SetIntoVehicle(helicopter2, VehicleSeat.RightRear);
						passenger2.Weapons.Give(WeaponHash.MG, 2000, true, true);
						passenger2.Task.Wait(9999999);
						passenger2.RelationshipGroup = WM.banditsGroup;
						passenger2.CanWrithe = false;
						passenger2.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger2);

						ChangeLodDistanceAfterTime(helicopter2);
						helicopter2.EngineRunning = true;
						helicopter2.LightsOn = true;
						helicopter2.Speed = helicopter2.Speed + 25;
						AddScriptFlyToHelicopter(helicopter2);
						MarkAfterTime(helicopter2);
						}
					if (quantity >= 3)
                        {
						helicopter3 = World.CreateVehicle(VehicleHash.Buzzard, helicopter1.GetOffsetInWorldCoords(new Vector3(-25, -50, 0)));
						helicopter3.Heading = helicopter1.Heading;
						helicopter3.LodDistance = 280;
						helicopter3.Position = new Vector3(helicopter3.Position.X, helicopter3.Position.Y, Game.Player.Character.Position.Z + 40);
						Ped driver = World.CreatePed("s_m_y_blackops_01", new Vector3(0, 0, 0));
						driver.LodDistance = 165;
						driver.SetIntoVehicle(helicopter3, VehicleSeat.Driver);
						driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
						driver.FiringPattern = FiringPattern.BurstFire;
						driver.MaxDrivingSpeed = 25;
						driver.RelationshipGroup = WM.banditsGroup;
						driver.CanWrithe = false;
						driver.Task.DriveTo(helicopter3, driver.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25);
						driver.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(driver);

						Ped passenger1 = World.CreatePed("s_m_y_blackops_02", new Vector3(0, 0, 0));
						passenger1.LodDistance = 165;
						passenger1.SetIntoVehicle(helicopter3, VehicleSeat.LeftRear);
						passenger1.Weapons.Give(WeaponHash.MG, 2000, true, true);
						passenger1.Task.Wait(9999999);
						passenger1.RelationshipGroup = WM.banditsGroup;
						passenger1.CanWrithe = false;
						passenger1.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger1);

						Ped passenger2 = World.CreatePed("s_m_y_blackops_03", new Vector3(0, 0, 0));
						passenger2.LodDistance = 165;
						passenger2.SetIntoVehicle(helicopter3, VehicleSeat.RightRear);
						passenger2.Weapons.Give(WeaponHash.MG, 2000, true, true);
						passenger2.Task.Wait(9999999);
						passenger2.RelationshipGroup = WM.banditsGroup;
						passenger2.CanWrithe = false;
						passenger2.DrivingStyle = DrivingStyle.Rushed;
						MarkAfterTime(passenger2);

						ChangeLodDistanceAfterTime(helicopter3);
						helicopter3.EngineRunning = true;
						helicopter3.LightsOn = true;
						helicopter3.Speed = helicopter3.Speed + 25;
						AddScriptFlyToHelicopter(helicopter3);
						MarkAfterTime(helicopter3);
						}
                    }
        }
        }
        /// <summary>
        /// Holds the helicopter at speed 25 on its starting heading, with zero pitch and roll,
        /// about every 20 ms of game time until its pilot enters combat. It checks flyability on
        /// every tick. Dropping under 15 units above ground, losing the driver, or falling to 700
        /// health or less zeroes all its health values and removes the handler.
        /// </summary>
        private void AddScriptFlyToHelicopter(Vehicle helicopter)
            {
            long timer = 0;
            float heading = helicopter.Heading;
            bool flyable = true, scripted = true;
            // Registered before the fly handler, so the crash effect can respond once this handler
            // zeroes the health.
            AddRealisticCrash(helicopter);
            EventHandler fly = null;
            Tick += fly = delegate
                {
                // Skipped when the helicopter is destroyed, when the pilot is fighting, or once
                // scripted control has ended.
                if (helicopter != null && helicopter.Health >= 1 && (helicopter.Driver == null || !helicopter.Driver.IsInCombat) && scripted)
                    {
                    if (helicopter.HeightAboveGround >= 15 && flyable == true)
                        {
                        if (timer < Game.GameTime)
                            {
                            // Because timer starts at 0, the first pass corrects at once; later
                            // passes wait 20 ms.
                            timer = Game.GameTime + 20;
                            helicopter.Speed = 25;
                            helicopter.Rotation = new Vector3(0, 0, heading);
                            if (helicopter.Driver != null && helicopter.Driver.IsAlive)
                                {
                                // The pilot is given the pistol again on each correction while
                                // alive.
                                helicopter.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                                }
                            }
                        }
                    else
                    if (helicopter.HeightAboveGround < 15 && flyable == true)
                        {
                        flyable = false;
                        }
                    if (helicopter.Driver != null && helicopter.Driver.IsDead == true && flyable == true)
                        {
                        flyable = false;
                        }
                    if (helicopter.Driver == null && flyable == true)
                        {
                        flyable = false;
                        }
                    // For example, 690 health ends flight here even while the pilot is unhurt and
                    // altitude is fine.
                    if (helicopter.Health <= 700 && flyable == true)
                        {
                        flyable = false;
                        }
                    if (flyable == false)
                        {
                        helicopter.Health = 0;
                        helicopter.BodyHealth = 0;
                        helicopter.EngineHealth = 0;
                        Tick -= fly;
                        }
                    // Saves the heading at that moment and clears scripted, so this helicopter
                    // stops being steered.
                    if (helicopter != null && helicopter.Driver != null && helicopter.Driver.IsInCombat == true)
                        {
                        heading = helicopter.Heading;
                        scripted = false;
                        }
                    }
                };
            }
        /// <summary>
        /// After 2000 ms of game time, one tick sets the LOD distance to 600 and removes the
        /// delegate.
        /// </summary>
        private void ChangeLodDistanceAfterTime(Vehicle vehicle)
            {
            long timer = Game.GameTime + 2000;
            EventHandler lod = null;
            Tick += lod = delegate
                {
                if (vehicle != null && timer < Game.GameTime)
                    {
                    vehicle.LodDistance = 600;
                    Tick -= lod;
                    }
                };
            }
        /// <summary>
        /// Waits 3990 ms of game time, then marks the entity as no longer needed once and detaches.
        /// A null entity gets no handler.
        /// </summary>
        private void MarkAfterTime(Entity entity)
            {
            long timer = Game.GameTime + 3990;
            bool marked = false;
            if (entity != null)
                {
                EventHandler mark = null;
                Tick += mark = delegate
                    {
                    if (marked == false && Game.GameTime >= timer)
                        {
                        entity.MarkAsNoLongerNeeded();
                        marked = true;
                        Tick -= mark;
                        }
                    };
                }
            }
        /// <summary>
        /// Sets the shared flag that makes the menu warn about an aborted script.
        /// </summary>
        private void OnAbort(Object sender, EventArgs e)
            {
            WM_menu_ui.showWarningOnAnyScriptAbort = true;
            }
        /// <summary>
        /// Applies only when the realistic crash option is on at registration. When the vehicle's
        /// health reaches 0 within 2 units of the ground, it is lowered once, by a random 2.6–3
        /// units for helicopters or 3.2–4.2 for other classes, then frozen and given a plane-type
        /// explosion. The isCrashed flag and the removal stop repeats.
        /// </summary>
        private void AddRealisticCrash(Vehicle vehicle)
            {
            bool isCrashed = false;
            if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash)
                {
                EventHandler crash = null;
                Tick += crash = delegate
                    {
                    if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2 && isCrashed == false)
                        {
                        if (vehicle.ClassType == VehicleClass.Helicopters)
                            {
                            vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6f, 3f));
                            }
                        else
                            {
                            vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2f, 4.2f));
                            }
                        vehicle.FreezePosition = true;
                        World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3, 1);
                        vehicle.FreezePosition = true;
                        isCrashed = true;
                        Tick -= crash;
                        }
                    };
                }
            }
        }
