/*
 * Spawns a formation of one to three Lazer jets with army pilots when the mod is enabled and the
 * shared army-lazer chance value falls between 75 and 100. Spawn is polled every tick. When the
 * chance is in range, it counts the spawn, resets the chance to 0, builds the lead plane ahead of
 * the camera and places any wingmen behind it. Each plane then gets its own Tick handlers, added
 * at runtime, whose state lives only in captured locals. One handler holds a level heading and
 * fixed speed until the flight is no longer viable, one raises the draw distance, one releases the
 * pilot, and an optional one stages the crash on the ground. Each handler removes itself from Tick
 * from inside its own body when its end condition is met.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Windows.Forms;

public class WM_spawn_army_lazers : Script
{
    /// <summary>
    /// Hold the planes of the most recent wave and are overwritten by every spawn; plane2 and
    /// plane3 are positioned from plane1, so plane1 must be set first.
    /// </summary>
    public static Vehicle plane1;
    public static Vehicle plane2;
    public static Vehicle plane3;
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;
    public WM_spawn_army_lazers()
    {
        // Spawn runs on every tick but does nothing until the shared chance value enters its
        // range.
        Tick += Spawn;
        Aborted += OnAbort;
    }
    private void Spawn(object sender, EventArgs e)
    {
        // Both bounds are inclusive, so 75 and 100 spawn and 74 does not; resetting the value to 0
        // below keeps the next tick from spawning again until something raises it back into range.
        if (WM.modEnabled && WM_chances.chanceArmyLazers >= 75 && WM_chances.chanceArmyLazers <= 100)
        {
            WM_chances.totalSpawnedArmyEntity++;
            WM_chances.chanceArmyLazers = 0;

            // The three ifs nest by threshold: a 1 spawns only the lead plane, a 2 adds the right
            // wingman, and a 3 or more adds both wingmen.
            int lazerSpawnDifficulty = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);

            if (lazerSpawnDifficulty >= 1)
            {
                // The lead plane starts 285 units in front of the gameplay camera with a random
                // heading and is then lifted to 55 above the ground height at that spot.
                plane1 = World.CreateVehicle(VehicleHash.Lazer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 285, 0)));
                plane1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0.0f, 360.0f);
                plane1.LodDistance = 280;
                plane1.Position = new Vector3(plane1.Position.X, plane1.Position.Y, World.GetGroundHeight(new Vector2(plane1.Position.X, plane1.Position.Y)) + 55);
                // The pilot is created at the origin and seated as driver straight away, so its
                // spawn position does not matter.
                Ped pilot = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                pilot.LodDistance = 165;
                pilot.SetIntoVehicle(plane1, VehicleSeat.Driver);
                pilot.ShootRate = 300;
                pilot.Accuracy = 100;
                pilot.FiringPattern = FiringPattern.FullAuto;
                pilot.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                pilot.MaxDrivingSpeed = 90f;
                pilot.RelationshipGroup = WM.armyGroup;
                pilot.CanWrithe = false;
                // The target is 999 units straight ahead of the pilot at speed 25; while scripted
                // flight lasts, the flight handler overrides speed and rotation anyway.
                pilot.Task.DriveTo(plane1, pilot.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25f);
                pilot.DrivingStyle = DrivingStyle.Rushed;
                // The pilot is released 3990 ms later, while the plane is released at the end of
                // this block; the flight handler keeps its own reference to the plane.
                MarkAfterTime(pilot);
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), pilot, false);
                // The LOD distance starts at 280 here and rises to 600 two seconds later.
                ChangeLodDistanceAfterTime(plane1);
                plane1.LandingGear = VehicleLandingGear.Closing;
                plane1.EngineRunning = true;
                plane1.LightsOn = true;
                // Adding 90 to the current speed gives an initial push; the flight handler then
                // pins the speed at 90.
                plane1.Speed = plane1.Speed + 90;
                AddScriptFlyToPlane(plane1);
                plane1.MarkAsNoLongerNeeded();
            }

            if (lazerSpawnDifficulty >= 2)
            {
                // Right wingman: 25 to the side and 25 behind the lead in the lead's frame, with
                // the same heading, but its height is 40 above the player rather than above the
                // ground.
                plane2 = World.CreateVehicle(VehicleHash.Lazer, plane1.GetOffsetInWorldCoords(new Vector3(25, -25, 0)));
                plane2.Heading = plane1.Heading;
                plane2.LodDistance = 280;
                plane2.Position = new Vector3(plane2.Position.X, plane2.Position.Y, Game.Player.Character.Position.Z + 40);
                Ped pilot = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                pilot.LodDistance = 165;
                pilot.SetIntoVehicle(plane2, VehicleSeat.Driver);
                pilot.ShootRate = 300;
                pilot.Accuracy = 100;
                pilot.FiringPattern = FiringPattern.FullAuto;
                pilot.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                pilot.MaxDrivingSpeed = 90f;
                pilot.RelationshipGroup = WM.armyGroup;
                pilot.CanWrithe = false;
                pilot.Task.DriveTo(plane2, pilot.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25f);
                pilot.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(pilot);
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), pilot, false);
                ChangeLodDistanceAfterTime(plane2);
                plane2.LandingGear = VehicleLandingGear.Closing;
                plane2.EngineRunning = true;
                plane2.LightsOn = true;
                plane2.Speed = plane2.Speed + 90;
                AddScriptFlyToPlane(plane2);
                plane2.MarkAsNoLongerNeeded();
            }

            if (lazerSpawnDifficulty >= 3)
            {
                // Left wingman, mirroring plane2 with a sideways offset of -25.
                plane3 = World.CreateVehicle(VehicleHash.Lazer, plane1.GetOffsetInWorldCoords(new Vector3(-25, -25, 0)));
                plane3.Heading = plane1.Heading;
                plane3.LodDistance = 280;
                plane3.Position = new Vector3(plane3.Position.X, plane3.Position.Y, Game.Player.Character.Position.Z + 40);
                Ped pilot = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                pilot.LodDistance = 165;
                pilot.SetIntoVehicle(plane3, VehicleSeat.Driver);
                pilot.ShootRate = 300;
                pilot.Accuracy = 100;
                pilot.FiringPattern = FiringPattern.FullAuto;
                pilot.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                pilot.MaxDrivingSpeed = 90f;
                pilot.RelationshipGroup = WM.armyGroup;
                pilot.CanWrithe = false;
                pilot.Task.DriveTo(plane3, pilot.GetOffsetInWorldCoords(new Vector3(0, 999, 0)), 0, 25f);
                pilot.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(pilot);
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), pilot, false);
                ChangeLodDistanceAfterTime(plane3);
                plane3.LandingGear = VehicleLandingGear.Closing;
                plane3.EngineRunning = true;
                plane3.LightsOn = true;
                plane3.Speed = plane3.Speed + 90;
                AddScriptFlyToPlane(plane3);
                plane3.MarkAsNoLongerNeeded();
            }
        }
    }

    /// <summary>
    /// Registers a per-plane Tick handler that flies the plane by script: while it is at least 15
    /// above ground, its driver is not in combat and scripted flight is still on, the handler
    /// forces speed 90 and a level rotation on the spawn heading about every 20 ms. Low altitude, a
    /// dead or missing driver, or health of 700 or less clears flyable, which zeroes all health and
    /// removes the handler.
    /// </summary>
    private void AddScriptFlyToPlane(Vehicle plane)
    {
        long timer = 0;
        float heading = plane.Heading;
        bool flyable = true;
        bool scripted = true;
        bool usingParachute = false;
        // The crash handler is registered first, so it is already watching when this handler
        // zeroes the plane's health.
        AddRealisticCrash(plane);
        EventHandler fly = null;
        // fly is declared before the assignment so the delegate can unsubscribe itself by name.
        Tick += fly = delegate (object o, EventArgs k)
        {
            // Once health drops below 1, none of the checks below run.
            if (plane != null && plane.Health >= 1)
            {
                if ((plane.HeightAboveGround >= 15) && flyable && (plane.Driver == null || !plane.Driver.IsInCombat) && scripted)
                {
                    if (timer < Game.GameTime)
                    {
                        // This throttles the correction: at GameTime 10000, the next correction
                        // waits until GameTime passes 10020.
                        timer = Game.GameTime + 20;
                        //Regulate heading
                        plane.Speed = 90f;
                        // Pitch and roll are forced to 0, so the plane flies level on the stored
                        // heading.
                        plane.Rotation = new Vector3(0, 0, heading);

                        //Add weapons, at time, when plane is damaged, it lost weapons, plus it resets when you throw them manually
                        if (plane.Driver != null && plane.Driver.IsAlive)
                        {
                            plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                        }
                    }
                }
                else if ((plane.HeightAboveGround < 15) && flyable)
                {
                    // Below 15 the plane counts as going down; flyable is never set back to true.
                    flyable = false;
                }

                if (plane.Driver != null && plane.Driver.IsDead && flyable)
                {
                    flyable = false;
                }

                if (plane.Driver == null && flyable)
                {
                    flyable = false;
                }

                // A plane hit down to 700 health or less is treated as lost even while it can
                // still fly.
                if (plane.Health <= 700 && flyable)
                {
                    flyable = false;
                }

                if (!flyable)
                {
                    // Zeroing health, body health and engine health destroys the plane;
                    // AddRealisticCrash then waits for it to come within 2 of the ground.
                    plane.Health = 0;
                    plane.BodyHealth = 0;
                    plane.EngineHealth = 0;
                    Tick -= fly;
                }

                //If pilot is in combat, the scripted flight stops.
                if (plane != null && plane.Driver != null && plane.Driver.IsInCombat)
                {
                    // scripted is never set back to true, so after the first combat the forced
                    // speed and rotation stop for good and only the failure checks keep running.
                    heading = plane.Heading;
                    scripted = false;
                }

                //If guy in plane is crashing, he takes his personal parachute and leaves the plane.
                if (plane.Driver != null && plane.Driver.IsInAir && !usingParachute)
                {
                    // usingParachute makes this run at most once per plane.
                    plane.Driver.Weapons.Give(WeaponHash.Parachute, 10, true, true);
                    plane.Driver.Task.UseParachute();
                    usingParachute = true;
                }
            }
        };
    }

    /// <summary>
    /// Sets the LOD distance to 600 on the first tick after 2000 ms have passed, then removes
    /// itself.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        Tick += lod = delegate (object o, EventArgs k)
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 600;
                Tick -= lod;
            }
        };
    }
    /// <summary>
    /// Marks the entity as no longer needed on the first tick at or after 3990 ms from now; a null
    /// entity registers nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = delegate (object o, EventArgs k)
            {
                if (!marked && timer <= Game.GameTime)
                {
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Only sets the shared flag that asks the menu to warn about a script abort.
    /// </summary>
    private new void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
    /// <summary>
    /// If the realistic-crash setting is on when this is called, checks the vehicle on each tick
    /// until it has no health and is within 2 of the ground, then sinks it, freezes it and sets off
    /// one plane explosion.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;
        if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash)
        {
            EventHandler crash = null;
            Tick += crash = delegate (object o, EventArgs k)
            {
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2 && !isCrashed)
                {
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        // Helicopters sink 2.6 to 3.0 and other vehicles sink 3.2 to 4.2; a plane
                        // at Z 30 that draws 3.5 ends at Z 26.5.
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6f, 3.0f));
                    }
                    else
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2f, 4.2f));
                    }
                    vehicle.FreezePosition = true;
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3, 1);
                    vehicle.FreezePosition = true;
                    // isCrashed and the unsubscribe together keep the explosion to a single one.
                    isCrashed = true;
                    Tick -= crash;
                }
            };
        }
    }
}
