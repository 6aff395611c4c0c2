/*
 * Runs timed, per-frame behaviours by attaching lambdas to the script's Tick event. Each lambda
 * captures its own locals, such as Game.GameTime deadlines, flags and counters, so several copies
 * of a helper can run at once without sharing state. Most handlers unsubscribe themselves once a
 * deadline or condition is met. The handlers drive a button highlight bar, on-screen warnings,
 * squad ped and vehicle follow logic, plane flight and crash effects, and hidden gunner peds.
 * CallPatrolSuv ties several helpers together: it shows a notification, then spawns a crewed
 * vehicle whose occupants are handed to the drive-and-patrol and delayed-release helpers.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Drawing;

public partial class WM_menu_ui : Script
{
    /// <summary>
    /// Animates a white bar at (x, y) that widens from 5 to 200 pixels, then hands off to
    /// EndButtonSelect to shrink it again. Nothing is drawn before the first tick after this call.
    /// </summary>
    private void StartButtonSelect(int x, int y, int buttonIndex)
    {
        // Cleared to end the animation; the handler unsubscribes on the next tick that sees it
        // false, after drawing during the tick that cleared it.
        bool allowed = true;

        var background = new UIContainer();

        // Hard cap: 650 ms after the call the handler stops, whatever width the bar has reached.
        long timer1 = Game.GameTime + 650;

        // Growth is paced: the width grows by one pixel only once GameTime has passed this mark,
        // and the mark then moves 5 ms ahead. At most one step happens per tick.
        long timer2 = Game.GameTime + 5;
        int size = 5;

        EventHandler select = null;
        // Keeping the delegate in a local lets the lambda remove itself from Tick.
        Tick += select = (o, k) =>
        {
            if (!allowed)
            {
                Tick -= select;
                return;
            }

            // A new container is built and drawn on every tick, so the bar is visible only while
            // this handler stays subscribed.
            background = new UIContainer(new Point(x, y), new Size(size, 50), Color.White);
            background.Draw();

            if (timer2 < Game.GameTime && size != 200)
            {
                size = size + 1;
                timer2 = Game.GameTime + 5;
            }
            if (size == 200)
            {
                // If the selection has moved to another button by the time the bar is full, this
                // handler is ended. The shrink animation starts either way.
                if (selected != buttonIndex)
                {
                    allowed = false;

                }
                EndButtonSelect(x, y, buttonIndex);

            }
            if (timer1 < Game.GameTime)
            {
                allowed = false;

            }

        };
    }

    /// <summary>
    /// Reverse of StartButtonSelect: starts at 200 pixels wide and narrows one pixel per paced step
    /// down to 5. It stops at 5 pixels or after 650 ms, whichever comes first.
    /// </summary>
    private void EndButtonSelect(int x, int y, int buttonIndex)
    {
        bool allowed = true;

        var background = new UIContainer();

        long timer1 = Game.GameTime + 650;

        long timer2 = Game.GameTime + 5;
        int size = 200;

        EventHandler select = null;
        Tick += select = (o, k) =>
        {
            if (!allowed)
            {
                Tick -= select;
                return;
            }

            background = new UIContainer(new Point(x, y), new Size(size, 50), Color.White);
            background.Draw();

            if (timer2 < Game.GameTime && size != 5)
            {
                size = size - 1;
                timer2 = Game.GameTime + 5;
            }
            // Reaching the minimum width ends the handler on its next tick.
            if (size == 5)
            {
                allowed = false;
            }
            if (timer1 < Game.GameTime)
            {
                allowed = false;
            }
        };
    }

    /// <summary>
    /// Shows a title and a grey body line below the screen centre for duration milliseconds, then
    /// unsubscribes. For example, duration 3000 keeps both lines drawn on every tick for about
    /// three seconds.
    /// </summary>
    private void DrawWarningOnScreen(string title, string text, int duration, Color titleColor)
    {
        long timer = Game.GameTime + duration;
        bool allowed = true;

        EventHandler warning = null;
        Tick += warning = (o, d) =>
        {
            // Both texts must be redrawn each tick to stay visible. They sit 100 and 128 pixels
            // below the vertical centre at half the UI width, the title at scale 0.8 and the body
            // at 0.6.
            if (timer >= Game.GameTime && allowed)
            {
                new UIText(title, new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 100), 0.8f, titleColor, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(text, new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 128), 0.6f, Color.FromArgb(255, 136, 136, 136), GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
            }
            else if (timer < Game.GameTime && allowed)
            {
                // Clearing allowed before unsubscribing keeps a tick that is already running from
                // removing the handler twice.
                allowed = false;
                Tick -= warning;
            }
        };
    }
    /// <summary>
    /// Marks a ped as a squad member with a green blip and steers it each tick according to
    /// selectedSquadMove and whether it or the player is in a vehicle. A null ped is ignored.
    /// </summary>
    private void AddToSquad(Ped ped)
    {
        if (ped != null)
        {
            // One throttle timer is shared by every task branch below. Once one branch resets it,
            // later branches in the same tick see it in the future, so at most one new task is
            // issued per tick and earlier branches take priority.
            long timer = Game.GameTime + 100;

            Blip blip = World.CreateBlip(ped.Position);
            blip.Color = BlipColor.Green;

            EventHandler squad = null;
            Tick += squad = (o, k) =>
            {
                // The blip is created once and moved to the ped every tick rather than being
                // attached to it.
                if (ped != null && ped.IsAlive)
                {
                    blip.Position = ped.Position;
                }
                else
                {
                    // When the ped is gone or no longer alive, the blip is hidden and removed and
                    // the handler unsubscribes. A dead ped is also released to the game.
                    blip.Alpha = 0;
                    blip.Remove();
                    Tick -= squad;
                    if (ped != null && ped.IsDead)
                    {
                        ped.MarkAsNoLongerNeeded();
                    }
                }

                // Mode 1, on foot: a stopped ped is sent running to a point 0.75 m behind the
                // player.
                if (selectedSquadMove == 1 && ped.IsStopped && !ped.IsInVehicle() && timer < Game.GameTime && !ped.IsTryingToEnterALockedVehicle && !ped.IsInAir)
                {
                    timer = Game.GameTime + 100;
                    ped.Task.RunTo(Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -0.75f, .0f)));
                }

                // Mode 1, driving: only the ped in the driver's seat gets a follow task, so
                // passenger squad members are not given DriveTo.
                if (selectedSquadMove == 1 && ped.IsInVehicle() && ped.CurrentVehicle.GetPedOnSeat(VehicleSeat.Driver) == ped && timer < Game.GameTime && !ped.IsTryingToEnterALockedVehicle && !ped.IsInAir)
                {
                    timer = Game.GameTime + 100;
                    if (!Game.Player.Character.IsInVehicle())
                    {
                        // The player is on foot: drive to 6.5 m behind the player at speed 15,
                        // with a 3 m arrival radius.
                        ped.Task.DriveTo(ped.CurrentVehicle, Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -6.5f, 0f)), 3f, 15f);
                    }

                    else
                    {
                        // The player is driving: the target is 7.5 m behind, at the player
                        // vehicle's speed plus 8. For example, a player vehicle doing 20 gives a
                        // target speed of 28, so the squad car can close the gap.
                        ped.Task.DriveTo(ped.CurrentVehicle, Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -7.5f, 0f)), 3f, Game.Player.Character.CurrentVehicle.Speed + 8f);
                    }
                }

                // Mode 2 only re-tasks a stopped ped that has fallen 10 m or more behind the
                // player.
                if (selectedSquadMove == 2 && ped.IsStopped)
                {
                    if (ped.Position.DistanceTo(Game.Player.Character.Position) >= 10f && !ped.IsInVehicle() && timer < Game.GameTime && !ped.IsTryingToEnterALockedVehicle && !ped.IsInAir)
                    {
                        timer = Game.GameTime + 100;
                        ped.Task.RunTo(Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -0.75f, .0f)));
                    }
                }

                // Complement of the previous block: a stopped mode-2 ped closer than 10 m gets the
                // native call below instead of a run task.
                if (selectedSquadMove == 2 && ped.IsStopped)
                {
                    if (ped.Position.DistanceTo(Game.Player.Character.Position) < 10f && !ped.IsInVehicle() && timer < Game.GameTime && !ped.IsTryingToEnterALockedVehicle && !ped.IsInAir)
                    {
                        timer = Game.GameTime + 100;
                        Function.Call(unchecked((Hash)0xE5DA8615A6180789), ped);
                    }
                }

                // A squad driver is given the same follow-drive task in any mode, as long as the
                // timer allows it.
                if (ped.IsInVehicle() && ped.CurrentVehicle.GetPedOnSeat(VehicleSeat.Driver) == ped && timer < Game.GameTime)
                {
                    timer = Game.GameTime + 100;
                    if (!Game.Player.Character.IsInVehicle())
                    {
                        ped.Task.DriveTo(ped.CurrentVehicle, Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -6.5f, 0f)), 3f, 15f);
                    }

                    else
                    {
                        ped.Task.DriveTo(ped.CurrentVehicle, Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, -7.5f, 0f)), 3f, Game.Player.Character.CurrentVehicle.Speed + 8f);
                    }
                }

                // A ped on foot boards the player's vehicle when a seat is free and the ped is
                // within 10 m.
                if (!ped.IsInVehicle() && Game.Player.Character.IsInVehicle() && timer < Game.GameTime && Game.Player.Character.CurrentVehicle.IsSeatFree(VehicleSeat.Any) && !ped.IsTryingToEnterALockedVehicle && !ped.IsInAir)
                {
                    if (ped.Position.DistanceTo(Game.Player.Character.Position) <= 10f)
                    {
                        // The timer is pushed 6500 ms ahead rather than 100 so the boarding task
                        // is not replaced while the ped walks to the door.
                        timer = Game.GameTime + 6500;
                        ped.Task.EnterVehicle(Game.Player.Character.CurrentVehicle, VehicleSeat.Any);
                    }
                }

                // A squad ped left in a vehicle with no driver is told to get out.
                if (ped.IsInVehicle() && ped.CurrentVehicle.GetPedOnSeat(VehicleSeat.Driver) == null && timer < Game.GameTime)
                {
                    timer = Game.GameTime + 100;
                    ped.Task.LeaveVehicle();
                }

                // Driving style and speed are reapplied on every tick, whatever branch ran.
                ped.DrivingStyle = DrivingStyle.IgnoreLights;
                ped.DrivingSpeed = 80f;
            };
        }
    }
    /// <summary>
    /// Releases a squad vehicle to the game 3000 ms after the call, then unsubscribes. A null
    /// vehicle subscribes nothing.
    /// </summary>
    private void AddToSquad(Vehicle vehicle)
    {
        long timer = Game.GameTime + 3000;

        if (vehicle != null)
        {
            EventHandler squad = null;
            Tick += squad = (o, k) =>
            {
                if (timer < Game.GameTime)
                {
                    vehicle.MarkAsNoLongerNeeded();
                    Tick -= squad;
                }

            };
        }
    }
    /// <summary>
    /// Waits timeAfterLeavePlane milliseconds, then drops the ped behind the plane it rides and
    /// sends it parachuting toward the player's current position.
    /// </summary>
    private void ParachuteToPlayer(Ped ped, int timeAfterLeavePlane)
    {
        bool isParachuting = false;

        long timer = Game.GameTime + timeAfterLeavePlane;

        EventHandler parachute = null;
        Tick += parachute = (o, k) =>
        {
            // The handler keeps waiting for as long as the ped is not in an intact plane. Once the
            // conditions hold, it acts once and unsubscribes.
            if (timer < Game.GameTime && !isParachuting && ped.IsInVehicle() && ped.CurrentVehicle.ClassType == VehicleClass.Planes && ped.CurrentVehicle.Health >= 1)
            {
                if (ped.IsInVehicle())
                {
                    // Moves the ped 10 m behind the plane along its length.
                    ped.Position = ped.CurrentVehicle.GetOffsetInWorldCoords(new Vector3(0f, -10f, 0f));
                }

                // ParachuteTo is issued only if the ped no longer counts as in a vehicle after the
                // move. The handler unsubscribes either way.
                if (!ped.IsInVehicle())
                {
                    ped.Task.ParachuteTo(Game.Player.Character.Position);
                }

                isParachuting = true;
                Tick -= parachute;
            }
        };
    }
    /// <summary>
    /// Keeps a plane flying straight and level on the heading it had when this was called.
    /// AddRealisticCrash is hooked up first so the plane's destruction near the ground is also
    /// handled.
    /// </summary>
    private void AddScriptFlyToPlane(Vehicle plane)
    {
        long timer = 0;
        // Captured once, so later turns of the plane are undone on each refresh.
        float heading = plane.Heading;

        AddRealisticCrash(plane);

        Tick += (o, k) =>
        {

            if (plane != null && plane.Health >= 1 && timer < Game.GameTime)
            {
                // Flight values are reapplied every 20 ms while the plane has health of 1 or more.
                // Below that, the handler does nothing.
                timer = Game.GameTime + 20;

                plane.Speed = 55f;
                plane.EngineRunning = true;
                plane.CurrentRPM += 5000f;

                // Pitch and roll are forced to zero, leaving only the captured heading.
                plane.Rotation = new Vector3(0, 0, heading);

                // A living pilot is given the pistol on each refresh.
                if (plane.Driver != null && plane.Driver.IsAlive)
                {
                    plane.Driver.Weapons.Give(WeaponHash.PistolMk2, 200, false, true);
                }
            }

        };
    }

    /// <summary>
    /// Only sets showWarningOnAnyScriptAbort. Its (object, EventArgs) shape fits an EventHandler
    /// subscription.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        showWarningOnAnyScriptAbort = true;
    }
    /// <summary>
    /// Sets the vehicle's LOD distance to 750 once 2000 ms have passed, then unsubscribes.
    /// </summary>
    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;

        EventHandler lod = null;
        Tick += lod = (o, k) =>
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                Tick -= lod;
            }
        };
    }
    /// <summary>
    /// Releases the entity to the game 3990 ms after the call. The overload below does the same
    /// with a caller-chosen delay.
    /// </summary>
    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        // Guards against a second MarkAsNoLongerNeeded call if a tick is already under way when
        // the handler is removed.
        bool marked = false;

        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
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
    /// For example, time 5000 releases the entity about five seconds after the call. A null entity
    /// subscribes nothing.
    /// </summary>
    private void MarkAfterTime(Entity entity, int time)
    {
        long timer = Game.GameTime + time;
        bool marked = false;

        if (entity != null)
        {
            EventHandler mark = null;
            Tick += mark = (o, k) =>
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
    /// Drives the ped toward position, then switches it to free cruising at the same speed once it
    /// is within 8 m.
    /// </summary>
    private void TaskDriveToPositionAndWander(Ped ped, Vector3 position, float speed)
    {
        // Starting at zero lets the first DriveTo go out on the first tick. After that, the task
        // is reissued once a second while driving.
        long timer = 0;

        bool isDrivedToPosition = false;
        if (ped != null)
        {
            ped.DrivingStyle = DrivingStyle.IgnoreLights;

            EventHandler drive = null;
            Tick += drive = (o, k) =>
            {
                if (ped.IsInVehicle() && !isDrivedToPosition && timer < Game.GameTime)
                {
                    timer = Game.GameTime + 1000;
                    ped.Task.DriveTo(ped.CurrentVehicle, position, 20f, speed);
                }

                // Arrival is judged by the ped's own position, with an 8 m threshold, whether or
                // not it is still in a vehicle. Reaching it ends the handler.
                if (ped.Position.DistanceTo(position) <= 8f && !isDrivedToPosition)
                {
                    isDrivedToPosition = true;
                    ped.Task.CruiseWithVehicle(ped.CurrentVehicle, speed);
                    Tick -= drive;
                }
            };
        }
    }
    /// <summary>
    /// Like TaskDriveToPositionAndWander, but after arrival the ped keeps parking near the player
    /// instead of cruising. This handler stays subscribed.
    /// </summary>
    private void TaskDriveToPositionAndPatrolNear(Ped ped, Vector3 position, float speed)
    {
        long timer = 0;

        bool isDrivedToPosition = false;
        if (ped != null)
        {
            ped.DrivingStyle = DrivingStyle.IgnoreLights;

            Tick += (o, k) =>
            {
                if (ped != null)
                {
                    if (ped.IsInVehicle() && !isDrivedToPosition && timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 1000;
                        ped.Task.DriveTo(ped.CurrentVehicle, position, 20f, speed);
                    }

                    // Arrival sets the flag and restarts the one-second timer, so the first park
                    // task follows a second later.
                    if (ped.Position.DistanceTo(position) <= 8f && !isDrivedToPosition && timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 1000;
                        isDrivedToPosition = true;
                    }

                    if (isDrivedToPosition && timer < Game.GameTime)
                    {
                        timer = Game.GameTime + 1000;
                        // Each second picks a fresh parking spot within 20 m of the player's
                        // current position and a random heading from 0 to 360 degrees.
                        ped.Task.ParkVehicle(ped.CurrentVehicle, Game.Player.Character.Position.Around(20f), Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 0f, 360f));
                    }
                }
            };
        }
    }
    /// <summary>
    /// Creates five hidden, frozen gunner peds that are carried just ahead of and below the plane
    /// every tick. Four carry homing launchers and one carries a machine gun. All are deleted when
    /// the plane or its pilot is gone.
    /// </summary>
    private void CreateInvisiblePedsForMissileAttack(Vehicle plane)
    {
        // Each ped spawns 1000 m above the plane and is moved into place on the first tick.
        Ped ped1 = World.CreateRandomPed(plane.GetOffsetInWorldCoords(new Vector3(3f, 2f, 1000f)));
        ped1.Weapons.Give(WeaponHash.HomingLauncher, 9999, true, true);
        // Frozen, collision-free and without ragdoll, the peds stay exactly where the tick handler
        // puts them and do not fall or get knocked off.
        ped1.FreezePosition = true;
        ped1.CanRagdoll = false;
        ped1.IsVisible = false;
        ped1.HasCollision = false;
        ped1.RelationshipGroup = WM.armyGroup;
        ped1.FiringPattern = FiringPattern.FullAuto;
        ped1.Heading = plane.Heading;
        ped1.Weapons.CurrentWeaponObject.IsVisible = false;

        Ped ped2 = World.CreateRandomPed(plane.GetOffsetInWorldCoords(new Vector3(-3f, 2f, 1000f)));
        ped2.Weapons.Give(WeaponHash.HomingLauncher, 9999, true, true);
        ped2.FreezePosition = true;
        ped2.CanRagdoll = false;
        ped2.IsVisible = false;
        ped2.HasCollision = false;
        ped2.RelationshipGroup = WM.armyGroup;
        ped2.FiringPattern = FiringPattern.FullAuto;
        ped2.Weapons.CurrentWeaponObject.IsVisible = false;

        Ped ped3 = World.CreateRandomPed(plane.GetOffsetInWorldCoords(new Vector3(4f, 2f, 1000f)));
        ped3.Weapons.Give(WeaponHash.HomingLauncher, 9999, true, true);
        ped3.FreezePosition = true;
        ped3.CanRagdoll = false;
        ped3.IsVisible = false;
        ped3.HasCollision = false;
        ped3.RelationshipGroup = WM.armyGroup;
        ped3.FiringPattern = FiringPattern.FullAuto;
        ped3.Weapons.CurrentWeaponObject.IsVisible = false;

        Ped ped4 = World.CreateRandomPed(plane.GetOffsetInWorldCoords(new Vector3(-4f, 2f, 1000f)));
        ped4.Weapons.Give(WeaponHash.HomingLauncher, 9999, true, true);
        ped4.FreezePosition = true;
        ped4.CanRagdoll = false;
        ped4.IsVisible = false;
        ped4.HasCollision = false;
        ped4.RelationshipGroup = WM.armyGroup;
        ped4.FiringPattern = FiringPattern.FullAuto;
        ped4.Weapons.CurrentWeaponObject.IsVisible = false;

        Ped ped5 = World.CreateRandomPed(plane.GetOffsetInWorldCoords(new Vector3(0f, 3f, 1000f)));
        ped5.Weapons.Give(WeaponHash.CombatMGMk2, 9999, true, true);
        ped5.FreezePosition = true;
        ped5.CanRagdoll = false;
        ped5.IsVisible = false;
        ped5.HasCollision = false;
        ped5.RelationshipGroup = WM.armyGroup;
        ped5.FiringPattern = FiringPattern.FullAuto;
        ped5.Weapons.CurrentWeaponObject.IsVisible = false;

        Tick += (o, k) =>
        {

            if (plane != null && plane.Health >= 1 && plane.Driver != null && plane.Driver.Health >= 1)
            {
                // Positions relative to the plane: 5 m forward and 3 m down at lateral offsets of
                // +3, -3, +2 and -2, with the machine gunner centred 6 m forward.
                ped1.Position = plane.GetOffsetInWorldCoords(new Vector3(3f, 5f, -3f));
                ped1.LodDistance = 0;

                ped2.Position = plane.GetOffsetInWorldCoords(new Vector3(-3f, 5f, -3f));
                ped2.LodDistance = 0;

                ped3.Position = plane.GetOffsetInWorldCoords(new Vector3(2f, 5f, -3f));
                ped3.LodDistance = 0;

                ped4.Position = plane.GetOffsetInWorldCoords(new Vector3(-2f, 5f, -3f));
                ped4.LodDistance = 0;

                ped5.Position = plane.GetOffsetInWorldCoords(new Vector3(0f, 6f, -3f));
                ped5.LodDistance = 0;

                // A ped that is not firing is re-tasked to fight hated targets within 999 m, with
                // full accuracy and the plane's heading.
                if (!ped1.IsShooting)
                {
                    ped1.Task.FightAgainstHatedTargets(999f);
                    ped1.Heading = plane.Heading;
                    ped1.Accuracy = 100;
                }

                if (!ped2.IsShooting)
                {
                    ped2.Task.FightAgainstHatedTargets(999f);
                    ped2.Heading = plane.Heading;
                    ped2.Accuracy = 100;
                }

                if (!ped3.IsShooting)
                {
                    ped3.Task.FightAgainstHatedTargets(999f);
                    ped3.Heading = plane.Heading;
                    ped3.Accuracy = 100;
                }

                if (!ped4.IsShooting)
                {
                    ped4.Task.FightAgainstHatedTargets(999f);
                    ped4.Heading = plane.Heading;
                    ped4.Accuracy = 100;
                }
                if (!ped5.IsShooting)
                {
                    ped5.Task.FightAgainstHatedTargets(999f);
                    ped5.Heading = plane.Heading;
                    ped5.Accuracy = 100;
                }
            }

            // Any of these conditions deletes all five gunners: the plane is missing, destroyed,
            // pilotless, or its pilot is dead.
            if (plane == null && ped1 != null)
            {
                ped1.Delete();
                ped2.Delete();
                ped3.Delete();
                ped4.Delete();
                ped5.Delete();
            }

            if (plane.Health <= 0 && ped1 != null)
            {
                ped1.Delete();
                ped2.Delete();
                ped3.Delete();
                ped4.Delete();
                ped5.Delete();
            }

            if (plane.Driver == null && ped1 != null)
            {
                ped1.Delete();
                ped2.Delete();
                ped3.Delete();
                ped4.Delete();
                ped5.Delete();
            }

            if (plane.Driver != null && plane.Driver.Health <= 0 && ped1 != null)
            {
                ped1.Delete();
                ped2.Delete();
                ped3.Delete();
                ped4.Delete();
                ped5.Delete();
            }
        };
    }
    /// <summary>
    /// Applies only when realisticHelicoptersAndPlanesCrash is set. A destroyed aircraft within 2 m
    /// of the ground is sunk a little, frozen and given a plane explosion once, then the handler
    /// unsubscribes.
    /// </summary>
    private void AddRealisticCrash(Vehicle vehicle)
    {
        bool isCrashed = false;

        if (vehicle != null && realisticHelicoptersAndPlanesCrash)
        {
            EventHandler crash = null;
            Tick += crash = (o, k) =>
            {
                if (vehicle.Health <= 0 && vehicle.HeightAboveGround <= 2f && !isCrashed)
                {
                    if (vehicle.ClassType == VehicleClass.Helicopters)
                    {
                        // Helicopters sink by a random 2.6 to 3 m. Other vehicles sink by 3.2 to
                        // 4.2 m.
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 2.6f, 3f));
                    }

                    else
                    {
                        vehicle.Position = new Vector3(vehicle.Position.X, vehicle.Position.Y, vehicle.Position.Z - Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 3.2f, 4.2f));
                    }

                    vehicle.FreezePosition = true;

                    // Explosion radius 3 with camera shake 1, at the sunken position.
                    World.AddExplosion(vehicle.Position, ExplosionType.Plane, 3f, 1f);
                    vehicle.FreezePosition = true;
                    isCrashed = true;
                    Tick -= crash;
                }

            };
        }
    }

    /// <summary>
    /// Calls in a four-marine SUV that spawns behind the camera, drives toward where the player
    /// stands now and then keeps parking near the player. Each occupant and the SUV are released to
    /// the game after 3990 ms.
    /// </summary>
    private void CallPatrolSuv()
    {
        DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED PATROL SUV", 3000, Color.Yellow);

        // Spawned 205 m behind the gameplay camera, then snapped to the nearest street and the
        // ground, and turned to the player's heading.
        Vehicle suv = World.CreateVehicle(VehicleHash.Crusader, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0, -205, 0)));
        suv.PlaceOnNextStreet();
        suv.LodDistance = 200;
        suv.PlaceOnGround();
        suv.Heading = Game.Player.Character.Heading;

        #region Driver
        // Created at the origin and moved straight into a seat. Seating comes before the patrol
        // helper call, so the helper's in-vehicle check already passes on its first tick.
        Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
        driver.LodDistance = 165;
        driver.SetIntoVehicle(suv, VehicleSeat.Driver);
        TaskDriveToPositionAndPatrolNear(driver, Game.Player.Character.Position, 30f);
        driver.RelationshipGroup = WM.armyGroup;

        // The native int range excludes its upper bound, so values 1 to 5 each map to one weapon
        // and every occupant gets one. The same pattern repeats for each passenger.
        int random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if (random == 1)
        {
            driver.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }

        else if (random == 2)
        {
            driver.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }

        else if (random == 3)
        {
            driver.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }

        else if (random == 4)
        {
            driver.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (random == 5)
        {
            driver.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }

        driver.CanWrithe = false;
        // The patrol handler's timer starts at zero, so on the next tick its DriveTo replaces this
        // cruise task while the driver is in the SUV.
        driver.Task.CruiseWithVehicle(driver.CurrentVehicle, 15f);
        driver.DrivingStyle = DrivingStyle.IgnoreLights;
        MarkAfterTime(driver);
        Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), driver, false);
        #endregion
        #region Passenger 1
        Ped passenger1 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
        passenger1.LodDistance = 165;
        passenger1.SetIntoVehicle(suv, VehicleSeat.Passenger);
        passenger1.RelationshipGroup = WM.armyGroup;

        random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if (random == 1)
        {
            passenger1.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }

        else if (random == 2)
        {
            passenger1.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }

        else if (random == 3)
        {
            passenger1.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }

        else if (random == 4)
        {
            passenger1.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (random == 5)
        {
            passenger1.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }
        passenger1.CanWrithe = false;
        MarkAfterTime(passenger1);
        Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), passenger1, false);
        #endregion
        #region Passenger 2
        Ped passenger2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
        passenger2.LodDistance = 165;
        passenger2.SetIntoVehicle(suv, VehicleSeat.LeftRear);
        passenger2.RelationshipGroup = WM.armyGroup;

        random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if (random == 1)
        {
            passenger2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }

        else if (random == 2)
        {
            passenger2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }

        else if (random == 3)
        {
            passenger2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }

        else if (random == 4)
        {
            passenger2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (random == 5)
        {
            passenger2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }
        passenger2.CanWrithe = false;
        MarkAfterTime(passenger2);
        Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), passenger2, false);
        #endregion
        #region Passenger 3
        Ped passenger3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
        passenger3.LodDistance = 165;
        passenger3.SetIntoVehicle(suv, VehicleSeat.RightRear);
        passenger3.RelationshipGroup = WM.armyGroup;

        random = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);

        if (random == 1)
        {
            passenger3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
        }

        else if (random == 2)
        {
            passenger3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
        }

        else if (random == 3)
        {
            passenger3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
        }

        else if (random == 4)
        {
            passenger3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
        }
        else if (random == 5)
        {
            passenger3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
        }
        passenger3.CanWrithe = false;
        MarkAfterTime(passenger3);
        Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), passenger3, false);
        #endregion

        // The added speed gives the SUV an initial push on top of whatever speed it spawned with.
        suv.EngineRunning = true;
        suv.LightsOn = true;
        suv.Speed += 15f;
        MarkAfterTime(suv);
    }
}
