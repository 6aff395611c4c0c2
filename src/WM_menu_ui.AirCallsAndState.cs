/*
 * Implements two support calls, a weapon airdrop and an attack helicopter, plus the static fields
 * that hold menu, cooldown and player-progress state for the rest of WM_menu_ui. Each call spawns
 * its entities at once, then attaches anonymous Tick handlers that carry on the work over later
 * frames. Those handlers capture locals such as timer, dropped and the spawned props, so each call
 * keeps its own state and two calls in a row do not interfere. The reseat helpers subscribe
 * handlers that put a ped back into its seat on every tick it is alive.
 */
using GTA;
using GTA.Math;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GTA.Native;

public partial class WM_menu_ui : Script
{
    /// <summary>
    /// Announces the drop, picks the weapon and ammo, flies a cargo plane over the caller's
    /// position, lowers a crate with a parachute, and gives the loot when the player walks up to
    /// it.
    /// </summary>
    private void CallAirdropWeapons()
    {

        DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED AIRDROP WITH WEAPONS", 3000, Color.Yellow);

        // The roll chooses one branch below; for example a roll of 7 gives an RPG with an ammo
        // amount drawn from 2 to 20, and any roll of 9 or more gives the Combat MG.
        int airDropChance = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 10);
        int ammoCount = 0;

        WeaponHash weapon = WeaponHash.CarbineRifle;
        string weaponText = "CARBINE RIFLE";

