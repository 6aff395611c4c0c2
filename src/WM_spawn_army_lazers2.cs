/*
 * Spawns one to three armed Lazer jets near the camera when a shared chance counter reaches its
 * range, and scripts their flight. Spawn resets the counter and draws the formation size. It
 * places the first jet 285 units ahead of the camera, 55 above the ground, with a random heading,
 * and the others beside and behind it at 40 above the player, each flown by a marine pilot in the
 * army group. AddScriptFlyToPlane keeps each jet level and at speed on its heading through a
 * per-tick handler. This lasts until the pilot enters combat, which hands control to the AI, or
 * until the pilot dies or leaves or the jet drops low or is damaged, which zeroes its health. The
 * same handler gives a pilot seen in the air a parachute. Other one-shot tick handlers release
 * pilots after about four seconds, widen the jet's LOD distance after two, and, when the menu
 * option is on, sink and explode the wreck once it lands.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

public class WM_spawn_army_lazers2 : Script
{
    // variables shared with other classes
    public static Vehicle plane1;

    public static Vehicle plane2;

    public static Vehicle plane3;

    // private objects
    private Ped playerPed = Game.Player.Character;

    private Player player = Game.Player;

    public WM_spawn_army_lazers2()
    {
        // attach a method to be executed on every game tick
        this.Tick += Spawn;

        // attach a method to be executed if this script is aborted
        this.Aborted += OnAbort;
    }

    private void Spawn(System.Object sender, System.EventArgs e)
    {
        // The counter must lie in 75 to 100 inclusive; counting and reset happen before any plane
        // is made.
        if (WM.modEnabled && (WM_chances.chanceArmyLazers2 >= 75) && (WM_chances.chanceArmyLazers2 <= 100))
        {
            WM_chances.totalSpawnedArmyEntity++;
            WM_chances.chanceArmyLazers2 = 0;

            // random chance to spawn
            int randomNumberArmy = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);

            // The draw sets the formation size through the cumulative checks below: 1 gives plane1
            // only, 2 adds plane2 and 3 adds plane3. Planes 2 and 3 are positioned from plane1, so
            // they depend on this first block having run.
            if (randomNumberArmy >= 1)
            {
                plane1 = World.CreateVehicle(VehicleHash.Lazer, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 285f, 0f)));
                plane1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f);
                plane1.LodDistance = 280;
                // X and Y are kept and Z is set to 55 above the ground height under the spawn
                // point; for example, ground at 30 puts the jet at 85.
                plane1.Position = new Vector3(plane1.Position.X, plane1.Position.Y, World.GetGroundHeight(new Vector2(plane1.Position.X, plane1.Position.Y)) + 55);

                // The pilot is a local variable and, unlike the jets, is not exposed through a
                // static field.
                Ped ped1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                ped1.LodDistance = 165;
                ped1.SetIntoVehicle(plane1, VehicleSeat.Driver);
                ped1.ShootRate = 300;
                ped1.Accuracy = 100;
                ped1.FiringPattern = FiringPattern.FullAuto;
                ped1.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                ped1.MaxDrivingSpeed = 90f;
                ped1.RelationshipGroup = WM.armyGroup;
                ped1.CanWrithe = false;
                // The drive target is 999 units ahead along the pilot's forward axis at speed 25;
                // while the flight is scripted, AddScriptFlyToPlane overrides the speed and
                // rotation anyway.
                ped1.Task.DriveTo(plane1, ped1.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                ped1.DrivingStyle = DrivingStyle.Rushed;

                // MarkAfterTime
                MarkAfterTime(ped1);

                // WM_weapons_NPC_grenades
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped1, false);

                // ChangeLodAfterTime
                ChangeLodDistanceAfterTime(plane1);

                // The gear retracts and 90 is added to the speed so the jet starts at flight
                // speed; AddScriptFlyToPlane is attached after these steps so its first tick sees
                // a running plane.
                plane1.LandingGear = VehicleLandingGear.Closing;
                plane1.EngineRunning = true;
                plane1.LightsOn = true;
                plane1.Speed = plane1.Speed + 90f;
                AddScriptFlyToPlane(plane1);

                plane1.MarkAsNoLongerNeeded();
            }

            if (randomNumberArmy >= 2)
            {
                // plane2 starts 25 to the right of and 25 behind plane1, copies its heading, and
                // sits 40 above the player rather than above the ground.
                plane2 = World.CreateVehicle(VehicleHash.Lazer, plane1.GetOffsetInWorldCoords(new Vector3(25f, -25f, 0f)));
                plane2.Heading = plane1.Heading;
                plane2.LodDistance = 280;
                plane2.Position = new Vector3(plane2.Position.X, plane2.Position.Y, Game.Player.Character.Position.Z + 40);

                Ped ped2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                ped2.LodDistance = 165;
                ped2.SetIntoVehicle(plane2, VehicleSeat.Driver);
                ped2.ShootRate = 300;
                ped2.Accuracy = 100;
                ped2.FiringPattern = FiringPattern.FullAuto;
                ped2.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                ped2.MaxDrivingSpeed = 90f;
                ped2.RelationshipGroup = WM.armyGroup;
                ped2.CanWrithe = false;
                ped2.Task.DriveTo(plane2, ped2.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                ped2.DrivingStyle = DrivingStyle.Rushed;

                // MarkAfterTime
                MarkAfterTime(ped2);

                // WM_weapons_NPC_grenades
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped2, false);

                // ChangeLodAfterTime
                ChangeLodDistanceAfterTime(plane2);

                plane2.LandingGear = VehicleLandingGear.Closing;
                plane2.EngineRunning = true;
                plane2.LightsOn = true;
                plane2.Speed = plane2.Speed + 90f;
                AddScriptFlyToPlane(plane2);

                plane2.MarkAsNoLongerNeeded();
            }

            if (randomNumberArmy >= 3)
            {
                // plane3 mirrors plane2 on the left side of plane1, with the same heading and
                // height rule.
                plane3 = World.CreateVehicle(VehicleHash.Lazer, plane1.GetOffsetInWorldCoords(new Vector3(-25f, -25f, 0f)));
                plane3.Heading = plane1.Heading;
                plane3.LodDistance = 280;
                plane3.Position = new Vector3(plane3.Position.X, plane3.Position.Y, Game.Player.Character.Position.Z + 40);

                Ped ped3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                ped3.LodDistance = 165;
                ped3.SetIntoVehicle(plane3, VehicleSeat.Driver);
                ped3.ShootRate = 300;
                ped3.Accuracy = 100;
                ped3.FiringPattern = FiringPattern.FullAuto;
                ped3.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                ped3.MaxDrivingSpeed = 90f;
                ped3.RelationshipGroup = WM.armyGroup;
                ped3.CanWrithe = false;
                ped3.Task.DriveTo(plane3, ped3.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                ped3.DrivingStyle = DrivingStyle.Rushed;

                // MarkAfterTime
                MarkAfterTime(ped3);

                // WM_weapons_NPC_grenades
                Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), ped3, false);

                // ChangeLodAfterTime
                ChangeLodDistanceAfterTime(plane3);

                plane3.LandingGear = VehicleLandingGear.Closing;
                plane3.EngineRunning = true;
                plane3.LightsOn = true;
                plane3.Speed = plane3.Speed + 90f;
                AddScriptFlyToPlane(plane3);

                plane3.MarkAsNoLongerNeeded();
            }
        }
    }

    /// <summary>
    /// Attaches the crash handler first, then a per-tick handler that flies the plane on the
    /// heading captured at this moment.
    /// </summary>
    private void AddScriptFlyToPlane(Vehicle plane)
    {
        // Starting at 0 lets the first tick apply control at once; after that, control is
        // reapplied at most once every 20 ms of game time.
        long timer = 0L;

        float heading = plane.Heading;
        // Once cleared, flyable ends the scripted flight for good; scripted goes false when the
        // pilot enters combat, so the AI flies from then on.
        bool flyable = true;
        bool scripted = true;
        bool usingParachute = false;

        // try to crash
        AddRealisticCrash(plane);

        // attach to tick event
        EventHandler fly = null;
        this.Tick += fly = delegate (object o, EventArgs k) {
            // All checks run only while the reference is non-null and the plane still has health.
            if (plane != null && plane.Health >= 1)
            {
                // go directly to source
                if (plane.HeightAboveGround >= 15f && flyable && (plane.Driver == null || !plane.Driver.IsInCombat) && scripted)
                {
                    if (timer < Game.GameTime)
                    {
                        // Each correction sets the speed to 90 and the rotation to (0, 0,
                        // heading), holding the jet level; for example, a correction at game time
                        // 1000 makes the next one due after 1020.
                        timer = Game.GameTime + 20;

                        plane.Speed = 90f;
                        plane.Rotation = new Vector3(0f, 0f, heading);

                        if (plane.Driver != null && plane.Driver.IsAlive)
                        {
                            // fire
                            plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                        }
                    }
                }
                else if (plane.HeightAboveGround < 15f && flyable)
                {
                    // Dropping below 15 above the ground ends the flight even if the pilot is
                    // unharmed.
                    flyable = false;
                }

                // A dead pilot, a missing pilot or health at or below 700 also clears flyable;
                // these checks run on every tick, including those skipped by the timer.
                if (plane.Driver != null && plane.Driver.IsDead && flyable)
                {
                    flyable = false;
                }

                if (plane.Driver == null && flyable)
                {
                    flyable = false;
                }

                // try to crash while fly to dest
                if (plane.Health <= 700 && flyable)
                {
                    flyable = false;
                }

                if (!flyable)
                {
                    // Zeroing health, body health and engine health produces the wreck that
                    // AddRealisticCrash waits for; the handler is then removed, although the rest
                    // of this tick still runs.
                    plane.Health = 0;
                    plane.BodyHealth = 0f;
                    plane.EngineHealth = 0f;
                    this.Tick -= fly;
                }

                if (plane != null && plane.Driver != null && plane.Driver.IsInCombat)
                {
                    // While the pilot is in combat, the stored heading tracks the plane's current
                    // heading, and clearing scripted stops the level-flight correction
                    // permanently.
                    heading = plane.Heading;
                    scripted = false;
                }

                if (plane.Driver != null && plane.Driver.IsInAir && !usingParachute)
                {
                    // The usingParachute flag limits the parachute and its task to at most once
                    // per plane.
                    plane.Driver.Weapons.Give(WeaponHash.Parachute, 10, true, true);
                    plane.Driver.Task.UseParachute();
                    usingParachute = true;
                }
            }
        };
    }

    /// <summary>
    /// One-shot tick handler: after more than 2000 ms of game time, the LOD distance goes from the
    /// spawn value of 280 to 600, then the handler removes itself.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;

        // attach to tick event
        EventHandler lod = null;
        this.Tick += lod = delegate (object o, EventArgs k) {
            if (vehicle != null && timer < Game.GameTime) { vehicle.LodDistance = 600; this.Tick -= lod; }
        };
    }

    /// <summary>
    /// Marks the entity no longer needed 3990 ms after the call; the comparison is inclusive, so a
    /// tick landing exactly on the deadline fires. A null entity registers nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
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
    /// Only sets the shared abort flag in WM_menu_ui.
    /// </summary>
    private void OnAbort(System.Object sender, System.EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }

    /// <summary>
    /// Attaches nothing unless the vehicle is non-null and the realistic crash option in WM_menu_ui
    /// is on when this is called.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;

        // make the aircraft crash
        if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash)
        {
            EventHandler crash = null;
            this.Tick += crash = delegate (object o, EventArgs k) { // attach to tick event
                // Fires once the vehicle has no health and is within 2 of the ground, and at most
                // once thanks to isCrashed.
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2 && isCrashed == false)
                {
                    // The wreck is pushed down by a random 2.6 to 3 for helicopters or 3.2 to 4.2
                    // for other classes; for example, a plane at Z 12 ends between 7.8 and 8.8.
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6f, 3f));
                    }
                    else
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2f, 4.2f));
                    }
                    // Freezing keeps the wreck at the lowered position.
                    vehicle.FreezePosition = true;

                    // The Plane-type explosion uses radius 3 and camera shake 1 at the lowered
                    // position.
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3f, 1f);

                    vehicle.FreezePosition = true;
                    isCrashed = true;
                    this.Tick -= crash;
                }
            };
        }
    }
}
