/*
 * Spawns military support that the player calls in: an armoured vehicle, a troop truck or a tank,
 * each crewed by marines, an aircraft, or a cargo plane that drops an ammo crate. Each vehicle
 * method creates its vehicle a fixed distance behind the gameplay camera. It seats marine peds in
 * the army relationship group, gives each ped one random weapon, starts the engine and lights, and
 * adds an initial speed. Every crew member and then the vehicle is passed to MarkAfterTime. The
 * airdrop method instead subscribes a per-frame Tick handler whose crate, timer and pickup state
 * live in captured locals until the player collects the crate.
 */
using GTA;
using GTA.Native;
using System.Drawing;
using System.Windows.Forms;
using GTA.Math;

public partial class WM_menu_ui : Script
{
/// <summary>
/// Spawns an APC with a driver and one passenger. The vehicle starts 205 m behind the camera, then
/// PlaceOnNextStreet moves it onto a road, so the final spot depends on the streets near that
/// point. PlaceOnGround runs after the move so the vehicle rests on the surface at its new spot.
/// </summary>
private void CallApc()
{
DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED APC", 3000, Color.Yellow);
    // A negative Y in camera space is behind the camera, so the vehicle usually appears out of the
    // player's view.
    Vehicle veh = World.CreateVehicle(VehicleHash.APC, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -205f, 0f)));
    veh.PlaceOnNextStreet();
    veh.LodDistance = 200;
    veh.PlaceOnGround();
    // The vehicle takes the player's heading, not the camera's, so it faces the way the player
    // character faces.
    veh.Heading = Game.Player.Character.Heading;
    // The ped is created at the world origin but is seated on the next lines, so its spawn point
    // never matters.
    Ped army = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army.LodDistance = 165;
    army.SetIntoVehicle(veh, VehicleSeat.Driver);
    // The player's position is read once here, so the patrol target stays where the player stood
    // at call time even if the player moves. The radius is 15 for the APC and tank and 20 for the
    // truck.
    TaskDriveToPositionAndPatrolNear(army, Game.Player.Character.Position, 15f);
    army.RelationshipGroup = WM.armyGroup;
    // The upper bound 6 is exclusive, so the roll is 1 to 5 and each value matches exactly one of
    // the five weapon branches below. Every crew member gets exactly one weapon with 999 rounds.
    int weaponRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom == 1)
    {
        army.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom == 2)
    {
        army.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom == 3)
    {
        army.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom == 4)
    {
        army.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom == 5)
    {
        army.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army.CanWrithe = false;
    // The cruise task at speed 15 is issued after the patrol helper and only for the driver.
    // Passengers get no driving task.
    army.Task.CruiseWithVehicle(army.CurrentVehicle, 15);
    army.DrivingStyle = DrivingStyle.IgnoreLights;
    MarkAfterTime(army);
    // Every crew member in this file gets this same raw native call with false, made right after
    // its MarkAfterTime call.
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army, false);
    Ped army2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army2.LodDistance = 165;
    army2.SetIntoVehicle(veh, VehicleSeat.Passenger);
    // Only the passenger is set to full-auto fire. The driver keeps its default firing pattern.
    army2.FiringPattern = FiringPattern.FullAuto;
    army2.RelationshipGroup = WM.armyGroup;
    int weaponRandom2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom2 == 1)
    {
        army2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom2 == 2)
    {
        army2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom2 == 3)
    {
        army2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom2 == 4)
    {
        army2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom2 == 5)
    {
        army2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army2.CanWrithe = false;
    MarkAfterTime(army2);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army2, false);
    veh.EngineRunning = true;
    veh.LightsOn = true;
    // Adding 15 to Speed gives the vehicle forward speed at once, so it starts moving instead of
    // pulling away from a stop.
    veh.Speed += 15;
    // The vehicle is handed to MarkAfterTime last, after every crew member is seated and marked.
    MarkAfterTime(veh);
}
/// <summary>
/// Same flow as the APC but with a Barracks truck and eight marines in the Driver, Passenger,
/// LeftRear, RightRear and ExtraSeat1 to ExtraSeat4 seats. The patrol radius is 20, and no
/// passenger gets a firing pattern.
/// </summary>
private void CallTruck()
{
DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED TRUCK", 3000, Color.Yellow);
    Vehicle veh = World.CreateVehicle(VehicleHash.Barracks, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -205f, 0f)));
    veh.PlaceOnNextStreet();
    veh.LodDistance = 200;
    veh.PlaceOnGround();
    veh.Heading = Game.Player.Character.Heading;
    Ped army = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army.LodDistance = 165;
    army.SetIntoVehicle(veh, VehicleSeat.Driver);
    // The patrol radius is 20 here, wider than the 15 used by the APC and tank calls.
    TaskDriveToPositionAndPatrolNear(army, Game.Player.Character.Position, 20);
    army.RelationshipGroup = WM.armyGroup;
    int weaponRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom == 1)
    {
        army.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom == 2)
    {
        army.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom == 3)
    {
        army.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom == 4)
    {
        army.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom == 5)
    {
        army.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army.CanWrithe = false;
    army.Task.CruiseWithVehicle(army.CurrentVehicle, 15);
    army.DrivingStyle = DrivingStyle.IgnoreLights;
    MarkAfterTime(army);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army, false);
    Ped army2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army2.LodDistance = 165;
    army2.SetIntoVehicle(veh, VehicleSeat.Passenger);
    army2.RelationshipGroup = WM.armyGroup;
    int weaponRandom2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom2 == 1)
    {
        army2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom2 == 2)
    {
        army2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom2 == 3)
    {
        army2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom2 == 4)
    {
        army2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom2 == 5)
    {
        army2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army2.CanWrithe = false;
    MarkAfterTime(army2);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army2, false);
    Ped army3 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army3.LodDistance = 165;
    // The rear seats and the ExtraSeat1 to ExtraSeat4 seats below fill the rest of the truck. Each
    // ped repeats the same setup block and its own weapon roll.
    army3.SetIntoVehicle(veh, VehicleSeat.LeftRear);
    army3.RelationshipGroup = WM.armyGroup;
    int weaponRandom3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom3 == 1)
    {
        army3.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom3 == 2)
    {
        army3.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom3 == 3)
    {
        army3.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom3 == 4)
    {
        army3.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom3 == 5)
    {
        army3.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army3.CanWrithe = false;
    MarkAfterTime(army3);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army3, false);
    Ped army4 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army4.LodDistance = 165;
    army4.SetIntoVehicle(veh, VehicleSeat.RightRear);
    army4.RelationshipGroup = WM.armyGroup;
    int weaponRandom4 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom4 == 1)
    {
        army4.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom4 == 2)
    {
        army4.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom4 == 3)
    {
        army4.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom4 == 4)
    {
        army4.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom4 == 5)
    {
        army4.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army4.CanWrithe = false;
    MarkAfterTime(army4);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army4, false);
    Ped army5 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army5.LodDistance = 165;
    army5.SetIntoVehicle(veh, VehicleSeat.ExtraSeat1);
    army5.RelationshipGroup = WM.armyGroup;
    int weaponRandom5 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom5 == 1)
    {
        army5.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom5 == 2)
    {
        army5.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom5 == 3)
    {
        army5.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom5 == 4)
    {
        army5.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom5 == 5)
    {
        army5.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army5.CanWrithe = false;
    MarkAfterTime(army5);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army5, false);
    Ped army6 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army6.LodDistance = 165;
    army6.SetIntoVehicle(veh, VehicleSeat.ExtraSeat2);
    army6.RelationshipGroup = WM.armyGroup;
    int weaponRandom6 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom6 == 1)
    {
        army6.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom6 == 2)
    {
        army6.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom6 == 3)
    {
        army6.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom6 == 4)
    {
        army6.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom6 == 5)
    {
        army6.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army6.CanWrithe = false;
    MarkAfterTime(army6);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army6, false);
    Ped army7 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army7.LodDistance = 165;
    army7.SetIntoVehicle(veh, VehicleSeat.ExtraSeat3);
    army7.RelationshipGroup = WM.armyGroup;
    int weaponRandom7 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom7 == 1)
    {
        army7.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom7 == 2)
    {
        army7.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom7 == 3)
    {
        army7.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom7 == 4)
    {
        army7.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom7 == 5)
    {
        army7.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army7.CanWrithe = false;
    MarkAfterTime(army7);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army7, false);
    Ped army8 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army8.LodDistance = 165;
    army8.SetIntoVehicle(veh, VehicleSeat.ExtraSeat4);
    army8.RelationshipGroup = WM.armyGroup;
    int weaponRandom8 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom8 == 1)
    {
        army8.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom8 == 2)
    {
        army8.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom8 == 3)
    {
        army8.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom8 == 4)
    {
        army8.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom8 == 5)
    {
        army8.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army8.CanWrithe = false;
    MarkAfterTime(army8);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army8, false);
    veh.EngineRunning = true;
    veh.LightsOn = true;
    veh.Speed += 15;
    MarkAfterTime(veh);
}
/// <summary>
/// Same flow as the APC but with a Rhino. The only change is the passenger's tank burst firing
/// pattern.
/// </summary>
private void CallTank()
{
DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED TANK", 3000, Color.Yellow);
    Vehicle veh = World.CreateVehicle(VehicleHash.Rhino, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -205f, 0f)));
    veh.PlaceOnNextStreet();
    veh.LodDistance = 200;
    veh.PlaceOnGround();
    veh.Heading = Game.Player.Character.Heading;
    Ped army = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army.LodDistance = 165;
    army.SetIntoVehicle(veh, VehicleSeat.Driver);
    TaskDriveToPositionAndPatrolNear(army, Game.Player.Character.Position, 15f);
    army.RelationshipGroup = WM.armyGroup;
    int weaponRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom == 1)
    {
        army.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom == 2)
    {
        army.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom == 3)
    {
        army.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom == 4)
    {
        army.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom == 5)
    {
        army.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army.CanWrithe = false;
    army.Task.CruiseWithVehicle(army.CurrentVehicle, 15);
    army.DrivingStyle = DrivingStyle.IgnoreLights;
    MarkAfterTime(army);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army, false);
    Ped army2 = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army2.LodDistance = 165;
    army2.SetIntoVehicle(veh, VehicleSeat.Passenger);
    // The tank passenger uses BurstFireTank where the APC passenger uses FullAuto.
    army2.FiringPattern = FiringPattern.BurstFireTank;
    army2.RelationshipGroup = WM.armyGroup;
    int weaponRandom2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom2 == 1)
    {
        army2.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom2 == 2)
    {
        army2.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom2 == 3)
    {
        army2.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom2 == 4)
    {
        army2.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom2 == 5)
    {
        army2.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army2.CanWrithe = false;
    MarkAfterTime(army2);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army2, false);
    veh.EngineRunning = true;
    veh.LightsOn = true;
    veh.Speed += 15;
    MarkAfterTime(veh);
}
/// <summary>
/// Spawns a Strikeforce aircraft with one pilot. The aircraft is then handed to the crash,
/// invisible-ped and fly-to helpers in that order before MarkAfterTime.
/// </summary>
private void CallMissile()
{
DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED MISSILE", 3000, Color.Yellow);
    // The aircraft spawns 305 m behind the camera and is then lifted 55 m, so it starts in the air
    // and not on the ground.
    Vehicle strikeforce = World.CreateVehicle(VehicleHash.Strikeforce, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -305f, 0f)));
    strikeforce.Position = new Vector3(strikeforce.Position.X, strikeforce.Position.Y, strikeforce.Position.Z + 55f);
    // The LOD distance of 750 is far above the 200 used for ground vehicles.
    strikeforce.LodDistance = 750;
    // The heading comes from the camera's yaw, not the player's heading, so the aircraft points
    // along the direction the camera looks.
    strikeforce.Heading = GameplayCamera.Rotation.Z;
    Ped army = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
    army.LodDistance = 165;
    army.SetIntoVehicle(strikeforce, VehicleSeat.Driver);
    army.FiringPattern = FiringPattern.FullAuto;
    army.RelationshipGroup = WM.armyGroup;
    int weaponRandom = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
    if (weaponRandom == 1)
    {
        army.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
    }
    if (weaponRandom == 2)
    {
        army.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
    }
    if (weaponRandom == 3)
    {
        army.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
    }
    if (weaponRandom == 4)
    {
        army.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
    }
    if (weaponRandom == 5)
    {
        army.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
    }
    army.CanWrithe = false;
    army.Task.CruiseWithVehicle(army.CurrentVehicle, 15);
    army.DrivingStyle = DrivingStyle.IgnoreLights;
    MarkAfterTime(army);
    Function.Call(unchecked((Hash)0xBB03C38DD3FB7FFD), army, false);
    strikeforce.EngineRunning = true;
    strikeforce.LightsOn = true;
    // The aircraft gets an initial 55 added to its speed, against 15 for ground vehicles.
    strikeforce.Speed += 55;
    AddRealisticCrash(strikeforce);
    CreateInvisiblePedsForMissileAttack(strikeforce);
    AddScriptFlyToPlane(strikeforce);
    MarkAfterTime(strikeforce);
}
/// <summary>
/// Sends a Titan cargo plane over the spot where the player stood when calling. It drops a crate
/// with a parachute that sinks to the ground and gives ammo when the player walks up to it. All
/// drop state lives in locals captured by the Tick lambda, so each call has its own independent
/// crate and handler.
/// </summary>
private void CallAirdropAmmo()
{
    DrawWarningOnScreen("NOTIFICATION", "YOU SUCCESSFULLY CALLED AIRDROP WITH AMMO", 3000, Color.Yellow);
    // The amount is rolled once at call time, from 300 to 1999 because the upper bound is
    // exclusive. The pickup message and the ammo given both use this same value.
    int ammoCount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 300, 2000);
    // The descent timer holds the game time before which the next step is not taken. Starting it
    // at 0 lets the first step happen at once.
    long timer = 0L;
    // The drop target is fixed here, so the crate falls where the player stood when calling, not
    // where the player is later.
    Vector3 callPosition = Game.Player.Character.Position;
    Prop airDrop = null;
    Prop airDropParachute = null;
    bool dropped = false;
    // The plane starts 698 m behind the camera and is then raised 125 m, pointed along the
    // camera's yaw.
    Vehicle plane = World.CreateVehicle(VehicleHash.Titan, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, -698f, 0f)));
    plane.LodDistance = 1000;
    plane.Heading = GameplayCamera.Rotation.Z;
    plane.Position = new Vector3(plane.Position.X, plane.Position.Y, plane.Position.Z + 125f);
    // Unlike the other calls, the plane is marked before its fly-to setup and with an extra 18000
    // argument.
    MarkAfterTime(plane, 18000);
    AddScriptFlyToPlane(plane);
    plane.HasCollision = true;
    plane.EngineRunning = true;
    plane.LightsOn = true;
    plane.LandingGear = VehicleLandingGear.Closing;
    plane.Speed += 55;
    plane.BreakDoor(VehicleDoor.Trunk);
    // The handler variable is declared as null first so the lambda can refer to it and remove
    // itself from Tick after pickup.
    System.EventHandler drop = null;
    Tick += drop = delegate(object o, System.EventArgs k)
    {
        // The trigger uses 2D distance, so the plane's 125 m height does not stop the match; it
        // only needs to pass within 3 m horizontally. The airDrop null check makes sure at most
        // one crate is created per call.
        if (plane.Position.DistanceTo2D(callPosition) <= 3 && !dropped && airDrop == null)
        {
            // The crate appears 10 m behind the plane's centre along the plane's heading.
            airDrop = World.CreateProp("prop_lev_crate_01", plane.GetOffsetInWorldCoords(new Vector3(0f, -10f, 0f)), new Vector3(0f, 0f, plane.Heading), false, false);
            airDrop.HasCollision = true;
            // Freezing the crate keeps physics from moving it, so the only way it falls is the
            // scripted Z decrements below.
            airDrop.FreezePosition = true;
            airDrop.LodDistance = 1000;
            airDropParachute = World.CreateProp("p_parachute1_mp_dec", plane.GetOffsetInWorldCoords(new Vector3(0f, -10f, 0f)), new Vector3(0f, 0f, plane.Heading), false, false);
            airDropParachute.HasCollision = false;
            airDrop.FreezePosition = true;
            // The parachute has no collision of its own and rides 1.75 m above the crate with the
            // crate's heading, so it follows the crate's scripted descent.
            airDropParachute.AttachTo(airDrop, 0, new Vector3(0f, 0f, 1.75f), new Vector3(0f, 0f, airDrop.Heading));
            airDropParachute.LodDistance = 1000;
        }
        if (airDrop != null)
        {
            // Each step lowers the crate 0.05 m until it is within 2.2 m of the ground height
            // under it. Setting the timer to GameTime + 1 makes the next step wait until game time
            // passes that value. For example, a crate 40 m above its stop height needs 800 steps,
            // about 13 seconds at one step per 60 fps frame.
            if (timer < Game.GameTime && airDrop.Position.Z > World.GetGroundHeight(new Vector2(airDrop.Position.X, airDrop.Position.Y)) + 2.2f)
            {
                airDrop.Position = new Vector3(airDrop.Position.X, airDrop.Position.Y, airDrop.Position.Z - 0.05f);
                timer = Game.GameTime + 1;
            }
            else if (timer < Game.GameTime && airDrop.Position.Z <= World.GetGroundHeight(new Vector2(airDrop.Position.X, airDrop.Position.Y)) + 2.2f)
            {
                // Once the crate reaches its stop height, the parachute is deleted.
                if (airDropParachute != null)
                {
                    airDropParachute.Delete();
                }
                // Pickup is checked only after landing and uses full 3D distance, so the player
                // must come within 2 m of the crate.
                if (Game.Player.Character.Position.DistanceTo(airDrop.Position) <= 2)
                {
                    airDrop.Delete();
                    dropped = true;
                    // Removing the handler here is the only point where this Tick subscription
                    // ends.
                    Tick -= drop;
                    DrawWarningOnScreen("NOTIFICATION", "YOU TOOK " + ammoCount.ToString() + " AMMO FROM AIRDROP", 3000, Color.Yellow);
                    // The ammo goes to whatever weapon the player holds at the moment of pickup.
                    Game.Player.Character.Weapons.Current.Ammo += ammoCount;
                }
            }
        }
    };
}
}
