/*
 * Rolls random percentages on a randomized timer for each kind of army, bandit and other-event
 * spawn, and keeps them in public static fields. A Tick handler waits until game time passes the
 * next scheduled moment. It then rerolls each chance only while the game is unpaused and the
 * player is near the ground, and ground units are further gated on spawn points ahead of the
 * player. An optimized mode adds per-faction caps and limits on how many peds and vehicles exist
 * in the world. The army and bandit spawn counters are zeroed after each cycle, and an abort
 * handler raises a warning flag in the menu code.
 */
using static WM_menu_ui;

using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Windows.Forms;
using System.Linq;
/// <summary>
/// Runs as a script: its Tick handler drives all the rolling, so nothing here needs to be called by
/// hand.
/// </summary>
public class WM_chances : Script
{
    /// <summary>
    /// Milliseconds added to game time to schedule the next roll. It starts at 2500 and is replaced
    /// with a random value after every cycle, so only the first wait is fixed.
    /// </summary>
    public static int intervalUpdate = 2500;
    /// <summary>
    /// Game time, in milliseconds, after which the next roll may happen. Starting at 0 makes the
    /// first tick with positive game time roll at once.
    /// </summary>
    public static long timerUpdate = 0;

    /// <summary>
    /// Each chance holds the last rolled value from GET_RANDOM_INT_IN_RANGE over 0 to 100. When a
    /// gate blocks a reroll, the old value stays in place rather than being cleared, so readers
    /// always see the latest roll that passed its gates.
    /// </summary>
    public static int chanceArmySoldiers = 0;
    public static int chanceArmySoldiers2 = 0;
    public static int chanceArmyJeeps = 0;
    public static int chanceArmyJeeps2 = 0;
    public static int chanceArmyBarracks = 0;
    public static int chanceArmyBarracks2 = 0;
    public static int chanceArmyHelicopters = 0;
    public static int chanceArmyHelicopters2 = 0;
    public static int chanceArmyStrikeforces = 0;
    public static int chanceArmyStrikeforces2 = 0;
    public static int chanceArmyConvoy = 0;
    public static int chanceArmyLazers = 0;
    public static int chanceArmyLazers2 = 0;
    public static int chanceArmyConvoyJeeps = 0;
    public static int chanceArmyTitans = 0;

    public static int chanceBanditsSoldiers = 0;
    public static int chanceBanditsSoldiers2 = 0;
    public static int chanceBanditsSoldiers3 = 0;
    public static int chanceBanditsJeeps = 0;
    public static int chanceBanditsJeeps2 = 0;
    public static int chanceBanditsJeeps3 = 0;
    public static int chanceBanditsHelicopters = 0;
    public static int chanceBanditsHelicopters2 = 0;
    public static int chanceBanditsTechnicals = 0;
    public static int chanceBanditsTechnicals2 = 0;
    public static int chanceBanditsBlockposts = 0;

    public static int chanceOtherEvents = 0;

    /// <summary>
    /// Counts checked by the optimized mode and by the other-events gate. The army and bandit
    /// counts are zeroed at the end of every cycle, but the events count is not reset anywhere in
    /// this class.
    /// </summary>
    public static int totalSpawnedArmyEntity = 0;
    public static int totalSpawnedBanditsEntity = 0;
    public static int totalSpawnedEvents = 0;

    /// <summary>
    /// Per-faction caps compared with != against the counters above. With a cap of 1, a counter
    /// equal to 1 blocks that faction's rerolls for the cycle.
    /// </summary>
    public static int maxTotalSpawnedArmyEntity = 1;
    public static int maxTotalSpawnedBanditsEntity = 1;
    public static int maxTotalSpawnedEvents = 1;

    /// <summary>
    /// Captured once when the script is built; Update instead reads Game.Player.Character afresh
    /// each time.
    /// </summary>
    private Ped playerPed = Game.Player.Character;
    private GTA.Player player = Game.Player;

    #region WM_chances()
    /// <summary>
    /// Subscribes the roll loop and the abort notice; the rolls themselves happen only from Update.
    /// </summary>
    public WM_chances()
    {
        Tick += Update;
        Aborted += OnAbort; // Attach the Aborted event handler
    }
    #endregion

    #region Update()

    /// <summary>
    /// Called every game tick. Everything past the first two calls runs only when the mod is
    /// enabled and the timer has expired, so between cycles the chance fields stay constant.
    /// </summary>
    private void Update(object sender, EventArgs e)
    {
        World.GetAllPeds();
        World.GetAllVehicles();

        #region modEnabled

        if (WM.modEnabled == true)
        {
            // Worked example: on the first tick with GameTime 1000, 0 < 1000, so timerUpdate
            // becomes 1000 + 2500 = 3500. No further roll happens until GameTime exceeds 3500.
            if (timerUpdate < Game.GameTime)
            {
                // The next deadline uses the interval rolled in the previous cycle. The interval
                // drawn on the following line only takes effect one cycle later.
                timerUpdate = Game.GameTime + intervalUpdate;
                // Picks the next wait between the mod's minimum and maximum spawn intervals.
                intervalUpdate = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, WM.minSpawnInterval, WM.maxSpawnInterval);

                // Points 170 and 205 units straight ahead of the player in world space, used below
                // to decide whether foot soldiers and ground vehicles may be rolled.
                Vector3 soldiersSpawnPoint = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, 170f, 0f));
                Vector3 vehiclesSpawnPoint = Game.Player.Character.GetOffsetInWorldCoords(new Vector3(0f, 205f, 0f));