        if(airDropChance == 1)
        {
            weapon = WeaponHash.PistolMk2;
            weaponText = "PISTOL";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 20, 150);
        }
        if (airDropChance == 2)
        {
            weapon = WeaponHash.Revolver;
            weaponText = "REVOLVER";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 20, 75);
        }
        if (airDropChance == 3)
        {
            weapon = WeaponHash.PumpShotgun;
            weaponText = "PUMP SHOTGUN";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 20, 150);
        }
        if (airDropChance == 4)
        {
            weapon = WeaponHash.CarbineRifleMk2;
            weaponText = "CARBINE RIFLE";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 100, 500);
        }
        if(airDropChance == 5)
        {
            weapon = WeaponHash.AssaultrifleMk2;
            weaponText = "ASSAULT RIFLE";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 100, 500);
        }
        if(airDropChance == 6)
        {
            weapon = WeaponHash.SniperRifle;
            weaponText = "SNIPER RIFLE";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 20, 100);
        }
        if (airDropChance == 7)
        {
            weapon = WeaponHash.RPG;
            weaponText = "RPG";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 2, 20);
        }
        if (airDropChance == 8)
        {
            weapon = WeaponHash.HomingLauncher;
            weaponText = "HOMING LAUNCHER";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 2, 20);
        }
        if (airDropChance >= 9)
        {
            weapon = WeaponHash.CombatMG;
            weaponText = "COMBAT MINIGUN";
            ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 200, 1000);
        }
        // Game time before which the next descent step may not run; it starts at 0 so the first
        // step can run at once.
        long timer = 0;

        // Captured once at call time, so the drop point stays fixed even if the player moves
        // afterwards.
        Vector3 callPosition = Game.Player.Character.Position;

        Prop airDrop = null;
        Prop airDropParachute = null;

        bool dropped = false;

        // Spawns the plane 698 units behind the camera, turns it to the camera's yaw and lifts it
        // 125 units so it heads toward and over the drop point.
        Vehicle plane = World.CreateVehicle(VehicleHash.Titan, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -698, 0f)));
        plane.LodDistance = 1000;
        plane.Heading = GameplayCamera.Rotation.Z;
        plane.Position = new Vector3(plane.Position.X, plane.Position.Y, plane.Position.Z + 125);
        MarkAfterTime(plane, 18000);
        AddScriptFlyToPlane(plane);
        plane.HasCollision = true;
        plane.EngineRunning = true;
        plane.LightsOn = true;
        plane.LandingGear = VehicleLandingGear.Closing;
        plane.Speed += 55.0f;

        plane.BreakDoor(VehicleDoor.Trunk);
        // Declared as null first so the lambda can name itself and unsubscribe once the crate is
        // collected.
        System.EventHandler drop = null;
        Tick += drop = (o, k) =>
        {
            // Creates the crate only once, when the plane passes within 3 units of the drop point
            // horizontally; the height difference is ignored by DistanceTo2D.
            if(plane.Position.DistanceTo2D(callPosition) <= 3.0f && !dropped && airDrop == null)
            {
                // The crate spawns 10 units behind the plane and takes the plane's heading.
                airDrop = World.CreateProp("prop_lev_crate_01", plane.GetOffsetInWorldCoords(new Vector3(0f, -10, 0f)), new Vector3(0f, 0f, plane.Heading), false, false);

                airDrop.HasCollision = true;
                // The crate is frozen, so physics does not move it and the descent below is done
                // by hand.
                airDrop.FreezePosition = true;
                airDrop.LodDistance = 1000;

                airDropParachute = World.CreateProp("p_parachute1_mp_dec", plane.GetOffsetInWorldCoords(new Vector3(0f, -10, 0f)), new Vector3(0f, 0f, plane.Heading), false, false);

                airDropParachute.HasCollision = false;
                airDrop.FreezePosition = true;
                // Attaching the parachute 1.75 units above the crate makes it follow the crate as
                // it is lowered.
                airDropParachute.AttachTo(airDrop, 0, new Vector3(0f, 0f, 1.75f), new Vector3(0f, 0f, airDrop.Heading));
                airDropParachute.LodDistance = 1000;
            }

            if (airDrop != null)
            {
                // Each step lowers the crate 0.05 units while it is more than 2.2 units above the
                // ground; for example, a drop of 10 units takes 200 steps.
                if (timer < Game.GameTime && airDrop.Position.Z > World.GetGroundHeight(new Vector2(airDrop.Position.X, airDrop.Position.Y)) + 2.2f)
                {
                    airDrop.Position = new Vector3(airDrop.Position.X, airDrop.Position.Y, airDrop.Position.Z - 0.05f);
                    // Sets the next allowed step one game-time unit ahead, so at most one step
                    // runs per tick.
                    timer = Game.GameTime + 1;
                }
                else if (timer < Game.GameTime && airDrop.Position.Z <= World.GetGroundHeight(new Vector2(airDrop.Position.X, airDrop.Position.Y)) + 2.2f)
                {
                    if(airDropParachute != null)
                    {
                        airDropParachute.Delete();
                    }
                        
                    // The loot is handed over only when the player is within 2 units in 3D; until
                    // then this handler stays subscribed.
                    if(Game.Player.Character.Position.DistanceTo(airDrop.Position) <= 2)
                    {
                        airDrop.Delete();
                        dropped = true;
                        Tick -= drop;

                        DrawWarningOnScreen("NOTIFICATION", "YOU TOOK " + weaponText + " WITH " + ammoCount + " AMMO FROM AIRDROP", 3000, Color.Yellow);

                        // The weapon is given with zero ammo and then selected, so the rolled ammo
                        // is added to that weapon rather than to whatever the player was holding.
                        Game.Player.Character.Weapons.Give(weapon, 0, true, false);
                        Game.Player.Character.Weapons.Select(weapon);
                        Game.Player.Character.Weapons.Current.Ammo += ammoCount;
                    }
                }
            }
                
        };
    }
    /// <summary>
    /// Spawns an armed helicopter with a pilot and a gunner of the army relationship group; the
    /// pilot patrols near the player's position at call time.
    /// </summary>
    private void CallAttackHelicopter()
    {
        DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED ATTACK HELICOPTER", 3000, Color.Yellow);

        VehicleHash helicopter = VehicleHash.Hunter;       

        // Spawns the helicopter 205 units behind the camera, then places it on the ground and
        // turns it to the player's heading.
        Vehicle heli = World.CreateVehicle(helicopter, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -205f, 0f)));
        heli.Position = new Vector3(heli.Position.X, heli.Position.Y, heli.Position.Z + 35);
        heli.LodDistance = 200;
        heli.PlaceOnGround();
        heli.Heading = Game.Player.Character.Heading;

        // Created at the origin and then moved straight into the driver seat.
        Ped pilot = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);
        pilot.LodDistance = 165;
        pilot.SetIntoVehicle(heli, VehicleSeat.Driver);

        TaskDriveToPositionAndPatrolNear(pilot, Game.Player.Character.Position, 15f);      

        pilot.FiringPattern = FiringPattern.FullAuto;
        pilot.RelationshipGroup = WM.armyGroup;

        // Each roll from 1 to 5 picks one weapon, given with 999 ammo and equipped.
        int weaponRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if(weaponRandom == 1)
        {
            pilot.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }
        else if(weaponRandom == 2)
        {
            pilot.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }
        else if (weaponRandom == 3)
        {
            pilot.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }
        else if (weaponRandom == 4)
        {
            pilot.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (weaponRandom == 5)
        {
            pilot.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }

        pilot.CanWrithe = false;

        pilot.Task.CruiseWithVehicle(pilot.CurrentVehicle, 15f);
        pilot.DrivingStyle = DrivingStyle.IgnoreLights;

        MarkAfterTime(pilot);

        Function.Call(Hash.SET_PED_CAN_BE_KNOCKED_OFF_VEHICLE, pilot, false);

        // Keeps the pilot in the driver seat for as long as he is alive.
        AlwaysSetPedIntoVehicle(pilot, pilot.CurrentVehicle, VehicleSeat.Driver);

        Ped heliShooter = World.CreatePed(new Model("s_m_y_marine_03"), Vector3.Zero);
        heliShooter.LodDistance = 165;
        heliShooter.SetIntoVehicle(heli, VehicleSeat.Passenger);



        heliShooter.FiringPattern = FiringPattern.FullAuto;
        heliShooter.RelationshipGroup = WM.armyGroup;

        int weaponRandom2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if (weaponRandom2 == 1)
        {
            heliShooter.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }
        else if (weaponRandom2 == 2)
        {
            heliShooter.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }
        else if (weaponRandom2 == 3)
        {
            heliShooter.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }
        else if (weaponRandom2 == 4)
        {
            heliShooter.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (weaponRandom2 == 5)
        {
            heliShooter.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }
        heliShooter.CanWrithe = false;

        MarkAfterTime(heliShooter);

        Function.Call(Hash.SET_PED_CAN_BE_KNOCKED_OFF_VEHICLE, heliShooter, false);

        // The gunner is kept in the passenger seat in the same way as the pilot.
        AlwaysSetPedIntoVehicle(heliShooter, heliShooter.CurrentVehicle, VehicleSeat.Passenger);

        heli.EngineRunning = true;
        heli.LightsOn = true;
        heli.Speed += 15.0f;

        MarkAfterTime(heli);

        // Caps the helicopter's flight height at 35 units above its current position.
        Function.Call(Hash.SET_VEHICLE_CEILING_HEIGHT, heli, heli.Position.Z + 35f);

    }
    /// <summary>
    /// Subscribes only if the ped is already in a vehicle. The handler is never removed, so on
    /// every tick with a new game time it puts a living ped back into the given seat.
    /// </summary>
    private void AlwaysSetPedIntoVehicle(Ped ped, Vehicle vehicle, VehicleSeat seat)
    {
        long timer = 0;
        if (ped != null && ped.IsInVehicle())
        {
            Tick += (o, k) =>
            {
                // The Health check stops the reseating once the ped dies; the timer limits it to
                // one call per distinct game time.
                if (ped != null && ped.Health >= 1 && timer < Game.GameTime)
                {
                    timer = Game.GameTime;
                    ped.SetIntoVehicle(vehicle, seat);
                }
            };
        }
    }

    /// <summary>
    /// Works like AlwaysSetPedIntoVehicle but only acts until the given duration has passed. For
    /// example, a duration of 5000 started at game time 10000 keeps reseating through 15000; after
    /// that the handler stays attached but does nothing.
    /// </summary>
    private void AlwaysSetPedIntoVehicleTimed(Ped ped, Vehicle vehicle, VehicleSeat seat, int duration)
    {
        long timer = 0;
        long timerDuration = Game.GameTime + duration;
        if (ped != null && ped.IsInVehicle())
        {
            Tick += (o, k) =>
            {
                if (ped != null && ped.Health >= 1 && timer < Game.GameTime && timerDuration >= Game.GameTime)
                {
                    timer = Game.GameTime;
                    ped.SetIntoVehicle(vehicle, seat);
                }
            };
        }
    }

    /// <summary>
    /// Shared static state for the menu pages, so every script instance and other classes see the
    /// same values.
    /// </summary>
    public static bool canDrawMenu = true;
    public static bool drawMenu = false;
    public static bool drawOptions = false;
    public static bool drawPlay = false;
    public static bool drawSquad = false;
    public static bool drawMatch = false;
    public static int selected = 1;
    public static int selectedOptions = 1;
    public static int selectedPlay = 1;
    public static int selectedSquad = 1;
    public static int selectedSquadFromDown = 1;
    public static int selectedSquadSpawn = 1;
    public static string selectedSquadSpawnText = "NEAR";
    public static int selectedSquadMembers = 1;
    public static int selectedSquadMembersText = 2;
    public static int selectedSquadMove = 1;
    public static string selectedSquadMoveText = "FOLLOW";
    public static int selectedMatch = 1;
    public static int selectedMatchFromDown = 1;
    public static int selectedMatchMap = 1;
    public static int selectedMatchMode = 1;
    public static int selectedMatchTime = 1;
    public static int selectedMatchTimeText = 60;
    public static bool drawLoadedDataNotification = false;
    public static long clickInterval = 0;
    /// <summary>
    /// Set to true by WM_cursor when that script is aborted.
    /// </summary>
    public static bool showWarningOnAnyScriptAbort = false;
    public static bool realisticHelicoptersAndPlanesCrash = true;
    public static bool drawMenuTools = false;
    public static int selectedMenuTools = 1;
    public static string menuToolsCategory = "none";

    /// <summary>
    /// Timestamps for the menu tools and the call cooldowns; all start at 0.
    /// </summary>
    public static long menuToolsTimer = 0;
    public static long callMissileInterval = 0;
    public static long callEvacuationInterval = 0;
    public static long callPatrolInterval = 0;
    public static long callApcInterval = 0;
    public static long callTruckInterval = 0;
    public static long callTankInterval = 0;
    public static long callAirdropInterval = 0;

    public static long callHelicopterInterval = 0;


    public static string optimizedSpawnModeText = "YES";
    public static string optimizedCameraShakeText = "YES";
    public static string warfareModeText = "NOT";
    public static int randomBecomesCount = 0;

    /// <summary>
    /// Running play-time counters, split into a timer, minutes and hours.
    /// </summary>
    public static long playingTimer = 0;
    public static int playingTimeMinutes = 0;
    public static int playingTimeHours = 0;

    public static int eventsCompleted = 0;

    /// <summary>
    /// Matchmaking progress starts at level 1 with 0 of 50 experience points.
    /// </summary>
    public static int matchmakingLevel = 1;
    public static int matchmakingExp = 0;
    public static int matchmakingExpMax = 50;
    public static int matchmakingMatchesWon = 0;
    public static int matchmakingMatchesLost = 0;
}
