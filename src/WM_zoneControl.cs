using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class WM_zoneControl : Script
{
    public WM_zoneControl()
    {
        Tick += Events;
        KeyDown += OnKeyDown;
    }

    public static bool start = false;
    public static bool settingsRestarted = false;

    public static int current = 1;
    public static int loading = 0;
    public static long loadingTimer = 0;
    public static int loadingTimerAmount = 50;

    public static long infoTimer1 = 0;
    public static long infoTimer2 = 0;
    public static int infoAlpha = 200;

    public static int playerTeamScore = 0;
    public static bool playerTeamCapturedZone1 = false;
    public static int enemyTeamScore = 0;
    public static bool enemyTeamCapturedZone1 = false;
    public static long matchTimer = 0;
    public static int matchTimerSeconds = 0;

    public static int expEarned = 0;
    public static int alphaWin = 0;
    public static long alphaWinTimer = 0;
    public static int alphaLost = 0;
    public static long alphaLostTimer = 0;
    public static bool current4released = false;
    public static bool current5released = false;

    //ELEMENTS

    public static Vector3 zoneLocation1 = World.GetNextPositionOnStreet(Game.Player.Character.Position.Around(1000f));

    public static Color zone1color = Color.White;
    public static Blip zone1blip = null;

    public static int playerTeam = World.AddRelationshipGroup("playerTeam");
    public static int enemyTeam = World.AddRelationshipGroup("enemyTeam");

    //MAIN SCRIPT

    private void Events(object sender, EventArgs e)
    {
        if(start)
        {
            if(!settingsRestarted)
            {
                current = 1;
                loading = 0;
                loadingTimer = Game.GameTime + 50;
                loadingTimerAmount = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 50, 75);

                infoAlpha = 200;

                playerTeamScore = 0;
                enemyTeamScore = 0;
                playerTeamCapturedZone1 = false;
                enemyTeamCapturedZone1 = false;
                matchTimer = 0;
                matchTimerSeconds = 0;

                alphaWin = 0;
                alphaLost = 0;
                expEarned = 0;
                current4released = false;
                current5released = false;

                zoneLocation1 = Vector3.Zero;

                zone1color = Color.FromArgb(150, 255, 255, 255);

                Game.Player.Character.Weapons.RemoveAll();
                Game.Player.Character.Health = 125;

                DeleteTraffic();

                settingsRestarted = true;

                if(WM_menu_ui.selectedMatchMap == 1)
                {
                    Vehicle x = World.CreateVehicle("Police", Game.Player.Character.Position.Around(Function.Call<float>(Hash.GET_RANDOM_FLOAT_IN_RANGE, 100.0f, 5000.0f)));
                    x.PlaceOnNextStreet();
                    zoneLocation1 = x.Position;
                    x.Delete();

                    zone1blip = World.CreateBlip(zoneLocation1);
                }
            }

            if(current == 1)
            {
                new UIContainer(new System.Drawing.Point(0, 0), new System.Drawing.Size(9999, 9999), System.Drawing.Color.FromArgb(255, 70, 70, 70)).Draw();

                new UIText("ZONE CONTROL", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 - 50), 2f, Color.DarkViolet, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(loading + "%", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT - 60), .7f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();

                if (loadingTimer <= Game.GameTime)
                {
                    loadingTimer = Game.GameTime + loadingTimerAmount;
                    loading++;
                }

                if (loading >= 100)
                {
                    loading = 0;

                    Game.Player.Character.Health = 150;

                    current++;
                    infoTimer1 = Game.GameTime + 4000;
                    infoTimer2 = Game.GameTime + 10;
                }

            }

            if(current == 2)
            {
                new UIContainer(new System.Drawing.Point(0, 0), new System.Drawing.Size(9999, 9999), System.Drawing.Color.FromArgb(255, 70, 70, 70)).Draw();

                new UIText("CAPTURE AND CONTROL ZONE TO WIN", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2), .8f, Color.FromArgb(infoAlpha, 255, 255, 255), GTA.Font.ChaletComprimeCologne, true, true, true).Draw();

                //INFO FADE

                if(infoTimer1 <= Game.GameTime && infoTimer2 < Game.GameTime && infoAlpha != 0)
                {
                    infoTimer2 = Game.GameTime + 8;
                    infoAlpha--;
                }

                if (infoAlpha == 0)
                {
                    current++;

                    //INITIALIZE

                    matchTimerSeconds = WM_menu_ui.selectedMatchTimeText;
                    matchTimer = Game.GameTime + 1000;

                    Game.Player.CanControlCharacter = true;
                    DisableTrafficTimed(0);

                    CreatePlayer(1);

                    CreatePlayer(1);
                    CreatePlayer(1);
                    CreatePlayer(Game.Player.Character);

                    CreatePlayer(2);
                    CreatePlayer(2);
                    CreatePlayer(2);
                    CreatePlayer(2);
                    CreatePlayer(2);
                    CreatePlayer(2);
                    CreatePlayer(2);

                }

            }

            if (current == 3)
            {
                //TDM INTERFACE

                new UIText("~g~" + playerTeamScore + "   ~r~" + enemyTeamScore, new System.Drawing.Point(UI.WIDTH /2, 15), .7f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(matchTimerSeconds.ToString(), new System.Drawing.Point(UI.WIDTH / 2, 45), .35f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();

                if (matchTimer < Game.GameTime && matchTimerSeconds >= 1)
                {
                    matchTimerSeconds--;
                    matchTimer = matchTimer + 1000;
                }

                if(matchTimerSeconds == 0 && playerTeamScore > enemyTeamScore)
                {
                    current = 4;
                }
                if(matchTimerSeconds == 0 && playerTeamScore <= enemyTeamScore)
                {
                    current = 5;
                }

                //ZONE

                World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(zoneLocation1.X, zoneLocation1.Y, zoneLocation1.Z - 2), new Vector3(0, 0, 0), new Vector3(0f, 0f, 0f), new Vector3(20f, 20f, 8f), zone1color);

                if(playerTeamCapturedZone1)
                {
                    zone1color = Color.FromArgb(100, 0, 150, 0);
                    zone1blip.Color = BlipColor.Green;
                }
                if(enemyTeamCapturedZone1)
                {
                    zone1color = Color.FromArgb(100, 150, 0, 0);
                    zone1blip.Color = BlipColor.Red;
                }
                if(!playerTeamCapturedZone1 && !enemyTeamCapturedZone1)
                {
                    zone1color = Color.FromArgb(100, 255, 255, 255);
                    zone1blip.Color = BlipColor.White;
                }

                World.SetRelationshipBetweenGroups(Relationship.Hate, playerTeam, enemyTeam);
            }

            if(current == 4)
            {
                new UIText("YOU WON", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 - 50), 2f, Color.FromArgb(alphaWin, 0, 150, 0), GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(expEarned + " EXPERIENCE GAINED", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 25), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(WM_menu_ui.matchmakingExp + " CURRENT EXPERIENCE", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 45), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(WM_menu_ui.matchmakingLevel + " CURRENT LEVEL", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 65), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();

                if(!current4released)
                {
                    WM_menu_ui.matchmakingMatchesWon++;
                    WM_menu_ui.matchmakingExp += expEarned;
                    
                }
                current4released = true;

                if(alphaWin != 255 && alphaWinTimer <= Game.GameTime)
                {
                    alphaWinTimer = Game.GameTime +15;
                    alphaWin++;
                }
                if(alphaWin == 255 && !Game.IsScreenFadedOut)
                {
                    Game.FadeScreenOut(1500);
                    alphaWinTimer = Game.GameTime + 2000;
                }
                if(alphaWin == 255 && alphaWinTimer <= Game.GameTime)
                {
                    Game.FadeScreenIn(0);
                    WM_menu_ui.drawMatch = true;
                    start = false;
                }

                //ELEMENTS
                zone1blip.Alpha = 0;
                zone1blip.Remove();
            }

            if(current == 5)
            {
                new UIText("YOU LOST", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 - 50), 2f, Color.FromArgb(alphaLost, 150, 0, 0), GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(expEarned + " EXPERIENCE GAINED", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 25), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(WM_menu_ui.matchmakingExp + " CURRENT EXPERIENCE", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 45), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(WM_menu_ui.matchmakingLevel + " CURRENT LEVEL", new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 65), .6f, Color.Gray, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();

                if (!current5released)
                {
                    WM_menu_ui.matchmakingMatchesLost++;
                    WM_menu_ui.matchmakingExp += expEarned;

                }
                current5released = true;

                if (alphaLost != 255 && alphaLostTimer <= Game.GameTime)
                {
                    alphaLostTimer = Game.GameTime + 15;
                    alphaLost++;
                }
                if (alphaLost == 255 && !Game.IsScreenFadedOut)
                {
                    Game.FadeScreenOut(1500);
                    alphaLostTimer = Game.GameTime + 2000;
                }
                if (alphaLost == 255 && alphaLostTimer <= Game.GameTime)
                {
                    Game.FadeScreenIn(0);
                    WM_menu_ui.drawMatch = true;
                    start = false;
                }

                //ELEMENTS
                zone1blip.Alpha = 0;
                zone1blip.Remove();
            }





        }
    }

    //EXTRA SCRIPTS

    void OnKeyDown(object sender, KeyEventArgs e) { }

    private void DrawWarningOnScreen(string title, string text, int duration, Color titleColor)
    {
        long timer = Game.GameTime + duration;

        bool allowed = true;

        EventHandler warning = null;
        Tick += warning = delegate (object o, EventArgs d)
        {
            if (timer >= Game.GameTime && allowed)
            {
                new UIText(title, new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 100), 0.8f, titleColor, GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
                new UIText(text, new System.Drawing.Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 128), 0.6f, Color.FromArgb(255, 136, 136, 136), GTA.Font.ChaletComprimeCologne, true, true, true).Draw();
            }
            else if (timer < Game.GameTime && allowed)
            {
                allowed = false;
                Tick -= warning;
            }
        };
    }

    private void CreatePlayer(int team)
    {
        bool enabled = true;
        long captureInterval = 0;

        long taskInterval = 0;

        Ped player = null;

        if (team == 1)
        {
            player = World.CreatePed("s_m_y_marine_03", zoneLocation1.Around(250.0f));
        }
        if(team == 2)
        {
            player = World.CreatePed("s_m_y_blackops_01", zoneLocation1.Around(250.0f));
        }

        player.Position = World.GetNextPositionOnStreet(player.Position).Around(10.0f);

        if(team == 1)
        {
            player.Accuracy = 65;
        }
        if(team == 2)
        {
            player.Accuracy = 100;
        }

        player.Armor = 200;
        player.CanWrithe = false;
        player.Weapons.Give(WeaponHash.SpecialCarbineMk2, 9999, false, true);
        player.Weapons.Give(WeaponHash.AssaultRifleMk2, 9999, false, true);

        //GAME TICK

        EventHandler match = null;
        Tick += match = delegate (object o, EventArgs k)
        {
            if (enabled)
            {
                if(team == 1)
                {
                    player.RelationshipGroup = playerTeam;

                    //DEAD SPAWN
                    if (player.Health <= 0 && player != null)
                    {
                        if(player.GetKiller() == Game.Player.Character)
                        {
                            expEarned += Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
                        }

                        player.MarkAsNoLongerNeeded();

                        player = World.CreatePed("s_m_y_marine_03", zoneLocation1.Around(130.0f));
                        player.Position = World.GetNextPositionOnStreet(player.Position).Around(10.0f);
                        player.Accuracy = 65;
                        player.Armor = 25;
                        player.Weapons.Give(WeaponHash.SpecialCarbineMk2, 9999, true, true);
                        player.CanWrithe = false;
                    }

                    //ACTIONS

                    if(taskInterval < Game.GameTime && player != null)
                    {
                        taskInterval = Game.GameTime + 200;
                        if(!player.IsInCombat)
                        {
                            if(player.Position.DistanceTo(zoneLocation1) >= 3)
                            {
                                if(!player.IsInVehicle())
                                {
                                    player.Task.RunTo(zoneLocation1.Around(3f));
                                }
                                if(player.IsInVehicle())
                                {
                                    player.Task.DriveTo(player.CurrentVehicle, zoneLocation1.Around(3f), 5, 40);
                                }
                                
                            }
                            else
                            {
                                Function.Call((Hash)0xE5DA8615A6180789, player);
                            }
                        }
                        
                        //AI CAPTURE ZONE
                        if(player.Position.DistanceTo(zoneLocation1) <= 10)
                        {
                            if(captureInterval < Game.GameTime)
                            {
                                captureInterval = Game.GameTime + 2500;
                                playerTeamScore++;
                                playerTeamCapturedZone1 = true;
                                enemyTeamCapturedZone1 = false;
                            }
                        }
                    }
                }

                if (team == 2)
                {
                    player.RelationshipGroup = enemyTeam;

                    //DEAD SPAWN
                    if (player.Health <= 0 && player != null)
                    {
                        if (player.GetKiller() == Game.Player.Character)
                        {
                            expEarned += Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 3);
                        }

                        int r = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 10);

                        //INFANTRY
                        if(r >= 1 && r <= 5)
                        {
                            player.MarkAsNoLongerNeeded();

                            player = World.CreatePed("s_m_y_blackops_01", zoneLocation1.Around(130.0f));
                            player.Position = World.GetNextPositionOnStreet(player.Position).Around(10.0f);
                            player.Accuracy = 95;
                            player.FiringPattern = FiringPattern.FullAuto;
                            player.Armor = 200;
                            player.Weapons.Give(WeaponHash.AssaultRifleMk2, 9999, true, true);
                            player.CanWrithe = false;
                        }

                        //RANDOM VEHICLE
                        if(r >= 6 && r <= 7)
                        {
                            player.MarkAsNoLongerNeeded();

                            player = World.CreatePed("s_m_y_blackops_01", zoneLocation1.Around(130.0f));
                            player.Position = World.GetNextPositionOnStreet(player.Position).Around(10.0f);

                            int r2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 12);

                            if(r2 == 1)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Patriot, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 2)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Cavalcade, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 3)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Granger, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 4)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Landstalker, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 5)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Seminole, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 6)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.FQ2, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 7)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.RancherXL, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 8)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Felon, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 9)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Oracle, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 == 10)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Pony, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }
                            if (r2 >= 11)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Surfer, player.Position);
                                v3.EngineRunning = true;
                                v3.PlaceOnNextStreet();
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);

                                v3.MarkAsNoLongerNeeded();
                            }

                            player.Accuracy = 95;
                            player.FiringPattern = FiringPattern.FullAuto;
                            player.Armor = 200;
                            player.Weapons.Give(WeaponHash.AssaultRifleMk2, 9999, true, true);
                            player.CanWrithe = false;
                        }

                        //SPAWN HELI
                        if(r >= 8 && r <= 10)
                        {
                            player.MarkAsNoLongerNeeded();

                            player = World.CreatePed("s_m_y_blackops_01", zoneLocation1.Around(130.0f));
                            player.Position = World.GetNextPositionOnStreet(player.Position).Around(10.0f);
                            if (Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 1, 12) == 1)
                            {
                                Vehicle v3 = World.CreateVehicle(VehicleHash.Buzzard2, player.Position);
                                v3.PlaceOnNextStreet();
                                v3.Position = new Vector3(v3.Position.X, v3.Position.Y, v3.Position.Z + 50);
                                player.SetIntoVehicle(v3, VehicleSeat.Driver);
                                Ped pilot = v3.CreatePedOnSeat(VehicleSeat.LeftRear, "s_m_y_blackops_01");
                                pilot.Accuracy = 95;
                                pilot.Weapons.Give(WeaponHash.AssaultRifleMk2, 9999, true, true);
                                pilot.FiringPattern = FiringPattern.FullAuto;
                                pilot.MarkAsNoLongerNeeded();
                                v3.EngineRunning = true;
                                v3.MarkAsNoLongerNeeded();
                            }

                            player.Accuracy = 95;
                            player.FiringPattern = FiringPattern.FullAuto;
                            player.Armor = 200;
                            player.Weapons.Give(WeaponHash.AssaultRifleMk2, 9999, true, true);
                            player.CanWrithe = false;
                        }
                    }

                    //AI ACTIONS

                    if (taskInterval < Game.GameTime && player != null)
                    {
                        taskInterval = Game.GameTime + 200;
                        if (!player.IsInCombat)
                        {
                            if (player.Position.DistanceTo(zoneLocation1) >= 3)
                            {
                                if (!player.IsInVehicle())
                                {
                                    player.Task.RunTo(zoneLocation1.Around(3f));
                                }
                                if (player.IsInVehicle())
                                {
                                    player.Task.DriveTo(player.CurrentVehicle, zoneLocation1.Around(3f), 5, 40);
                                }

                            }
                            else
                            {
                                Function.Call((Hash)0xE5DA8615A6180789, player);
                            }
                        }
                    }

                    //AI CAPTURE ZONE
                    if (player.Position.DistanceTo(zoneLocation1) <= 10)
                    {
                        if (captureInterval < Game.GameTime)
                        {
                            captureInterval = Game.GameTime + 2500;
                            enemyTeamScore++;
                            enemyTeamCapturedZone1 = true;
                            playerTeamCapturedZone1 = false;
                        }
                    }
                }
            }

            if(!start && enabled)
            {
                enabled = false;
                Tick -= match;
            }
        };
    }

    private void CreatePlayer(Ped playerPed)
    {
        bool enabled = true;

        long captureInterval = 0;

        playerPed.Position = World.GetNextPositionOnStreet(playerPed.Position).Around(10.0f);

        playerPed.Accuracy = 80;
        playerPed.Armor = 100;
        playerPed.Weapons.Give(WeaponHash.SpecialCarbineMk2, 2000, true, true);
        playerPed.Weapons.Give(WeaponHash.PumpShotgunMk2, 500, false, true);
        playerPed.Weapons.Give(WeaponHash.HeavySniperMk2, 200, false, true);
        playerPed.Weapons.Give(WeaponHash.PistolMk2, 1000, false, true);

        //GAME TICK

        EventHandler match = null;
        Tick += match = delegate (object o, EventArgs k)
        {
            if (enabled)
            {
                Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0);

                playerPed.RelationshipGroup = playerTeam;

                //DEAD SPAWN
                if (playerPed.Health <= 125 && playerPed != null)
                {
                    DrawWarningOnScreen("NOTIFICATION", "YOU ARE RESPAWNED", 3000, Color.Yellow);

                    playerPed.Health= 200;

                    playerPed.MarkAsNoLongerNeeded();

                    playerPed.Position = zoneLocation1.Around(125.0f);
                    playerPed.Position = World.GetNextPositionOnStreet(playerPed.Position).Around(10.0f);
                    playerPed.Position = new Vector3(playerPed.Position.X, playerPed.Position.Y, World.GetGroundHeight(new Vector2(playerPed.Position.X, playerPed.Position.Y)));

                    playerPed.Weapons.Give(WeaponHash.SpecialCarbineMk2, 2000, true, true);
                    playerPed.Weapons.Give(WeaponHash.PumpShotgunMk2, 500, false, true);
                    playerPed.Weapons.Give(WeaponHash.HeavySniperMk2, 200, false, true);
                    playerPed.Weapons.Give(WeaponHash.PistolMk2, 1000, false, true);
                    playerPed.Armor = 25;
                }

                if(playerPed.Position.DistanceTo(zoneLocation1) <= 10 && captureInterval < Game.GameTime)
                {
                    captureInterval = Game.GameTime + 2500;
                    playerTeamScore++;
                    playerTeamCapturedZone1 = true;
                    enemyTeamCapturedZone1 = false;
                }

                if(playerPed.Position.DistanceTo(zoneLocation1) >= 150)
                {
                    playerPed.Health = 125;
                }
            }

            if(!start && enabled)
            {
                Function.Call(Hash.SET_MAX_WANTED_LEVEL, 5);
                enabled = false;
                Tick -= match;
            }
        };
    }

    private void DeleteTraffic()
    {
        Function.Call((Hash)0x1B5C85C612E5256E, -10000f, -10000f, -1000f,
                                                  10000f, 10000f, 1000f, 0, 1, 1, 1);
        Function.Call(Hash.SET_CREATE_RANDOM_COPS, false);
        Function.Call(Hash.SET_RANDOM_BOATS, false);
        Function.Call(Hash.SET_RANDOM_TRAINS, false);
        Function.Call(Hash.SET_GARBAGE_TRUCKS, false);
        Function.Call(Hash.DELETE_ALL_TRAINS);
        Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);
        Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
        Function.Call(Hash.SET_ALL_LOW_PRIORITY_VEHICLE_GENERATORS_ACTIVE, false);
        Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, 0);
        Function.Call((Hash)0xF796359A959DF65D, false);
        Function.Call((Hash)0xC9F98AC1884E73A2, true);
        Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
        Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);

        Function.Call(Hash.SET_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
        Function.Call(Hash.SET_RANDOM_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
        Function.Call(Hash.SET_PARKED_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);

        Function.Call(Hash.STOP_ALARM, "PRISON_ALARMS", true);
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prison");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prisonerlift");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "am_prison");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_lossantosintl");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_armybase");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome");
        Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome_putting");

        Function.Call((Hash)0x2F9A292AD0A3BD89);
        Function.Call((Hash)0x5F3B7749C112D552);

        Ped[] peds = World.GetAllPeds();
        if(peds.Count() > 0)
        {
            foreach(Ped p in peds)
            {
                p.Delete();
            }
        }

        Vehicle[] vehicles = World.GetAllVehicles();
        if(vehicles.Count() > 0)
        {
            foreach(Vehicle v in vehicles)
            {
                v.Delete();
            }
        }

    }

    private void DisableTrafficTimed(int time)
    {
        bool enabled = true;
        long timer = Game.GameTime + time;

        EventHandler traffic = null;
        Tick += traffic = delegate (object o, EventArgs r)
        {
            if (enabled)
            {
                if(timer >= Game.GameTime)
                {
                    Function.Call((Hash)0x1B5C85C612E5256E, -10000f, -10000f, -1000f,
                                                  10000f, 10000f, 1000f, 0, 1, 1, 1);
                    Function.Call(Hash.SET_CREATE_RANDOM_COPS, false);
                    Function.Call(Hash.SET_RANDOM_BOATS, false);
                    Function.Call(Hash.SET_RANDOM_TRAINS, false);
                    Function.Call(Hash.SET_GARBAGE_TRUCKS, false);
                    Function.Call(Hash.DELETE_ALL_TRAINS);
                    Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);
                    Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
                    Function.Call(Hash.SET_ALL_LOW_PRIORITY_VEHICLE_GENERATORS_ACTIVE, false);
                    Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, 0);
                    Function.Call((Hash)0xF796359A959DF65D, false);
                    Function.Call((Hash)0xC9F98AC1884E73A2, true);
                    Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
                    Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);

                    Function.Call(Hash.SET_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
                    Function.Call(Hash.SET_RANDOM_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);
                    Function.Call(Hash.SET_PARKED_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0f);

                    Function.Call(Hash.STOP_ALARM, "PRISON_ALARMS", true);
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prison");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prisonerlift");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "am_prison");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_lossantosintl");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_armybase");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome");
                    Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome_putting");

                    Function.Call((Hash)0x2F9A292AD0A3BD89);
                    Function.Call((Hash)0x5F3B7749C112D552);
                }
                else
                {
                    enabled = false;
                    Tick -= traffic;
                }
            }
        };
    }

}
