/*
 * Spawns waves of one to three armed army helicopters near the player, each time a shared chance
 * counter reaches the range 80 to 100. Spawn runs every tick and reads the mod switch and the
 * counter from other classes. When it fires, it resets the counter and builds each helicopter with
 * a three-man crew. Each spawn then attaches its own per-tick handlers: a fixed-heading flight
 * controller, an optional crash effect, a delayed draw-distance increase and delayed release of
 * the crew and aircraft. Every handler is a closure over its own timer or flag and removes itself
 * from Tick when its job ends.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;

public class WM_spawn_army_helicopters : Script
{
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;
    /// <summary>
    /// Hold the helicopters from the latest wave and are overwritten by each new wave; helicopter2
    /// and helicopter3 keep older wave values when a smaller wave spawns.
    /// </summary>
    public static Vehicle helicopter1;
    public static Vehicle helicopter2;
    public static Vehicle helicopter3;
    /// <summary>
    /// Spawn polls every tick, and OnAbort only raises a warning flag for the menu.
    /// </summary>
    public WM_spawn_army_helicopters()
    {
        Tick += Spawn;
        Aborted += OnAbort;
    }

    private void Spawn(object sender, EventArgs e)
    {
        // The window is inclusive, so values 80 to 100 trigger a wave and values outside it do
        // nothing.
        if (WM.modEnabled == true && WM_chances.chanceArmyHelicopters >= 80 && WM_chances.chanceArmyHelicopters <= 100)
        {
            WM_chances.totalSpawnedArmyEntity++;
            // Resetting the counter to 0 stops the next tick from spawning another wave until the
            // counter climbs back into the window.
            WM_chances.chanceArmyHelicopters = 0;

            // GET_RANDOM_INT_IN_RANGE excludes its upper bound, so the count is 1, 2 or 3, and the
            // blocks below add helicopters cumulatively.
            int howMuchHelicoptersSpawn = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);
            if (howMuchHelicoptersSpawn >= 1)
            {
                // The lead helicopter spawns 285 units in front of the gameplay camera, so it
                // appears ahead of where the player is looking.
                helicopter1 = World.CreateVehicle(VehicleHash.Annihilator, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 285, 0)));
                helicopter1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0, 360);
                helicopter1.LodDistance = 280;
                // Only the height is replaced, set to 40 above the ground under the spawn point;
                // for example, ground at 12 gives Z 52.
                helicopter1.Position = new Vector3(helicopter1.Position.X, helicopter1.Position.Y, World.GetGroundHeight(new Vector2(helicopter1.Position.X, helicopter1.Position.Y)) + 40);
                // Crew peds are created at the world origin and then placed straight into a seat,
                // so they never walk to the helicopter.
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter1, VehicleSeat.Driver);
                // helicopter1.Driver is the ped seated on the line above, so this sets the
                // driver's firing pattern.
                helicopter1.Driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 25;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                // The target is 999 units straight ahead of the seated driver, along the random
                // heading, at speed 25.
                driver.Task.DriveTo(helicopter1, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                // The driver is released to the game about 4 seconds later, once setup is done.
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                var passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter1, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                // A 9,999,999 ms wait, roughly 2.8 hours, keeps each passenger idle in the rear
                // seat instead of running default behaviour.
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger1, false);
                var passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter1, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger2, false);
                // Starts with draw distance 280 and widens it to 600 after 2 seconds.
                ChangeLodDistanceAfterTime(helicopter1);
                helicopter1.EngineRunning = true;
                helicopter1.LightsOn = true;
                // Adds 25 to the current speed, so the helicopter already moves at spawn; the
                // flight handler then holds it at 25.
                helicopter1.Speed = helicopter1.Speed + 25;
                // Attaches the flight handler, which also attaches the crash effect, before the
                // helicopter is released after about 4 seconds.
                AddScriptFlyToHelicopter(helicopter1);
                MarkAfterTime(helicopter1);
            }

            if (howMuchHelicoptersSpawn >= 2)
            {
                // helicopter1 always exists here because every wave builds it first; the wingman
                // sits 25 units right of it and 25 units behind it, on the same heading.
                helicopter2 = World.CreateVehicle(VehicleHash.Annihilator, helicopter1.GetOffsetInWorldCoords(new Vector3(25, -25.0f, 0)));
                helicopter2.Heading = helicopter1.Heading;
                helicopter2.LodDistance = 280;
                // Unlike the lead, the wingman height is 40 above the player's Z, not 40 above the
                // ground.
                helicopter2.Position = new Vector3(helicopter2.Position.X, helicopter2.Position.Y, Game.Player.Character.Position.Z + 40);
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter2, VehicleSeat.Driver);
                helicopter2.Driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 25;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(helicopter2, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                var passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter2, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger1, false);
                var passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter2, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger2, false);
                ChangeLodDistanceAfterTime(helicopter2);
                helicopter2.EngineRunning = true;
                helicopter2.LightsOn = true;
                helicopter2.Speed = helicopter2.Speed + 25;
                AddScriptFlyToHelicopter(helicopter2);
                MarkAfterTime(helicopter2);
            }

            if (howMuchHelicoptersSpawn >= 3)
            {
                // The third helicopter sits 25 units left of the lead and 50 units behind it, and
                // its crew setup matches the other two.
                helicopter3 = World.CreateVehicle(VehicleHash.Annihilator, helicopter1.GetOffsetInWorldCoords(new Vector3(-25, -50.0f, 0)));
                helicopter3.Heading = helicopter1.Heading;
                helicopter3.LodDistance = 280;
                helicopter3.Position = new Vector3(helicopter3.Position.X, helicopter3.Position.Y, Game.Player.Character.Position.Z + 40);
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(helicopter3, VehicleSeat.Driver);
                helicopter3.Driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 25;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(helicopter3, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                var passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger1.LodDistance = 165;
                passenger1.SetIntoVehicle(helicopter3, VehicleSeat.LeftRear);
                passenger1.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger1.Task.Wait(9999999);
                passenger1.RelationshipGroup = WM.armyGroup;
                passenger1.CanWrithe = false;
                passenger1.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger1);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger1, false);
                var passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                passenger2.LodDistance = 165;
                passenger2.SetIntoVehicle(helicopter3, VehicleSeat.RightRear);
                passenger2.Weapons.Give(WeaponHash.CombatMG, 2000, true, true);
                passenger2.Task.Wait(9999999);
                passenger2.RelationshipGroup = WM.armyGroup;
                passenger2.CanWrithe = false;
                passenger2.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(passenger2);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, passenger2, false);
                ChangeLodDistanceAfterTime(helicopter3);
                helicopter3.EngineRunning = true;
                helicopter3.LightsOn = true;
                helicopter3.Speed = helicopter3.Speed + 25;
                AddScriptFlyToHelicopter(helicopter3);
                MarkAfterTime(helicopter3);
            }
        }
    }

    /// <summary>
    /// Each call keeps its own timer, heading and flags in a closure, so several helicopters can be
    /// flown at once without sharing state.
    /// </summary>
    private void AddScriptFlyToHelicopter(Vehicle helicopter)
    {
        long timer = 0;
        // The heading stored at spawn is the course that each correction forces the helicopter
        // back onto.
        float headingPlane = helicopter.Heading;
        bool flyable = true;
        bool scripted = true;

        AddRealisticCrash(helicopter);

        EventHandler fly = null;
        // fly is declared first so the lambda can remove itself from Tick.
        Tick += fly = (o, k) =>
        {
            // All control stops once the helicopter is destroyed, the driver enters combat or
            // scripted is cleared; after that, this handler changes nothing, including the
            // grounding checks below.
            if (helicopter != null && helicopter.Health >= 1 && (helicopter.Driver == null || helicopter.Driver.IsInCombat == false) && scripted == true) //fly script
            {
                if (helicopter.HeightAboveGround >= 15.0f && flyable)
                {
                    // GameTime is in milliseconds, so corrections run at most every 20 ms and not
                    // on every frame.
                    if (timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 20;
                        helicopter.Speed = 25;
                        // Pitch and roll are set to zero and yaw to the stored heading, which
                        // keeps the helicopter level on a straight line.
                        helicopter.Rotation = new Vector3(0, 0, headingPlane);
                        if (helicopter.Driver != null && helicopter.Driver.IsAlive == true)
                        {
                            // Gives the pistol again with equip set to false, keeping the driver
                            // armed without switching the held weapon.
                            helicopter.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                        }
                    }
                }
                else if (helicopter.HeightAboveGround < 15.0f && flyable == true)
                {
                    // Falling below 15 units above the ground counts as a loss of flight.
                    flyable = false;
                }
                // A dead or missing driver, or health of 700 or less, also ends flight; each check
                // runs only while flyable is still true.
                if (helicopter.Driver != null && helicopter.Driver.IsDead && flyable == true)
                {
                    flyable = false;
                }
                if (helicopter.Driver == null && flyable == true)
                {
                    flyable = false;
                }
                if (helicopter.Health <= 700 && flyable == true)
                {
                    flyable = false;
                }
                // Grounding zeroes all three health values so the game treats the helicopter as
                // wrecked, and then the handler removes itself.
                if (flyable == false)
                {
                    helicopter.Health = 0;
                    helicopter.BodyHealth = 0;
                    helicopter.EngineHealth = 0;
                    Tick -= fly;
                }
                // When the driver is fighting, control passes to the game AI, and the current
                // heading is saved as the course.
                if (helicopter != null && helicopter.Driver != null && helicopter.Driver.IsInCombat == true)
                {
                    headingPlane = helicopter.Heading;
                    scripted = false;
                }
            }
        };
    }

    /// <summary>
    /// Fires once, at least 2000 ms after the call, then unsubscribes; if vehicle is null it never
    /// fires or unsubscribes.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        Tick += lod = (o, k) =>
        {
            if (vehicle != null)
            {
                if (timer < Game.GameTime)
                {
                    vehicle.LodDistance = 600;
                    Tick -= lod;
                }
            }
        };
    }

    /// <summary>
    /// About 3990 ms after the call, the entity is handed back to the game for cleanup; for a null
    /// entity, nothing is subscribed.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
            {
                // The marked flag and the unsubscribe together make sure the release happens only
                // once.
                if (marked == false && timer <= Game.GameTime)
                {
                    entity.MarkAsNoLongerNeeded();
                    marked = true;
                    Tick -= mark;
                }
            };
        }
    }

    /// <summary>
    /// Sets the menu's warning flag when the script is aborted.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }

    /// <summary>
    /// Attached only when the menu option is on at spawn time; turning the option off later leaves
    /// existing handlers running.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;
        if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash == true)
        {
            EventHandler crash = null;
            Tick += crash = (o, k) =>
            {
                // Fires for a destroyed helicopter resting within 2 units of the ground and not in
                // water, and it fires only once.
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2.0f && isCrashed == false && vehicle.IsInWater == false)
                {
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        // Lowers the wreck by a random 2.6 to 3.0 units for helicopters, so Z 30
                        // drops to about 27.2 with 2.8; other vehicle classes drop 3.2 to 4.2.
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6, 3.0));
                    }
                    else
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2, 4.2));
                    }
                    vehicle.FreezePosition = true;
                    // The wreck is frozen before the plane-type explosion and the smoke explosion,
                    // so neither can push it.
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 10, 2, true, false);
                    World.AddExplosion(vehicle.Position, ExplosionType.SmokeG, 5, 2, true, false);
                    vehicle.FreezePosition = true;
                    isCrashed = true;
                    Tick -= crash;
                }
            };
        }
    }
}
