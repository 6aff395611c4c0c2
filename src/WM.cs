/*
 * Runs a warfare mode for GTA V as a ScriptHookVDotNet script, built from a per-tick handler and a
 * key handler that share a set of public static settings. While the mode is on, every tick makes
 * the military and bandit relationship groups hate each other, sets each group's stance toward the
 * player from two flags, and holds the wanted-level cap at zero. While the menu flag is set, the
 * tick handler also draws a fourteen-row text menu whose labels mirror those settings. The key
 * handler moves a selection index with Up and Down, and on Enter it toggles or cycles the setting
 * of the selected row. Turning the mode on empties the world of ambient peds, vehicles and several
 * game scripts, and turning it off restores population. Because the settings are static, a change
 * made on a key press is picked up by the very next tick.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Script subclass whose two handlers keep no per-instance state of their own beyond the captured
/// player fields. Everything they read or write is a static field, so menu choices survive for as
/// long as the type is loaded, not per script object.
/// </summary>
public class WM : Script
{
    /// <summary>
    /// Master switch for the mode, false at start. In this class it changes only when Enter is
    /// pressed with row 1 selected. Both the tick handler's relationship block and the wanted-level
    /// cap branch on it every tick.
    /// </summary>
    public static bool modEnabled = false;
    public static int armySpawnCheckInterval = 10000; // 10 секунд
    /// <summary>
    /// Uses the same 10000 value as the military interval above, so both sides start with equal
    /// check spacing.
    /// </summary>
    public static int banditsSpawnCheckInterval = 10000;
    public static long clickInterval = 0;

    /// <summary>
    /// A const, so the string is compiled into any assembly that reads WM.version rather than
    /// looked up at run time.
    /// </summary>
    public const string version = "3.0.4.7";

    /// <summary>
    /// Captured once, when the script object is constructed. Both handlers read
    /// Game.Player.Character directly each time instead of this field, so their behaviour follows
    /// the current character.
    /// </summary>
    private Ped playerPed = Game.Player.Character;
    /// <summary>
    /// Like playerPed, this holds the player object as it was when the script object was
    /// constructed.
    /// </summary>
    private Player player = Game.Player;

    /// <summary>
    /// Defaults give a friendly military and hostile bandits. The tick handler re-reads both flags
    /// every tick while the mode is on, and rows 2 and 3 of the menu flip them.
    /// </summary>
    public static bool armyIsEnemyForPlayer = false;
    public static bool banditsIsEnemyForPlayer = true;

    /// <summary>
    /// Wires both handlers to the Script base. The runtime raises Tick repeatedly, each frame
    /// unless Interval is changed, and raises KeyDown per key press, so all the work happens in
    /// those two callbacks.
    /// </summary>
    public WM()
    {
        Tick += Events;
        KeyDown += OnKeyDown;
    }

    /// <summary>
    /// Per-tick handler. It first enforces relationships and the wanted cap according to
    /// modEnabled, then sets camera shake while the mode is off, then redraws the whole menu if
    /// displayMenuUi is set. Nothing is cached between ticks: every text element is rebuilt and
    /// drawn again each call, because on-screen text drawn this way lasts only for the frame in
    /// which it is drawn.
    /// </summary>
    private void Events(object sender, EventArgs e)
    {
        #region groups

        // Relationships are reapplied on every tick rather than once when a flag flips. A menu
        // toggle therefore takes effect within one tick, and any other code that changes these
        // group relations is overwritten on the next tick.
        if (modEnabled)
        {
            if (armyIsEnemyForPlayer)
            {
                // Hate makes military peds and the player's group treat each other as targets.
                World.SetRelationshipBetweenGroups(Relationship.Hate, Game.Player.Character.RelationshipGroup, armyGroup);
            }
            else
            {
                // Companion makes the military side with the player's group instead of merely
                // ignoring it.
                World.SetRelationshipBetweenGroups(Relationship.Companion, Game.Player.Character.RelationshipGroup, armyGroup);
            }

            if (banditsIsEnemyForPlayer) // enemy
            {
                // Same choice as for the military, but driven by banditsIsEnemyForPlayer, which
                // defaults to true, so bandits attack the player unless row 3 is toggled.
                World.SetRelationshipBetweenGroups(Relationship.Hate, Game.Player.Character.RelationshipGroup, banditsGroup);
            }
            else
            {
                World.SetRelationshipBetweenGroups(Relationship.Companion, Game.Player.Character.RelationshipGroup, banditsGroup);
            }

            // Military and bandits always hate each other while the mode is on, whatever the two
            // player flags say. With both player flags set to friendly, the player is a companion
            // to both sides while they still fight one another.
            World.SetRelationshipBetweenGroups(Relationship.Hate, armyGroup, banditsGroup);
        
            Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0); // исправляет мод врагов
        }
        else
        {
            // Writing 5 on every tick while the mode is off undoes the zero cap the enabled branch
            // wrote. It also overrides any other cap that something else sets while the mode is
            // off.
            Function.Call(Hash.SET_MAX_WANTED_LEVEL, 5); // исправляет мод врагов        
        }
        #endregion

        // Camera shake is written only while the mode is off. While the mode is on, this block is
        // skipped and the amplitude keeps whatever value was last written here.
        if (modEnabled == false)
        {
            if (disableCameraExplosionShake == true)
            {
                // An amplitude of 0.0 flattens the gameplay camera's shake, which is what the row
                // 4 toggle promises.
                GameplayCamera.ShakeAmplitude = 0.0f;
            }
            else
            {
                // An amplitude of 1.0 puts the shake back, so toggling row 4 off again restores it
                // on the next tick that runs with the mode off.
                GameplayCamera.ShakeAmplitude = 1.0f;
            }
        }

        #region меню
        // The menu is drawn only while this flag is true. Up, Down and Enter in the key handler
        // check the same flag, so navigation and drawing are enabled together.
        if (WM.displayMenuUi)
        {
            // Game control disables of this kind last for one frame, so they are issued on every
            // tick the menu is open. This stops the arrow and Enter presses used for the menu from
            // also driving the character.
            Function.Call(Hash.DISABLE_ALL_CONTROL_ACTIONS);
            // Shows the mouse cursor for the frame. Like the control disable, it must be repeated
            // each tick to stay visible.
            Function.Call(Hash.SET_MOUSE_CURSOR_VISIBLE, true);

            // Shows the advice notices at most once. After optimizeInfoShowed is set, later ticks
            // skip the block for as long as the static flag stays true.
            if (optimizeInfoShowed == false)
            {
                UI.Notify("~y~Note: ~w~if you see lags or your game is crashing after sometime playing with enabled warfare mode, you can edit settings, increase the min spawn interval or enable optimized spawn mode if you have it disabled", true);
                // Environment.Is64BitOperatingSystem reports the bitness of the operating system,
                // not of the running process, so the extra warning appears only on a 32-bit
                // Windows install.
                if (Environment.Is64BitOperatingSystem == false)
                {
                    UI.Notify("~r~Warning: ~w~you using 32 bit system, but warfare mode required 64 bit system, you can tell me on gta 5 mods and get the right one mod version for 32 bit system", true);
                }

                optimizeInfoShowed = true;
            }

            // Title text at scale 0.65, larger than the 0.5 used by every row. It is placed 42
            // units right of and 24 units above the point where row 1 is anchored, so it sits
            // above the list.
            UIText warfareMenu = new UIText("WARFARE MODE", new Point(UI.WIDTH / 2 + 42, UI.HEIGHT / 2 - 24), 0.65f);
            warfareMenu.Color = Color.Gold;
            warfareMenu.Font = GTA.Font.Pricedown;
            warfareMenu.Outline = true;
            warfareMenu.Shadow = true;
            warfareMenu.Draw();

            // Row 1 of 14. Each row follows the same pattern: the label names the action Enter
            // would perform, not the current state, and the text is white when selectedButton
            // equals the row's number and gray otherwise. Here, with the mode off, the label
            // offers to enable it.
            if (WM.modEnabled == false)
            {
                UIText enableModButton = new UIText("ENABLE MODE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2), 0.5f);
                enableModButton.Font = GTA.Font.Pricedown;
                enableModButton.Outline = true;
                if (WM.selectedButton == 1)
                {
                    enableModButton.Color = Color.White;
                }
                else
                {
                    enableModButton.Color = Color.Gray;
                }
                enableModButton.Draw();
            }
            else
            {
                // With the mode on, the same row offers to disable it. It keeps the same position
                // and selection index, so pressing Enter on row 1 always flips modEnabled.
                UIText enableModButton = new UIText("DISABLE MODE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2), 0.5f);
                enableModButton.Font = GTA.Font.Pricedown;
                enableModButton.Outline = true;

                if (WM.selectedButton == 1)
                {
                    enableModButton.Color = Color.White;
                }
                else
                {
                    enableModButton.Color = Color.Gray;
                }
                enableModButton.Draw();
            }


            // Row 2, drawn 20 units below row 1. While the military is friendly, the label offers
            // to make it an enemy.
            if (armyIsEnemyForPlayer == false)
            {
                UIText armyIsEnemyForPlayerButton = new UIText("SET MILITARY AS ENEMY", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 20), 0.5f);
                armyIsEnemyForPlayerButton.Font = GTA.Font.Pricedown;
                armyIsEnemyForPlayerButton.Outline = true;
                if (WM.selectedButton == 2)
                {
                    armyIsEnemyForPlayerButton.Color = Color.White;
                }
                else
                {
                    armyIsEnemyForPlayerButton.Color = Color.Gray;
                }
                armyIsEnemyForPlayerButton.Draw();
            }
            else
            {
                // The opposite label for row 2, shown once armyIsEnemyForPlayer is true.
                UIText armyIsEnemyForPlayerButton = new UIText("SET MILITARY AS FRIENDLY", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 20), 0.5f);
                armyIsEnemyForPlayerButton.Font = GTA.Font.Pricedown;
                armyIsEnemyForPlayerButton.Outline = true;
                if (WM.selectedButton == 2)
                {
                    armyIsEnemyForPlayerButton.Color = Color.White;
                }
                else
                {
                    armyIsEnemyForPlayerButton.Color = Color.Gray;
                }
                armyIsEnemyForPlayerButton.Draw();
            }
            
            // Row 3, at an offset of 40, controls the bandit group. The labels call that group
            // terrorists, while the field and the relationship group use the bandit names.
            if (banditsIsEnemyForPlayer == false)
            {
                UIText armyIsEnemyForPlayerButton = new UIText("SET TERRORISTS AS ENEMY", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 40), 0.5f);
                armyIsEnemyForPlayerButton.Font = GTA.Font.Pricedown;
                armyIsEnemyForPlayerButton.Outline = true;
                if (WM.selectedButton == 3)
                {
                    armyIsEnemyForPlayerButton.Color = Color.White;
                }
                else
                {
                    armyIsEnemyForPlayerButton.Color = Color.Gray;
                }
                armyIsEnemyForPlayerButton.Draw();
            }
            else
            {
                // Shown while bandits are hostile, which is the default, so on first open this row
                // reads as making them friendly.
                UIText armyIsEnemyForPlayerButton = new UIText("SET TERRORISTS AS FRIENDLY", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 40), 0.5f);
                armyIsEnemyForPlayerButton.Font = GTA.Font.Pricedown;
                armyIsEnemyForPlayerButton.Outline = true;
                if (WM.selectedButton == 3)
                {
                    armyIsEnemyForPlayerButton.Color = Color.White;
                }
                else
                {
                    armyIsEnemyForPlayerButton.Color = Color.Gray;
                }
                armyIsEnemyForPlayerButton.Draw();
            }

            // Row 4, at offset 60. It offers to disable the shake while
            // disableCameraExplosionShake is false and to re-enable it once the flag is true.
            if (disableCameraExplosionShake == false)
            {
                UIText disableCameraShakeButton = new UIText("DISABLE EXPLOSION CAMERA SHAKE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 60), 0.5f);
                disableCameraShakeButton.Font = GTA.Font.Pricedown;
                disableCameraShakeButton.Outline = true;
                if (WM.selectedButton == 4)
                {
                    disableCameraShakeButton.Color = Color.White;
                }
                else
                {
                    disableCameraShakeButton.Color = Color.Gray;
                }
                disableCameraShakeButton.Draw();
            }
            else
            {
                UIText disableCameraShakeButton = new UIText("ENABLE EXPLOSION CAMERA SHAKE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 60), 0.5f);
                disableCameraShakeButton.Font = GTA.Font.Pricedown;
                disableCameraShakeButton.Outline = true;
                if (WM.selectedButton == 4)
                {
                    disableCameraShakeButton.Color = Color.White;
                }
                else
                {
                    disableCameraShakeButton.Color = Color.Gray;
                }
                disableCameraShakeButton.Draw();
            }

            // Row 5, at offset 80, is the only row whose label never changes. Whether Enter does
            // anything here depends on modEnabled in the key handler.
            UIText becomeToRandomScenario = new UIText("BECOME TO RANDOM SCENARIO", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 80), 0.5f);
            becomeToRandomScenario.Font = GTA.Font.Pricedown;
            becomeToRandomScenario.Outline = true;
            if (WM.selectedButton == 5)
            {
                becomeToRandomScenario.Color = Color.White;
            }
            else
            {
                becomeToRandomScenario.Color = Color.Gray;
            }
            becomeToRandomScenario.Draw();

            // Row 6 starts the numeric settings, with a 40-unit jump from row 5 that leaves a
            // blank line. From this row down, the vertical offset equals 20 times the row number;
            // for example, row 9 sits at 180 and row 14 at 280. The ladder matches only the values
            // 1 to 10, so any other value leaves this row undrawn, although Up and Down can still
            // land the selection on it.
            if (WM.minArmySoldiers == 1)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 2)
            {
                // Each branch differs only in the number written into the label. The value itself
                // is not formatted into the text; each of the ten cases is spelled out.
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 3)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 3", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 4)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 4", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 5)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 5", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 6)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 6", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 7)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 7", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 8)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 8", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 9)
            {
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 9", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minArmySoldiers == 10)
            {
                // 10 is the top of the cycle: pressing Enter on row 6 from here wraps the minimum
                // back to 1.
                UIText minArmySoldiers = new UIText("MIN MILITARY SOLDIERS IN SQUAD: 10", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 120), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 6)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }

            // Row 7 shows the military maximum per squad at offset 140, with the same 1 to 10
            // range and the same rule that an out-of-range value draws no row.
            if (WM.maxArmySoldiers == 1)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 2)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 3)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 3", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 4)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 4", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 5)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 5", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 6)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 6", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 7)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 7", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 8)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 8", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 9)
            {
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 9", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxArmySoldiers == 10)
            {
                // The default maximum of 10 lands on this branch, so on first open row 7 reads 10.
                UIText maxArmySoldiers = new UIText("MAX MILITARY SOLDIERS IN SQUAD: 10", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 140), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 7)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }

            // Row 8, at offset 160. Only 1 and 2 are matched, which is the range the Enter handler
            // cycles through for this setting.
            if (WM.maxArmySoldiersSquads == 1)
            {
                UIText maxArmySoldiersSquads = new UIText("MAX MILITARY SOLDIERS SQUADS: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 160), 0.5f);
                maxArmySoldiersSquads.Font = GTA.Font.Pricedown;
                maxArmySoldiersSquads.Outline = true;
                if (WM.selectedButton == 8)
                {
                    maxArmySoldiersSquads.Color = Color.White;
                }
                else
                {
                    maxArmySoldiersSquads.Color = Color.Gray;
                }
                maxArmySoldiersSquads.Draw();
            }
            else if (WM.maxArmySoldiersSquads == 2)
            {
                UIText maxArmySoldiersSquads = new UIText("MAX MILITARY SOLDIERS SQUADS: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 160), 0.5f);
                maxArmySoldiersSquads.Font = GTA.Font.Pricedown;
                maxArmySoldiersSquads.Outline = true;
                if (WM.selectedButton == 8)
                {
                    maxArmySoldiersSquads.Color = Color.White;
                }
                else
                {
                    maxArmySoldiersSquads.Color = Color.Gray;
                }
                maxArmySoldiersSquads.Draw();
            }


            // Row 9 shows the bandit minimum at offset 180. The local variable names repeat those
            // of the military rows, but the text and the selection index (9) belong to the bandit
            // setting.
            if (WM.minBanditSoldiers == 1)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 2)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 3)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 3", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 4)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 4", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 5)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 5", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 6)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 6", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 7)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 7", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 8)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 8", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 9)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 9", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }
            else if (WM.minBanditSoldiers == 10)
            {
                UIText minArmySoldiers = new UIText("MIN TERRORISTS SOLDIERS IN SQUAD: 10", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 180), 0.5f);
                minArmySoldiers.Font = GTA.Font.Pricedown;
                minArmySoldiers.Outline = true;
                if (WM.selectedButton == 9)
                {
                    minArmySoldiers.Color = Color.White;
                }
                else
                {
                    minArmySoldiers.Color = Color.Gray;
                }
                minArmySoldiers.Draw();
            }


            // Row 10 shows the bandit maximum at offset 200, again covering 1 to 10.
            if (WM.maxBanditSoldiers == 1)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 2)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 3)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 3", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 4)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 4", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 5)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 5", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 6)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 6", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 7)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 7", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 8)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 8", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 9)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 9", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }
            else if (WM.maxBanditSoldiers == 10)
            {
                UIText maxArmySoldiers = new UIText("MAX TERRORISTS SOLDIERS IN SQUAD: 10", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 200), 0.5f);
                maxArmySoldiers.Font = GTA.Font.Pricedown;
                maxArmySoldiers.Outline = true;
                if (WM.selectedButton == 10)
                {
                    maxArmySoldiers.Color = Color.White;
                }
                else
                {
                    maxArmySoldiers.Color = Color.Gray;
                }
                maxArmySoldiers.Draw();
            }

            // Row 11, at offset 220, shows the bandit squad count, limited to 1 or 2 like row 8.
            if (WM.maxBanditSoldiersSquads == 1)
            {
                UIText maxBanditSoldiersSquads = new UIText("MAX TERRORISTS SOLDIERS SQUADS: 1", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 220), 0.5f);
                maxBanditSoldiersSquads.Font = GTA.Font.Pricedown;
                maxBanditSoldiersSquads.Outline = true;
                if (WM.selectedButton == 11)
                {
                    maxBanditSoldiersSquads.Color = Color.White;
                }
                else
                {
                    maxBanditSoldiersSquads.Color = Color.Gray;
                }
                maxBanditSoldiersSquads.Draw();
            }
            else if (WM.maxBanditSoldiersSquads == 2)
            {
                UIText maxBanditSoldiersSquads = new UIText("MAX TERRORISTS SOLDIERS SQUADS: 2", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 220), 0.5f);
                maxBanditSoldiersSquads.Font = GTA.Font.Pricedown;
                maxBanditSoldiersSquads.Outline = true;
                if (WM.selectedButton == 11)
                {
                    maxBanditSoldiersSquads.Color = Color.White;
                }
                else
                {
                    maxBanditSoldiersSquads.Color = Color.Gray;
                }
                maxBanditSoldiersSquads.Draw();
            }


            // Row 12 shows a millisecond value as whole seconds; for example, the default 6000
            // reads as 6 SECONDS. Only exact thousands from 4000 to 20000 are matched, 17 cases in
            // all, so a value such as 6500 would draw nothing on this row.
            if (WM.minSpawnInterval == 4000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 4 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 5000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 5 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 6000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 6 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 7000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 7 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 8000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 8 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 9000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 9 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 10000)
            {
                // The 10000 branch: the same 1000-to-1-second conversion applies to every case in
                // this ladder.
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 10 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 11000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 11 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 12000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 12 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 13000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 13 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 14000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 14 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 15000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 15 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 16000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 16 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 17000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 17 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 18000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 18 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 19000)
            {
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 19 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }
            else if (WM.minSpawnInterval == 20000)
            {
                // 20000 is the ceiling of the cycle; Enter on row 12 takes it back to 4000.
                UIText minSpawnInterval = new UIText("MIN SPAWN INTERVAL: 20 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 240), 0.5f);
                minSpawnInterval.Font = GTA.Font.Pricedown;
                minSpawnInterval.Outline = true;
                if (WM.selectedButton == 12)
                {
                    minSpawnInterval.Color = Color.White;
                }
                else
                {
                    minSpawnInterval.Color = Color.Gray;
                }
                minSpawnInterval.Draw();
            }

            // Row 13 shows the maximum interval at offset 260, with the same 4000 to 20000 grid.
            // Its default of 12000 reads as 12 SECONDS.
            if (WM.maxSpawnInterval == 4000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 4 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 5000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 5 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 6000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 6 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 7000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 7 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 8000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 8 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 9000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 9 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 10000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 10 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 11000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 11 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 12000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 12 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 13000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 13 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 14000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 14 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 15000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 15 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 16000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 16 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 17000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 17 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 18000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 18 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 19000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 19 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }
            else if (WM.maxSpawnInterval == 20000)
            {
                UIText maxSpawnInterval = new UIText("MAX SPAWN INTERVAL: 20 SECONDS", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 260), 0.5f);
                maxSpawnInterval.Font = GTA.Font.Pricedown;
                maxSpawnInterval.Outline = true;
                if (WM.selectedButton == 13)
                {
                    maxSpawnInterval.Color = Color.White;
                }
                else
                {
                    maxSpawnInterval.Color = Color.Gray;
                }
                maxSpawnInterval.Draw();
            }

            // Row 14, the last, at offset 280. Inside each branch, the local UIText named
            // optimizedSpawnMode hides the static flag of the same name, so the property
            // assignments there act on the text object. Only the conditions read the flag.
            if (optimizedSpawnMode == true)
            {
                // Because the flag defaults to true, this DISABLE label is the one seen on first
                // open.
                UIText optimizedSpawnMode = new UIText("DISABLE OPTIMIZED SPAWN MODE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 280), 0.5f);
                optimizedSpawnMode.Font = GTA.Font.Pricedown;
                optimizedSpawnMode.Outline = true;
                if (WM.selectedButton == 14)
                {
                    optimizedSpawnMode.Color = Color.White;
                }
                else
                {
                    optimizedSpawnMode.Color = Color.Gray;
                }
                optimizedSpawnMode.Draw();
            }
            else if (optimizedSpawnMode == false)
            {
                // Shown after row 14 has been toggled off. The label then offers to turn the mode
                // back on.
                UIText optimizedSpawnMode = new UIText("ENABLE OPTIMIZED SPAWN MODE", new Point(UI.WIDTH / 2, UI.HEIGHT / 2 + 280), 0.5f);
                optimizedSpawnMode.Font = GTA.Font.Pricedown;
                optimizedSpawnMode.Outline = true;
                if (WM.selectedButton == 14)
                {
                    optimizedSpawnMode.Color = Color.White;
                }
                else
                {
                    optimizedSpawnMode.Color = Color.Gray;
                }
                optimizedSpawnMode.Draw();
            }
        }
        #endregion
    }

    /// <summary>
    /// Gates both drawing and every navigation and Enter action. In this class it is set false only
    /// after row 5 starts a scenario, which closes the menu.
    /// </summary>
    public static bool displayMenuUi = false;
    /// <summary>
    /// 1-based index of the highlighted row. The Up and Down guards keep it between 1 and 14, which
    /// matches the fourteen rows drawn and the fourteen Enter branches.
    /// </summary>
    public static int selectedButton = 1;

    static public Ped sounds1 = null;
    static public Ped sounds2 = null;
    static public long soundsTimer = 0;
    static public long sounds2Timer = 0;

    /// <summary>
    /// Read every tick, while the mode is off, to choose between an amplitude of 0.0 and 1.0. Row 4
    /// flips it.
    /// </summary>
    public static bool disableCameraExplosionShake = false;

    /// <summary>
    /// Handles every key press. F6 opens a separate menu through WM_menu_ui's flags; Up and Down
    /// move the selection; Enter applies the action of the selected row. Each Enter branch tests
    /// the key, the row and displayMenuUi together, and selectedButton has a single value, so at
    /// most one branch runs per press.
    /// </summary>
    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // F6 acts only while WM_menu_ui.canDrawMenu is true. Since the branch clears that flag,
        // further F6 presses are ignored here until it becomes true again.
        if (e.KeyCode == Keys.F6 && WM_menu_ui.canDrawMenu)
        {
            // Player control is set from the current drawMenu state: if it was already true,
            // control is handed back; otherwise control is taken away. In both cases drawMenu is
            // then forced true.
            if (WM_menu_ui.drawMenu == true)
            {
                Game.Player.CanControlCharacter = true;
            }
            else
            {
                Game.Player.CanControlCharacter = false;
            }
            WM_menu_ui.drawMenu = true;
            WM_menu_ui.canDrawMenu = false;
        }
        // Up moves toward row 1 and stops there without wrapping. It works only while the menu is
        // shown.
        if (e.KeyCode == Keys.Up)
        {
            if (displayMenuUi && selectedButton != 1)
            {
                selectedButton--;
            }
        }
        // Down stops at row 14, the last row drawn, so the selection cannot go past the list.
        if (e.KeyCode == Keys.Down)
        {
            if (displayMenuUi && selectedButton != 14)
            {
                selectedButton++;
            }
        }
        // Row 1 flips the mode. The branches below then set up or tear down the world to match the
        // new value.
        if (e.KeyCode == Keys.Enter && selectedButton == 1 && displayMenuUi)
        {
            modEnabled = !modEnabled;

            // Enabling path. It clears the wanted state, blocks ambient spawning and scripted
            // events, and then deletes whatever peds and vehicles already exist, so the map starts
            // empty.
            if (modEnabled)
            {
                UI.Notify("Warfare mode ~g~enabled");
                Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0); // исправляет мод врагов
                // Zeroes the wanted level the player already holds, in addition to the cap set on
                // the line above.
                Game.Player.WantedLevel = 0;

                // world стало пустым
                Function.Call(Hash.ADD_SCENARIO_BLOCKING_AREA, -10000.0f, -10000.0f, -1000.0f, 10000.0f, 10000.0f, 1000.0f, 0, 1, 1, 1);
                // Together with the scenario blocking area added just above, which spans x and y
                // from -10000 to 10000 and z from -1000 to 1000, these flags stop random cops,
                // boats, trains and garbage trucks from being generated.
                Function.Call(Hash.SET_CREATE_RANDOM_COPS, false);
                Function.Call(Hash.SET_RANDOM_BOATS, false);
                Function.Call(Hash.SET_RANDOM_TRAINS, false);
                Function.Call(Hash.SET_GARBAGE_TRUCKS, false);
                // Removes trains that already exist. The flag above only stops new ones.
                Function.Call(Hash.DELETE_ALL_TRAINS);
                // A population budget of 0 for peds and vehicles stops ambient spawning from
                // refilling the map after the deletions below. The same two budgets are written
                // again a few lines down with the same value.
                Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);
                Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
                // Turns off distant traffic, parked cars and the distant vehicle lights, so the
                // emptied map does not show far-off vehicles.
                Function.Call(Hash.SET_DISTANT_CARS_ENABLED, false);
                Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, 0);
                Function.Call(Hash._DISPLAY_DISTANT_VEHICLES, false);
                Function.Call(Hash._DISABLE_VEHICLE_DISTANTLIGHTS, true);
                Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 0);
                Function.Call(Hash.SET_PED_POPULATION_BUDGET, 0);
                // These three density multipliers and the two calls after the alarm lines act only
                // on the frame in which they are made. The lasting suppression comes from the
                // budgets and flags set above.
                Function.Call(Hash.SET_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0.0f);
                Function.Call(Hash.SET_RANDOM_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0.0f);
                Function.Call(Hash.SET_PARKED_VEHICLE_DENSITY_MULTIPLIER_THIS_FRAME, 0.0f);
                // Silences the prison alarm set. The following calls end every running instance of
                // each named game script, which stops those scripted events while the mode is on.
                Function.Call(Hash.STOP_ALARM, "PRISON_ALARMS", true);
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prison");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_prisonerlift");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "am_prison");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_lossantosintl");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "re_armybase");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome");
                Function.Call(Hash.TERMINATE_ALL_SCRIPTS_WITH_THIS_NAME, "golf_ai_foursome_putting");
                Function.Call(Hash.SET_DISABLE_HIGH_SPEED_CRASH_OFF_ROAD_DEFORMATION_THIS_UPDATE);
                Function.Call(Hash.SET_DISABLE_RANDOM_TRAINS_THIS_FRAME);

                // Takes a snapshot of all peds and deletes every one except the player's
                // character, so pre-existing civilians and police are gone when the mode starts.
                Ped[] allPeds = World.GetAllPeds();

                if (allPeds.Count() > 0)
                {
                    foreach (Ped ped in allPeds)
                    {
                        if (ped != Game.Player.Character) ped.Delete();
                    }
                }

                // Deletes every vehicle except the one the player is sitting in. On foot,
                // CurrentVehicle yields no vehicle, so the comparison never matches and all
                // vehicles are removed.
                Vehicle[] allVehicles = World.GetAllVehicles();

                if (allVehicles.Count() > 0)
                {
                    foreach (Vehicle vehicle in allVehicles)
                    {
                        if (vehicle != Game.Player.Character.CurrentVehicle) vehicle.Delete();
                    }
                }
            }
            else
            {
                // Disabling path. It reverses the spawning restrictions, although the peds and
                // vehicles deleted on enable are not recreated.
                UI.Notify("Warfare mode ~r~disabled");

                Function.Call(Hash.SET_MAX_WANTED_LEVEL, 5); // исправляет мод врагов        
                // Removes every scenario blocking area, including the world-sized one added when
                // the mode was enabled.
                Function.Call(Hash.REMOVE_SCENARIO_BLOCKING_AREAS);
                Function.Call(Hash.SET_CREATE_RANDOM_COPS, true);
                Function.Call(Hash.SET_RANDOM_BOATS, true);
                Function.Call(Hash.SET_RANDOM_TRAINS, true);
                Function.Call(Hash.SET_GARBAGE_TRUCKS, true);
                // Sets the ped and vehicle budgets to 3, the value this code restores on exit, so
                // ambient population can build up again.
                Function.Call(Hash.SET_PED_POPULATION_BUDGET, 3);
                Function.Call(Hash.SET_VEHICLE_POPULATION_BUDGET, 3);
                // Reactivates vehicle generators, and the calls after it turn distant traffic,
                // parked vehicles (-1) and distant lights back on.
                Function.Call(Hash.SET_ALL_VEHICLE_GENERATORS_ACTIVE);
                Function.Call(Hash.SET_DISTANT_CARS_ENABLED, true);
                Function.Call(Hash.SET_NUMBER_OF_PARKED_VEHICLES, -1);
                Function.Call(Hash._DISPLAY_DISTANT_VEHICLES, true);
                Function.Call(Hash._DISABLE_VEHICLE_DISTANTLIGHTS, false);
            }
        }
        // Row 2 flips the military's stance toward the player and notifies the result. The tick
        // handler applies the new relationship on its next run, but only while the mode is on.
        if (e.KeyCode == Keys.Enter && selectedButton == 2 && displayMenuUi)
        {
            armyIsEnemyForPlayer = !armyIsEnemyForPlayer;
            if (armyIsEnemyForPlayer)
            {
                UI.Notify("Military is ~r~enemy ~w~for player");
            }
            else
            {
                UI.Notify("Military is ~g~friendly ~w~for player");
            }
        }
        // Row 3 does the same for the bandit group, which starts out hostile.
        if (e.KeyCode == Keys.Enter && selectedButton == 3 && displayMenuUi)
        {
            banditsIsEnemyForPlayer = !banditsIsEnemyForPlayer;
            if (banditsIsEnemyForPlayer)
            {
                UI.Notify("Terrorists is ~r~enemy ~w~for player");
            }
            else
            {
                UI.Notify("Terrorist is ~g~friendly ~w~for player");
            }
        }
        // Row 4 flips the shake flag. The amplitude changes on the next tick only if the mode is
        // off, since the tick handler writes it only then.
        if (e.KeyCode == Keys.Enter && selectedButton == 4 && displayMenuUi)
        {
            disableCameraExplosionShake = !disableCameraExplosionShake;
            if (disableCameraExplosionShake)
            {
                UI.Notify("Camera shake ~r~disabled");
            }
            else
            {
                UI.Notify("Camera shake ~g~enabled");
            }
        }
        // Row 5 requires the mode to be on; otherwise it only shows a hint. The 1250 ms wait
        // outlasts the 750 ms fade, so the screen is fully dark before becomeInRandomScenario is
        // set and the menu is closed. The wait happens inside the key handler, so the script's own
        // processing is paused for that time.
        if (e.KeyCode == Keys.Enter && selectedButton == 5 && displayMenuUi)
        {
            if (modEnabled)
            {
                UI.Notify("Randomized ~g~scenario");
                Game.FadeScreenOut(750);
                Script.Wait(1250);
                becomeInRandomScenario = true;
                displayMenuUi = false;
            }
            else
            {
                UI.Notify("To become in random scenario, you first need enable warfare mode");
            }
        }
        // Row 6 cycles the military minimum through 1 to 10; for example, 3 becomes 4, and 10
        // wraps to 1. It moves independently of the maximum on row 7.
        if (e.KeyCode == Keys.Enter && selectedButton == 6 && displayMenuUi)
        {
            if (minArmySoldiers != 10)
            {
                minArmySoldiers++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                minArmySoldiers = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 7 cycles the military maximum the same way. The default of 10 wraps to 1 on the
        // first press.
        if (e.KeyCode == Keys.Enter && selectedButton == 7 && displayMenuUi)
        {
            if (maxArmySoldiers != 10)
            {
                maxArmySoldiers++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                maxArmySoldiers = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 8 alternates the military squad count between 1 and 2: from the default 2, a press
        // gives 1, and the next press gives 2.
        if (e.KeyCode == Keys.Enter && selectedButton == 8 && displayMenuUi)
        {
            if (maxArmySoldiersSquads != 2)
            {
                maxArmySoldiersSquads++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                maxArmySoldiersSquads = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 9 cycles the bandit minimum through 1 to 10, with the same wrap from 10 to 1 as row
        // 6.
        if (e.KeyCode == Keys.Enter && selectedButton == 9 && displayMenuUi)
        {
            if (minBanditSoldiers != 10)
            {
                minBanditSoldiers++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                minBanditSoldiers = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 10 cycles the bandit maximum through 1 to 10. Like row 7, its default of 10 wraps to
        // 1 on the first press.
        if (e.KeyCode == Keys.Enter && selectedButton == 10 && displayMenuUi)
        {
            if (maxBanditSoldiers != 10)
            {
                maxBanditSoldiers++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                maxBanditSoldiers = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 11 alternates the bandit squad count between 1 and 2.
        if (e.KeyCode == Keys.Enter && selectedButton == 11 && displayMenuUi)
        {
            if (maxBanditSoldiersSquads != 2)
            {
                maxBanditSoldiersSquads++;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                maxBanditSoldiersSquads = 1;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 12 steps the minimum interval up by 1000 ms and wraps from 20000 back to 4000; for
        // example, 6000 becomes 7000. The wrap fires only on exactly 20000, so the value has to
        // stay on the 1000 ms grid that starts at 4000, which the default 6000 does.
        if (e.KeyCode == Keys.Enter && selectedButton == 12 && displayMenuUi)
        {
            if (minSpawnInterval != 20000)
            {
                minSpawnInterval += 1000;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                minSpawnInterval = 4000;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 13 steps the maximum interval with the same grid and wrap. From the default 12000,
        // eight presses reach 20000, and the ninth returns to 4000.
        if (e.KeyCode == Keys.Enter && selectedButton == 13 && displayMenuUi)
        {
            if (maxSpawnInterval != 20000)
            {
                maxSpawnInterval += 1000;
                UI.Notify("Settings ~g~changed");
            }
            else
            {
                maxSpawnInterval = 4000;
                UI.Notify("Settings ~g~changed");
            }
        }
        // Row 14 flips the optimized spawn flag. The notice reports the new state, while the row's
        // label then offers the opposite action.
        if (e.KeyCode == Keys.Enter && selectedButton == 14 && displayMenuUi)
        {
            optimizedSpawnMode = !optimizedSpawnMode;

            if (optimizedSpawnMode == false)
            {
                UI.Notify("Optimized spawn ~r~disabled");
            }
            else
            {
                UI.Notify("Optimized spawn ~g~enabled");
            }
        }
    }

    static public bool randomMissionStarted = false;
    static public bool createRandomMission = false;

    /// <summary>
    /// Static initializers run once, when the WM type is first initialized, so these group ids
    /// exist before the tick handler uses armyGroup and banditsGroup. Each call registers a group
    /// under the given name and stores the returned int.
    /// </summary>
    static public int armyGroup = World.AddRelationshipGroup("military");
    static public int banditsGroup = World.AddRelationshipGroup("bandits");
    static public int playerGroup = World.AddRelationshipGroup("player");

    /// <summary>
    /// Set true by row 5 after the fade, provided the mode is on. This class does not read it.
    /// </summary>
    static public bool becomeInRandomScenario = false;

    /// <summary>
    /// Starts false so the advice notices appear the first time the menu is drawn.
    /// </summary>
    static public bool optimizeInfoShowed = false;

    /// <summary>
    /// Default of 3 to 10 soldiers per military squad. Rows 6 and 7 show these values, and rows 6
    /// to 8 of the key handler cycle them.
    /// </summary>
    static public int minArmySoldiers = 3;
    static public int maxArmySoldiers = 10;
    /// <summary>
    /// At most 2 squads. The menu and the cycle both treat 1 and 2 as the only valid values.
    /// </summary>
    static public int maxArmySoldiersSquads = 2;

    /// <summary>
    /// The bandit defaults mirror the military ones: 3 to 10 soldiers and up to 2 squads.
    /// </summary>
    static public int minBanditSoldiers = 3;
    static public int maxBanditSoldiers = 10;
    static public int maxBanditSoldiersSquads = 2;

    /// <summary>
    /// Defaults of 6000 and 12000 ms, both on the 1000 ms grid that the menu ladders and the row 12
    /// and 13 cycles depend on.
    /// </summary>
    static public int minSpawnInterval = 6000;
    static public int maxSpawnInterval = 12000;

    /// <summary>
    /// True by default, so row 14 first offers to disable optimized spawning.
    /// </summary>
    static public bool optimizedSpawnMode = true;
    static public string optimizedSpawnModeText = "ENABLED";

    static public bool enableOtherEvents = true;

    static public bool isAnyOtherEventActive = false;
}
