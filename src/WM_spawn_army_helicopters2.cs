/*
 * Spawns a flight of one to three armed Annihilator helicopters ahead of the gameplay camera when
 * the shared chance value WM_chances.chanceArmyHelicopters2 sits in the 80–100 band, then flies
 * them with per-tick handlers. Spawn uses up that chance value and builds each helicopter with a
 * driver and two rear gunners in WM.armyGroup. It then hands the helicopter to
 * AddScriptFlyToHelicopter, which also attaches AddRealisticCrash. Each per-entity behaviour is a
 * lambda added to this script's Tick event. The lambda captures its own timer and flags, so many
 * spawned flights can run side by side. MarkAfterTime gives each ped and helicopter back to the
 * game a few seconds after it is created.
 */
using System;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using static GTA.Native.Function;

public class WM_spawn_army_helicopters2 : Script
{
    /// <summary>
    /// Spawn is checked on every tick. OnAbort only raises a warning flag in the menu script.
    /// </summary>
    public WM_spawn_army_helicopters2()
    {
        this.Tick += Spawn;
        this.Aborted += OnAbort;
    }
    /// <summary>
    /// These hold the helicopters of the most recent flight only. Each spawn overwrites
    /// helicopter1. helicopter2 and helicopter3 keep the previous flight's values when the new
    /// flight is smaller.
    /// </summary>
    public static Vehicle helicopter1;
    public static Vehicle helicopter2;
    public static Vehicle helicopter3;
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    private void Spawn(object sender, EventArgs e)
    {

        // The bounds are inclusive, so a chance value of exactly 80 or exactly 100 triggers a
        // spawn.
        if ((WM.modEnabled) && (WM_chances.chanceArmyHelicopters2 >= 80) && (WM_chances.chanceArmyHelicopters2 <= 100))
        {

            WM_chances.totalSpawnedArmyEntity += 1;

            // Resetting the value to zero right after entering the band means one band crossing
            // produces one flight, not a spawn on every tick. The spawn counter is raised before
            // the flight is built.
            WM_chances.chanceArmyHelicopters2 = 0;

            // The number of helicopters comes from the game's random integer native. It is
            // compared against 1, 2 and 3 below, so a result of 2 builds helicopter1 and
            // helicopter2 only.
            int count = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);

            // The lower bound of the random range is 1, so this block runs on every spawn. That
            // guarantees helicopter1 exists before helicopter2 and helicopter3 are placed relative
            // to it.
            if (count >= 1)
            {
                // The lead helicopter is created 285 m straight ahead of the camera and given a
                // random heading from 0 to 360 degrees.
                helicopter1 = World.CreateVehicle(VehicleHash.Annihilator, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 285f, 0f)));
                helicopter1.Heading = Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f);
                helicopter1.LodDistance = 280;
                // Only the height is replaced: the helicopter is lifted to 40 m above the ground
                // height measured at its own X/Y.
                helicopter1.Position = new Vector3(helicopter1.Position.X, helicopter1.Position.Y, World.GetGroundHeight(new Vector2(helicopter1.Position.X, helicopter1.Position.Y)) + 40f);
                // Crew are created at the world origin and then moved straight into a seat, so
                // their spawn point does not matter.
                Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter1, VehicleSeat.Driver);
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.MaxDrivingSpeed = 25f;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                // The drive target is a point 999 m ahead of the driver at 25 m/s. While the
                // scripted flight handler is active, it also sets speed and rotation directly.
                driver.Task.DriveTo(helicopter1, driver.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Call(Hash.SET_PED_AS_COP, driver, false);
                Ped passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter1, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                // The gunners get a long wait task, so they hold no other script-given task while
                // seated.
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Call(Hash.SET_PED_AS_COP, passenger1, false);
                Ped passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter1, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Call(Hash.SET_PED_AS_COP, passenger2, false);
                // The LOD distance starts at 280 and is raised by ChangeLodDistanceAfterTime about
                // 2 seconds later.
                ChangeLodDistanceAfterTime(helicopter1);
                helicopter1.EngineRunning = true;
                helicopter1.LightsOn = true;
                helicopter1.Speed += 25f;
                // This runs after the crew are seated because the flight handler checks the driver
                // on every tick.
                AddScriptFlyToHelicopter(helicopter1);
                MarkAfterTime(helicopter1);
            }
            if (count >= 2)
            {
                // The offset is in helicopter1's local frame: 25 m to its right and 25 m behind
                // it. The heading is copied so the two helicopters fly in parallel.
                helicopter2 = World.CreateVehicle(VehicleHash.Annihilator, helicopter1.GetOffsetInWorldCoords(new Vector3(25f, -25f, 0f)));
                helicopter2.Heading = helicopter1.Heading;
                helicopter2.LodDistance = 280;
                // Unlike helicopter1, the height here is 40 m above the player's own Z, not above
                // the ground at the helicopter's position.
                helicopter2.Position = new Vector3(helicopter2.Position.X, helicopter2.Position.Y, Game.Player.Character.Position.Z + 40f);
                Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter2, VehicleSeat.Driver);
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.MaxDrivingSpeed = 25f;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(helicopter2, driver.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Call(Hash.SET_PED_AS_COP, driver, false);
                Ped passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter2, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Call(Hash.SET_PED_AS_COP, passenger1, false);
                Ped passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter2, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Call(Hash.SET_PED_AS_COP, passenger2, false);
                ChangeLodDistanceAfterTime(helicopter2);
                helicopter2.EngineRunning = true;
                helicopter2.LightsOn = true;
                helicopter2.Speed += 25f;
                AddScriptFlyToHelicopter(helicopter2);
                MarkAfterTime(helicopter2);
            }
            if (count >= 3)
            {
                // The third helicopter sits 25 m to helicopter1's left and 50 m behind it, forming
                // a staggered line with helicopter2.
                helicopter3 = World.CreateVehicle(VehicleHash.Annihilator, helicopter1.GetOffsetInWorldCoords(new Vector3(-25f, -50f, 0f)));
                helicopter3.Heading = helicopter1.Heading;
                helicopter3.LodDistance = 280;
                helicopter3.Position = new Vector3(helicopter3.Position.X, helicopter3.Position.Y, Game.Player.Character.Position.Z + 40f);
                Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter3, VehicleSeat.Driver);
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.MaxDrivingSpeed = 25f;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(helicopter3, driver.GetOffsetInWorldCoords(new Vector3(0f, 999f, 0f)), 0f, 25f);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Call(Hash.SET_PED_AS_COP, driver, false);
                Ped passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter3, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Call(Hash.SET_PED_AS_COP, passenger1, false);
                Ped passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter3, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Call(Hash.SET_PED_AS_COP, passenger2, false);
                ChangeLodDistanceAfterTime(helicopter3);
                helicopter3.EngineRunning = true;
                helicopter3.LightsOn = true;
                helicopter3.Speed += 25f;
                AddScriptFlyToHelicopter(helicopter3);
                MarkAfterTime(helicopter3);
            }
        }
    }

    /// <summary>
    /// Keeps a helicopter in straight level flight along its spawn heading until the flight ends.
    /// The flight ends when the helicopter drops below 15 m, loses its driver, the driver dies, or
    /// health falls to 700 or below. Any of these destroys the helicopter. If instead the driver
    /// enters combat, control is handed to the game's AI.
    /// </summary>
    private void AddScriptFlyToHelicopter(Vehicle helicopter)
    {
        // The timer, heading, flyable and scripted values are captured by the lambda, so each
        // helicopter keeps its own copy.
        long timer = 0;
        float heading = helicopter.Heading;
        bool flyable = true;
        bool scripted = true;
        AddRealisticCrash(helicopter);
        EventHandler fly = null;
        Tick += fly = (o, k) =>
        {
            // The body only runs while the helicopter has health and scripted is still true. The
            // combat check here uses the previous tick's state, because the combat check at the
            // bottom is what clears scripted.
            if (helicopter != null && helicopter.Health >= 1 && (helicopter.Driver == null || !helicopter.Driver.IsInCombat) && scripted)
            {
                if (helicopter.HeightAboveGround >= 15f && flyable)
                {
                    // Speed and rotation are reapplied at most every 20 ms of game time. For
                    // example, at GameTime 10000 the next refresh is due after 10020.
                    if (timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 20;
                        helicopter.Speed = 25f;
                        // Pitch and roll are zeroed each refresh and yaw is pinned to the stored
                        // heading. This holds the helicopter level and on course.
                        helicopter.Rotation = new Vector3(0f, 0f, heading);
                        if (helicopter.Driver != null && helicopter.Driver.IsAlive)
                        {
                            // The pistol is given again on each refresh without equipping it.
                            helicopter.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                        }
                    }
                }
                else if (helicopter.HeightAboveGround < 15f && flyable)
                {
                    // Falling below 15 m ends scripted flight for good, because flyable is never
                    // set back to true.
                    flyable = false;
                }

                if (helicopter.Driver != null && helicopter.Driver.IsDead && flyable)
                {
                    flyable = false;
                }

                if (helicopter.Driver == null && flyable)
                {
                    flyable = false;
                }

                // Damage at or below 700 health also ends the flight, even with a live driver at a
                // safe height.
                if (helicopter.Health <= 700 && flyable)
                {
                    flyable = false;
                }

                // Once flyable is false, health, body health and engine health are zeroed, and
                // this handler removes itself. Any later crash handling is left to
                // AddRealisticCrash's separate handler.
                if (!flyable)
                {
                    helicopter.Health = 0;
                    helicopter.BodyHealth = 0;
                    helicopter.EngineHealth = 0;
                    Tick -= fly;
                }

                // When the driver enters combat, the current heading is stored and scripted is
                // cleared. The handler stays subscribed, but its outer condition is false from the
                // next tick on.
                if (helicopter != null && helicopter.Driver != null && helicopter.Driver.IsInCombat)
                {
                    heading = helicopter.Heading;
                    scripted = false;
                }
            }
        };
    }

    /// <summary>
    /// Two seconds of game time after the call, this raises the vehicle's LOD distance to 600, then
    /// unsubscribes. The comparison is strict, so it fires on the first tick after the 2000 ms
    /// mark.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        this.Tick += lod = (o, k) =>
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 600;
                this.Tick -= lod;
            }

        };
    }

    /// <summary>
    /// After 3990 ms of game time, this marks the entity as no longer needed so the game may remove
    /// it when it chooses. For example, an entity created at GameTime 50000 is released on the
    /// first tick at or after 53990. A null entity registers no handler.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            EventHandler mark = null;
            this.Tick += mark = (o, k) =>
            {
                // The marked flag stops a second release if the handler runs again before its
                // removal takes effect.
                if (!marked)
                {
                    if (timer <= Game.GameTime)
                    {
                        entity.MarkAsNoLongerNeeded();
                        marked = true;
                        this.Tick -= mark;
                    }
                }
            };
        }
    }

    /// <summary>
    /// Any abort of this script sets a shared flag that the menu script reads.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;


    }

    /// <summary>
    /// Adds a one-time landing effect for a destroyed aircraft. The setting is read once, when this
    /// is called, so changing it later does not affect aircraft that are already spawned.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;

        if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash)
        {
            EventHandler crash = null;
            Tick += crash = (o, k) =>
            {
                // This fires only once the vehicle has no health and is within 2 m of the ground,
                // so a wreck still falling does not trigger it.
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2f && !isCrashed)
                {
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        // Helicopters are sunk 2.6–3 m into the ground. Other vehicle classes are
                        // sunk 3.2–4.2 m.
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6f, 3f));
                    }
                    else
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2f, 4.2f));
                    }
                    // The wreck is frozen before and after the explosion.
                    vehicle.FreezePosition = true;
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3f, 1f);
                    vehicle.FreezePosition = true;

                    // isCrashed and the unsubscribe together keep the sink and explosion from
                    // repeating on later ticks.
                    isCrashed = true;
                    Tick -= crash;
                }
            };
        }
    }
}