                #region optimizedSpawnMode == false
                // The plain mode rerolls every chance whose position gate passes, ignoring spawn
                // counts and world population.
                if (WM.optimizedSpawnMode == false)
                {
                    if (Game.IsPaused == false)
                    {

                        // The distance check allows a 2-unit margin under the 170-unit offset. The
                        // height limit of 30 keeps soldier chances from changing while the player
                        // is high above the ground.
                        if (soldiersSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 168f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            chanceArmySoldiers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmySoldiers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (vehiclesSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 203f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            chanceArmyJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmyJeeps2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmyBarracks = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmyBarracks2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmyConvoyJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceArmyConvoy = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        // Air units and strike forces have no position gate, so in this mode they
                        // are rerolled on every unpaused cycle.
                        chanceArmyHelicopters = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyHelicopters2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyStrikeforces = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyStrikeforces2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyLazers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyLazers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceArmyTitans = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);

                        // Bandit soldiers share the soldier gate above, and bandit ground vehicles
                        // share the vehicle gate below.
                        if (soldiersSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 168f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            chanceBanditsSoldiers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsSoldiers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsSoldiers3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (vehiclesSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 203f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            chanceBanditsJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsJeeps2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsJeeps3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsTechnicals = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsTechnicals2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            chanceBanditsBlockposts = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        chanceBanditsHelicopters = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        chanceBanditsHelicopters2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);

                    }

                }
                #endregion

                #region optimizedSpawnMode == true
                else if (WM.optimizedSpawnMode == true)
                {
                    if (Game.IsPaused == false)
                    {

                        // Snapshots of the world taken once per cycle; their counts limit rolls to
                        // at most 20 peds for foot units and at most 10 vehicles for everything
                        // else.
                        Ped[] allPeds = World.GetAllPeds();
                        Vehicle[] allVehicles = World.GetAllVehicles();

                        if (soldiersSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 168f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            // Each chance repeats its faction cap and population test separately.
                            // Removing a test lets that chance roll even when the world is crowded
                            // or the faction has hit its cap.
                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allPeds.Count() <= 20)
                            {
                                chanceArmySoldiers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allPeds.Count() <= 20)
                            {
                                chanceArmySoldiers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }
                        }

                        if (vehiclesSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 203f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                                chanceArmyJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                                chanceArmyJeeps2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                                chanceArmyBarracks = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                                chanceArmyBarracks2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                                chanceArmyConvoyJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                            {
                            chanceArmyConvoy = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }
                        }

                        // Army air units and strike forces skip the position gate but still need
                        // the army cap and the 10-vehicle limit.
                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyHelicopters = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyHelicopters2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyStrikeforces = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyStrikeforces2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyLazers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyLazers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedArmyEntity != maxTotalSpawnedArmyEntity && allVehicles.Count() <= 10)
                        {
                            chanceArmyTitans = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (soldiersSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 168f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allPeds.Count() <= 20)
                            {
                                chanceBanditsSoldiers = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allPeds.Count() <= 20)
                            {
                                chanceBanditsSoldiers2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allPeds.Count() <= 20)
                            {
                                chanceBanditsSoldiers3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            // Blockposts can be rolled here under the foot-soldier gate and again
                            // under the vehicle gate below. When both gates pass in one cycle, the
                            // second roll replaces the first.
                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allPeds.Count() <= 20)
                            {
                                chanceBanditsBlockposts = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }
                        }

                        if (vehiclesSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 203f && Game.Player.Character.HeightAboveGround <= 30f)
                        {
                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsJeeps = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsJeeps2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsJeeps3 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsTechnicals = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsTechnicals2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }

                            if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                            {
                                chanceBanditsBlockposts = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                            }
                        }

                        if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                        {
                            chanceBanditsHelicopters = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                        if (totalSpawnedBanditsEntity != maxTotalSpawnedBanditsEntity && allVehicles.Count() <= 10)
                        {
                            chanceBanditsHelicopters2 = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                    }
                }
                #endregion

                #region enableOtherEvents == true
                // Checked independently of the optimized flag, so other events obey their own cap
                // and vehicle limit in both modes.
                if (WM.enableOtherEvents == true)
                {
                    if (Game.IsPaused == false)
                    {

                        // A separate vehicle snapshot is needed here because the one above exists
                        // only inside the optimized branch.
                        Vehicle[] allVehicles = World.GetAllVehicles();

                        // All four conditions must hold: the vehicle spawn point check, the player
                        // at most 30 above ground, the events counter not equal to its cap, and at
                        // most 10 vehicles in the world.
                        if (vehiclesSpawnPoint.DistanceTo(Game.Player.Character.Position) >= 203f && Game.Player.Character.HeightAboveGround <= 30f && totalSpawnedEvents != maxTotalSpawnedEvents && allVehicles.Count() <= 10)
                        {
                            chanceOtherEvents = Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 100);
                        }

                    }
                }
                #endregion

                // Zeroing the counters after the rolls means a nonzero count blocks rerolls only
                // in the one cycle that follows whatever set it.
                if (totalSpawnedArmyEntity != 0)
                {
                    totalSpawnedArmyEntity = 0;
                }

                if (totalSpawnedBanditsEntity != 0)
                {
                    totalSpawnedBanditsEntity = 0;
                }
            }
        }
        #endregion
    }
    #endregion

    #region OnAbort
    /// <summary>
    /// Runs when the script is aborted and only sets a flag; it does not undo any state held in
    /// this class.
    /// </summary>
    private void OnAbort(object sender, EventArgs e)
    {
        // Flag imported from the menu UI through the static using at the top, for that code to act
        // on.
        showWarningOnAnyScriptAbort = true;
    }
    #endregion

}
