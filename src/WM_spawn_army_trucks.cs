using System;
using System.CodeDom;

using System.Security.Principal;

using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using static GTA.Native.Function;

public class WM_spawn_army_trucks : Script
{
    public WM_spawn_army_trucks()
    {
        this.Tick += Spawn;
        this.Aborted += OnAbort;
    }
    public static Vehicle truck1;
    public static Vehicle truck2;
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    private void Spawn(object sender, EventArgs e)
    {

        if ((WM.modEnabled) && (WM_chances.chanceArmyBarracks >= 70) && (WM_chances.chanceArmyBarracks <= 100))
        {

            WM_chances.totalSpawnedArmyEntity += 1;

            WM_chances.chanceArmyBarracks = 0;

            if (Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 2) >= 1)
            {
                if (GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)).DistanceTo(World.GetNextPositionOnStreet(GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)))) <= 50f)
                {

                    truck1 = World.CreateVehicle(VehicleHash.Barracks, GameplayCamera.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f)));
                    truck1.PlaceOnNextStreet();
                    truck1.LodDistance = 200;
                    truck1.PlaceOnGround();
                    Ped driver = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    driver.LodDistance = 165;
                    driver.SetIntoVehicle(truck1, VehicleSeat.Driver);
                    driver.RelationshipGroup = WM.armyGroup;
                    int driverWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (driverWeapon == 1)
                    {
                        driver.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (driverWeapon == 2)
                    {
                        driver.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (driverWeapon == 3)
                    {
                        driver.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (driverWeapon == 4)
                    {
                        driver.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (driverWeapon == 5)
                    {
                        driver.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    driver.CanWrithe = false;
                    driver.Task.CruiseWithVehicle(driver.CurrentVehicle, 15f);
                    driver.DrivingStyle = DrivingStyle.IgnoreLights;
                    MarkAfterTime(driver);
                    Call(Hash.SET_PED_AS_COP, driver, false);
                    Ped fresco = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    fresco.LodDistance = 165;
                    fresco.SetIntoVehicle(truck1, VehicleSeat.Passenger);
                    fresco.RelationshipGroup = WM.armyGroup;
                    int frescoWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (frescoWeapon == 1)
                    {
                        fresco.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (frescoWeapon == 2)
                    {
                        fresco.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (frescoWeapon == 3)
                    {
                        fresco.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (frescoWeapon == 4)
                    {
                        fresco.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (frescoWeapon == 5)
                    {
                        fresco.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    fresco.CanWrithe = false;
                    MarkAfterTime(fresco);
                    Call(Hash.SET_PED_AS_COP, fresco, false);
                    Ped frestwo = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    frestwo.LodDistance = 165;
                    frestwo.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat1);
                    frestwo.RelationshipGroup = WM.armyGroup;
                    int frestwoWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (frestwoWeapon == 1)
                    {
                        frestwo.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (frestwoWeapon == 2)
                    {
                        frestwo.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (frestwoWeapon == 3)
                    {
                        frestwo.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (frestwoWeapon == 4)
                    {
                        frestwo.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (frestwoWeapon == 5)
                    {
                        frestwo.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    frestwo.CanWrithe = false;
                    MarkAfterTime(frestwo);
                    Call(Hash.SET_PED_AS_COP, frestwo, false);
                    Ped frestri = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    frestri.LodDistance = 165;
                    frestri.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat2);
                    frestri.RelationshipGroup = WM.armyGroup;
                    int frestriWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (frestriWeapon == 1)
                    {
                        frestri.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (frestriWeapon == 2)
                    {
                        frestri.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (frestriWeapon == 3)
                    {
                        frestri.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (frestriWeapon == 4)
                    {
                        frestri.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (frestriWeapon == 5)
                    {
                        frestri.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    frestri.CanWrithe = false;
                    MarkAfterTime(frestri);
                    Call(Hash.SET_PED_AS_COP, frestri, false);
                    Ped fresq = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    fresq.LodDistance = 165;
                    fresq.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat3);
                    fresq.RelationshipGroup = WM.armyGroup;
                    int fresqWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (fresqWeapon == 1)
                    {
                        fresq.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (fresqWeapon == 2)
                    {
                        fresq.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (fresqWeapon == 3)
                    {
                        fresq.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (fresqWeapon == 4)
                    {
                        fresq.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (fresqWeapon == 5)
                    {
                        fresq.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    fresq.CanWrithe = false;
                    MarkAfterTime(fresq);
                    Call(Hash.SET_PED_AS_COP, fresq, false);
                    Ped frecinco = World.CreatePed("s_m_y_marine_03", Vector3.Zero);
                    frecinco.LodDistance = 165;
                    frecinco.SetIntoVehicle(truck1, VehicleSeat.ExtraSeat4);
                    frecinco.RelationshipGroup = WM.armyGroup;
                    int frecincoWeapon = Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 6);
                    if (frecincoWeapon == 1)
                    {
                        frecinco.Weapons.Give(WeaponHash.CarbineRifleMk2, 999, true, true);
                    }
                    else if (frecincoWeapon == 2)
                    {
                        frecinco.Weapons.Give(WeaponHash.SpecialCarbineMk2, 999, true, true);
                    }
                    else if (frecincoWeapon == 3)
                    {
                        frecinco.Weapons.Give(WeaponHash.AssaultSMG, 999, true, true);
                    }
                    else if (frecincoWeapon == 4)
                    {
                        frecinco.Weapons.Give(WeaponHash.SniperRifle, 999, true, true);
                    }
                    else if (frecincoWeapon == 5)
                    {
                        frecinco.Weapons.Give(WeaponHash.AssaultShotgun, 999, true, true);
                    }
                    frecinco.CanWrithe = false;
                    MarkAfterTime(frecinco);
                    Call(Hash.SET_PED_AS_COP, frecinco, false);
                    truck1.EngineRunning = true;
                    truck1.LightsOn = true;
                    truck1.Speed += 15f;
                    MarkAfterTime(truck1);
                }
            }
        }

    }

    private void ChangeLodDistanceAfterTime(Vehicle vehicle)
    {
        long timer = Game.GameTime + 2000;
        EventHandler lod = null;
        this.Tick += lod = (o, k) =>
        {
            if (vehicle != null && timer < Game.GameTime)
            {
                vehicle.LodDistance = 750;
                this.Tick -= lod;
            }

        };
    }

    private void MarkAfterTime(Entity entity)
    {
        long timer = Game.GameTime + 3990;
        bool marked = false;
        if (entity != null)
        {
            EventHandler mark = null;
            this.Tick += mark = (o, k) =>
            {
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

    private void OnAbort(object sender, EventArgs e)
    {
        WM_menu_ui.showWarningOnAnyScriptAbort = true;


    }

}
