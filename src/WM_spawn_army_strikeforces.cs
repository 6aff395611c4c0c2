/*
 * Spawns one to three Strikeforce jets, each flown by a single marine, when a shared chance
 * counter reaches 90 to 100. Each tick, Spawn reads the mod switch and the counter, resets the
 * counter when it fires, and builds the jets. Per-plane tick handlers hold a fixed heading at
 * speed 55, ground the plane on low altitude, damage or loss of the pilot, and deploy a parachute
 * when the pilot is in the air. The crash effect, the delayed draw-distance change and the delayed
 * release of the pilot work the same way as in the helicopter script, through closures that
 * unsubscribe themselves.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;

public class WM_spawn_army_strikeforces : Script
{
    private Ped playerPed = Game.Player.Character;
    private Player player = Game.Player;
    /// <summary>
    /// Hold the jets of the latest wave, and each wave overwrites them.
    /// </summary>
    public static Vehicle plane1;
    public static Vehicle plane2;
    public static Vehicle plane3;
    public WM_spawn_army_strikeforces()
    {
        Tick += Spawn;
        Aborted += OnAbort;
    }

    private void Spawn(object sender, EventArgs e)
    {
        // Inclusive window of 90 to 100; each wave adds 1 to the shared army spawn total and
        // resets this counter to 0.
        if (WM.modEnabled == true && WM_chances.chanceArmyStrikeforces >= 90 && WM_chances.chanceArmyStrikeforces <= 100)
        {
            WM_chances.totalSpawnedArmyEntity++;
            WM_chances.chanceArmyStrikeforces = 0;

            // Gives 1, 2 or 3 planes, because the native's upper bound is exclusive.
            int howMuchPlanesSpawn = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 4);
            if (howMuchPlanesSpawn >= 1)
            {
                plane1 = World.CreateVehicle(VehicleHash.Strikeforce, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, 285, 0)));
                plane1.Heading = Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0, 360);
                plane1.LodDistance = 280;
                // The lead jet flies 55 above the ground under a point 285 units ahead of the
                // camera.
                plane1.Position = new Vector3(plane1.Position.X, plane1.Position.Y, World.GetGroundHeight(new Vector2(plane1.Position.X, plane1.Position.Y)) + 55);
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(plane1, VehicleSeat.Driver);
                // Unlike the helicopter crews, the pilot gets a set shoot rate of 300 and accuracy
                // 100.
                driver.ShootRate = 300;
                driver.Accuracy = 100;
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 55;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(plane1, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                ChangeLodDistanceAfterTime(plane1);
                // The landing gear starts retracting at spawn, since the jet begins in the air.
                plane1.LandingGear = VehicleLandingGear.Closing;
                plane1.EngineRunning = true;
                plane1.LightsOn = true;
                // Adds 55 to the spawn speed; the flight handler then holds the jet at 55.
                plane1.Speed = plane1.Speed + 55;
                AddScriptFlyToPlane(plane1);
                // The jet is released to the game at once, while its pilot is released only after
                // about 4 seconds; the handlers keep their own reference to the plane.
                plane1.MarkAsNoLongerNeeded();
            }
            if (howMuchPlanesSpawn >= 2)
            {
                // plane1 is always set by now; the second jet sits 25 units right of it and 25
                // units behind it, at the player's Z plus 40.
                plane2 = World.CreateVehicle(VehicleHash.Strikeforce, plane1.GetOffsetInWorldCoords(new Vector3(25, -25.0f, 0)));
                plane2.Heading = plane1.Heading;
                plane2.LodDistance = 280;
                plane2.Position = new Vector3(plane2.Position.X, plane2.Position.Y, Game.Player.Character.Position.Z + 40);
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(plane2, VehicleSeat.Driver);
                driver.ShootRate = 300;
                driver.Accuracy = 100;
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 55;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(plane2, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                ChangeLodDistanceAfterTime(plane2);
                plane2.LandingGear = VehicleLandingGear.Closing;
                plane2.EngineRunning = true;
                plane2.LightsOn = true;
                plane2.Speed = plane2.Speed + 55;
                AddScriptFlyToPlane(plane2);
                plane2.MarkAsNoLongerNeeded();
            }
            if (howMuchPlanesSpawn >= 3)
            {
                // The third jet sits 25 units left of the lead and 25 units behind it, mirroring
                // the second jet.
                plane3 = World.CreateVehicle(VehicleHash.Strikeforce, plane1.GetOffsetInWorldCoords(new Vector3(-25, -25.0f, 0)));
                plane3.Heading = plane1.Heading;
                plane3.LodDistance = 280;
                plane3.Position = new Vector3(plane3.Position.X, plane3.Position.Y, Game.Player.Character.Position.Z + 40);
                var driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                driver.LodDistance = 165;
                driver.SetIntoVehicle(plane3, VehicleSeat.Driver);
                driver.ShootRate = 300;
                driver.Accuracy = 100;
                driver.FiringPattern = FiringPattern.FullAuto;
                driver.Weapons.Give(WeaponHash.PistolMk2, 200, true, true);
                driver.MaxDrivingSpeed = 55;
                driver.RelationshipGroup = WM.armyGroup;
                driver.CanWrithe = false;
                driver.Task.DriveTo(plane3, driver.GetOffsetInWorldCoords(new Vector3(0, 999.0f, 0)), 0, 25);
                driver.DrivingStyle = DrivingStyle.Rushed;
                MarkAfterTime(driver);
                Function.Call(Hash.SET_PED_CAN_SWITCH_WEAPON, driver, false);
                ChangeLodDistanceAfterTime(plane3);
                plane3.LandingGear = VehicleLandingGear.Closing;
                plane3.EngineRunning = true;
                plane3.LightsOn = true;
                plane3.Speed = plane3.Speed + 55;
                AddScriptFlyToPlane(plane3);
                plane3.MarkAsNoLongerNeeded();
            }
        }
    }

    /// <summary>
    /// Per-plane flight controller with the same closure layout as the helicopter one, plus a
    /// one-time parachute flag.
    /// </summary>
    private void AddScriptFlyToPlane(Vehicle plane)
    {
        long timer = 0;
        float headingPlane = plane.Heading;
        bool flyable = true;
        bool scripted = true;
        bool usingParachute = false;

        AddRealisticCrash(plane);

        EventHandler fly = null;
        Tick += fly = (o, k) =>
        {
            // Here only destruction stops the handler; the combat and scripted tests sit inside,
            // so the grounding and parachute checks keep running after the AI takes over.
            if (plane != null && plane.Health >= 1) //fly script
            {
                // Corrections run only while the plane is high enough, still flyable, under script
                // control and with no pilot in combat, at most every 20 ms.
                if ((plane.HeightAboveGround >= 15.0f && flyable) && (plane.Driver == null || plane.Driver.IsInCombat == false) && scripted == true)
                {
                    if (timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 20;
                        // Speed is reset to 55 and the attitude levelled to the stored heading on
                        // each correction.
                        plane.Speed = 55;
                        plane.Rotation = new Vector3(0, 0, headingPlane);
                        if (plane.Driver != null && plane.Driver.IsAlive == true)
                        {
                            plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                        }
                    }
                }
                else if (plane.HeightAboveGround < 15.0f && flyable == true)
                {
                    flyable = false;
                }
                // A dead pilot, no pilot, health of 700 or less, or an earlier drop below 15 units
                // grounds the plane.
                if (plane.Driver != null && plane.Driver.IsDead && flyable == true)
                {
                    flyable = false;
                }
                if (plane.Driver == null && flyable == true)
                {
                    flyable = false;
                }
                if (plane.Health <= 700 && flyable == true)
                {
                    flyable = false;
                }
                // Grounding zeroes all three health values and unsubscribes, and the rest of this
                // tick still runs.
                if (flyable == false)
                {
                    plane.Health = 0;
                    plane.BodyHealth = 0;
                    plane.EngineHealth = 0;
                    Tick -= fly;
                }
                // When the pilot is fighting, control passes to the AI, and the current heading is
                // kept.
                if (plane != null && plane.Driver != null && plane.Driver.IsInCombat == true)
                {
                    headingPlane = plane.Heading;
                    scripted = false;
                }
                // IsInAir on the driver is checked once per tick, and at the first hit the pilot
                // gets a parachute and is told to use it.
                if (plane.Driver != null && plane.Driver.IsInAir && !usingParachute)
                {
                    plane.Driver.Weapons.Give(WeaponHash.Parachute, 10, true, true);
                    plane.Driver.Task.UseParachute();
                    usingParachute = true;
                }
            }
        };
    }

    /// <summary>
    /// After 2000 ms, the jet's draw distance rises from 280 to 600, once, when the vehicle is not
    /// null.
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
    /// Releases the pilot about 3990 ms after setup, and only once.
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
    /// Added only if the menu's crash option is on at the time the plane spawns.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;
        if (vehicle != null && WM_menu_ui.realisticHelicoptersAndPlanesCrash == true)
        {
            EventHandler crash = null;
            Tick += crash = (o, k) =>
            {
                // Unlike the helicopter version, this trigger has no water check, so a wreck at
                // rest in water within 2 units can also fire it.
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2.0f && isCrashed == false)
                {
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6, 3.0));
                    }
                    else
                    {
                        // Non-helicopter wrecks, like these jets, sink a random 3.2 to 4.2 units
                        // before being frozen.
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2, 4.2));
                    }
                    vehicle.FreezePosition = true;
                    // A single plane-type explosion with radius 3 marks the crash, with no smoke
                    // explosion added.
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3.0f, 1);
                    vehicle.FreezePosition = true;
                    isCrashed = true;
                    Tick -= crash;
                }
            };
        }
    }
}
