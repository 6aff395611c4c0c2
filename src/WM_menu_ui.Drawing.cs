/*
 * Draws the mod's full-screen menus and its small tools list, and keeps some game state in step
 * with the mod, on every game tick. DrawMenus is the Tick handler registered in the constructor,
 * so every block here runs once per frame and an element stays visible only while it keeps being
 * drawn. The drawMenu, drawOptions, drawPlay, drawSquad, drawMatch and drawMenuTools flags choose
 * which screens appear, and the selected* index fields choose what is highlighted; all of these
 * are set outside this method. Besides drawing, the method refreshes the YES/NOT labels, advances
 * the playing-time counter, applies matchmaking level-ups and issues the natives that quiet police
 * and random events while WM.modEnabled is true. Blocks run in source order, so a later screen's
 * full-screen backdrop covers anything drawn earlier in the same tick.
 */
using GTA;
using GTA.Math;
using GTA.Native;
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class WM_menu_ui : Script
{
    /// <summary>
    /// The sender and event arguments are not used. Every element is a new UIRectangle or UIText
    /// that is drawn at once, and each position is a fixed pixel value. Moving one box therefore
    /// means moving its highlight rectangle and its label by the same amount, or the highlight and
    /// text will drift off the box.
    /// </summary>
    private void DrawMenus(object sender, EventArgs e)
    {
        // Main menu screen. Everything in this block depends only on drawMenu. The YES/NOT values
        // it prints come from text fields that are refreshed further down, after the drawing.
        if (drawMenu == true)
        {
            // These cursor natives are frame-scoped by name, so they are called on every tick a
            // menu is visible. Once every menu flag is false they are no longer called and the
            // cursor is no longer requested. The squad, match and tools screens repeat the same
            // pair for the same reason.
            Function.Call(Hash.SHOW_CURSOR_THIS_FRAME);
            Function.Call(Hash.SET_MOUSE_CURSOR_THIS_FRAME, true);

            // background
            new UIRectangle(new Point(0, 0), new Size(9999, 9999), Color.FromArgb(255, 70, 70, 70)).Draw();

            // logo and info
            new UIText("WM", new Point(10, -10), 2f, Color.Green, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Logo block. The large title at y -10 starts slightly above the top edge. The smaller
            // credit text and the BETA tag are placed beside and below it.
            new UIText("MADE BY RENBENIX", new Point(93, 3), 0.5f, Color.DarkGray, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // The BETA tag at (55, 55) sits under the large title, and its 0.6 scale sets it apart
            // from the 0.5 credit line.
            new UIText("BETA", new Point(55, 55), 0.6f, Color.Yellow, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // buttons
            // play button
            new UIRectangle(new Point(10, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Highlight rule for the three bottom buttons. When selected equals a button's index,
            // the whole 200x50 button is painted white over its gray base. Otherwise only a 5 px
            // white strip at the button's left edge is drawn. Any value of selected other than 1,
            // 2 or 3 leaves all three buttons showing just the strip.
            if (selected == 1)
            {
                new UIRectangle(new Point(10, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(10, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            // Labels sit 7 px right of and 6 px below each button's corner, so (10, 660) gets its
            // text at (17, 666). Buttons are 200 wide with 10 px gaps, which puts them at x 10,
            // 220 and 430.
            new UIText("PLAY", new Point(17, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // options button
            new UIRectangle(new Point(220, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Index 2 is the settings button. The options sub-list drawn further down shares this
            // button's x of 220 and stacks upward from it.
            if (selected == 2)
            {
                new UIRectangle(new Point(220, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(220, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            // The label follows the same 7 px / 6 px offset, here from (220, 660) to (227, 666).
            new UIText("SETTINGS", new Point(227, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // exit button
            new UIRectangle(new Point(430, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Index 3 is the exit button, the rightmost of the row. The three buttons together end
            // at x 630, and the row's bottom edge is at y 710.
            if (selected == 3)
            {
                new UIRectangle(new Point(430, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(430, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            // The last label uses the same offset from (430, 660), giving (437, 666).
            new UIText("EXIT", new Point(437, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // CurrentInfo
            new UIRectangle(new Point(1070, 10), new Size(200, 400), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            // The dark top and bottom bands are inset 1 px inside the 200x400 gray panel. The
            // bottom band starts at y 399 and is 10 high, so it ends at 409, one pixel above the
            // panel's bottom edge at 410. The panel spans x 1070 to 1270.
            new UIRectangle(new Point(1071, 11), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // up background
            new UIRectangle(new Point(1071, 399), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // down background

            // Panel text follows a fixed grid. A 0.6-scale heading is followed by a 0.4-scale
            // value 18 px lower, and each heading sits 30 px below the previous one (53, 83, ...).
            // Headings are 8 px in from the panel edge and values 9 px in.
            new UIText("STATS", new Point(1079, 23), 0.7f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("COUNT OF BECOMES", new Point(1078, 53), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Concatenating with the empty string turns the count into text. The value shown is
            // whatever randomBecomesCount holds on this tick.
            new UIText("" + randomBecomesCount + " SCENARIOS", new Point(1079, 71), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("PLAYING TIME", new Point(1078, 83), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Shows the two counters that the playing-time block below advances. For example,
            // hours 2 and minutes 5 print as "2 HOURS 5 MINUTES".
            new UIText("" + playingTimeHours + " HOURS " + playingTimeMinutes + " MINUTES", new Point(1079, 101), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // NewInfo
            new UIRectangle(new Point(430, 10), new Size(630, 400), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            // The news panel spans x 430 to 1060, which leaves a 10 px gap before the stats panel
            // at 1070. Its bands use the same 1 px inset, here 628 wide instead of 198.
            new UIRectangle(new Point(431, 11), new Size(628, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // up background
            new UIRectangle(new Point(431, 399), new Size(628, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // down background

            // News entries use the same 30 px heading grid as the stats panel, running from y 53
            // to 323. One more entry would put its heading at 353 and its text at 371, which is
            // still above the bottom band at 399.
            new UIText("NEWS AND UPDATES", new Point(438, 23), 0.7f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Each entry is a heading and a one-line body. The body is a single UIText, so long
            // bodies are not wrapped by this code.
            new UIText("BETA RELEASE", new Point(438, 53), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Body texts are at 0.4 scale, 18 px under their heading, and all start at x 438, 8 px
            // inside the panel.
            new UIText("CURRENTLY WARFARE MODE IS RELEASED AS BETA VERSION AND THANK YOU FOR PLAYING", new Point(438, 71), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("UI MENU", new Point(438, 83), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("NEW UI MENU IN WARFARE MODE DO YOU LIKE IT?", new Point(438, 101), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // This entry and the later OPTIMIZATION entry are separate headings, each given its
            // own 30 px slot.
            new UIText("OPTIMIZATION PROBLEM", new Point(438, 113), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("AT THE MOMENT THE GAME MAY CRASH NOT LOOKING AT THE FACT THAT I TRIED TO FIX IT IN PAST UPDATES", new Point(438, 131), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("SETTINGS", new Point(438, 143), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("SOME SETTING OPTIONS IS REMOVED BECAUSE IT IS NOT NEED", new Point(438, 161), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("SQUAD CREATOR", new Point(438, 173), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("THANK FIELDHAWK7 AND GREYRANGER FOR IDEA", new Point(438, 191), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("CALLING SUPPORT", new Point(438, 203), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // This body describes the B-key tools overlay drawn at the end of this method.
            new UIText("NOW YOU CAN CALL AIR OR LAND SUPPORT BY PRESSING B AND IF YOU NEED SUPPLIES YOU CAN CALL AIRDROP", new Point(438, 221), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("RANDOM SCENARIO", new Point(438, 233), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("YOU CAN FIND SCENARIO WITH SPAWNING IN TITAN AND JUMPING WITH PARACHUTE", new Point(438, 251), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("SCENARIO SELECTOR", new Point(438, 263), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // This body refers to the scenarioSelector category of the tools overlay further down.
            new UIText("IN NEW WARFARE MODE TOOLS MENU YOU CAN FIND SCENARIO SELECTOR TO START SCENARIOS FROM RANDOM SCENARIO", new Point(438, 281), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("OPTIMIZATION", new Point(438, 293), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("CURRENTLY OPTIMIZATION IS AGAIN FIXED AND GAME CRASH PERCENT IS DECREASED", new Point(438, 311), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("ZONE CONTROL", new Point(438, 323), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // This is the last entry, with its heading at y 323 and body at 341.
            new UIText("ALREADY MATCHMAKING IS AVAILABLE FOR PLAYING AND FIRST GAMEMODE IN IT IS ZONE CONTROL", new Point(438, 341), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // options button list
            if (drawOptions == true)
            {
                // OptimizedSpawn
                new UIRectangle(new Point(220, 609), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon
                if (selectedOptions == 1)
                {
                    // Options sub-list rows stack upward from the settings button. Each row is
                    // 250x50 and starts 51 px above the previous one (660, 609, 558), leaving a 1
                    // px gap. selectedOptions 1 whitens this row and 2 whitens the camera shake
                    // row.
                    new UIRectangle(new Point(220, 609), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    // A non-selected row is repainted the same gray as its base, so only the
                    // selected row changes colour. A 250-wide row is wider than the 200-wide
                    // settings button beneath it.
                    new UIRectangle(new Point(220, 609), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                // The name sits at the row's left with the usual 7 px / 6 px offset, and the value
                // text sits at x 427, near the right end of the 220 to 470 row.
                new UIText("OPTIMIZED SPAWN", new Point(227, 615), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
                // optimizedSpawnModeText is set further down from WM.optimizedSpawnMode. The frame
                // therefore shows the value written on the last tick on which drawMenu was true.
                // On the first tick the menu opens, it shows whatever the field already held.
                new UIText("" + optimizedSpawnModeText + "", new Point(427, 615), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }

            // Camera stuff
            if (drawOptions == true)
            {
                // Camera shake
                new UIRectangle(new Point(220, 558), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon
                if (selectedOptions == 2)
                {
                    // The camera shake row sits at y 558, one step above the spawn row. It is
                    // drawn in a separate block guarded by the same drawOptions flag.
                    new UIRectangle(new Point(220, 558), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    new UIRectangle(new Point(220, 558), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                new UIText("CAMERA SHAKE", new Point(227, 564), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
                // optimizedCameraShakeText is the inverse of its source:
                // WM.disableCameraExplosionShake true is shown as NOT, and false as YES.
                new UIText("" + optimizedCameraShakeText + "", new Point(427, 564), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }

            // play button list
            if (drawPlay == true)
            {
                // WarfareMode
                new UIRectangle(new Point(10, 609), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon
                if (selectedPlay == 1)
                {
                    // The play sub-list mirrors the options list above the play button at x 10.
                    // Its rows are at y 609, 558, 507 and 456 for selectedPlay values 1 to 4. Only
                    // the matching row turns white.
                    new UIRectangle(new Point(10, 609), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    // Unselected rows are redrawn in their base gray, as in the options list.
                    new UIRectangle(new Point(10, 609), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                new UIText("WARFARE MODE", new Point(17, 615), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
                // The value text sits at x 213, inside the 10 to 260 row. It is refreshed from
                // WM.modEnabled further down, so it also lags by a tick.
                new UIText("" + warfareModeText + "", new Point(213, 615), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }

            // random stuff
            if (drawPlay == true)
            {
                // Random scenario
                new UIRectangle(new Point(10, 558), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon
                if (selectedPlay == 2)
                {
                    // The random scenario row is index 2. Unlike the first row, it has no value
                    // text.
                    new UIRectangle(new Point(10, 558), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    new UIRectangle(new Point(10, 558), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                // Label only. Nothing in this method reads the row's state beyond the highlight.
                new UIText("RANDOM SCENARIO", new Point(17, 564), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }

            // Make squad
            if (drawPlay == true)
            {
                // Squad creator
                new UIRectangle(new Point(10, 507), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon Squad
                if (selectedPlay == 3)
                {
                    // The squad creator row is index 3, at y 507, one 51 px step above the random
                    // scenario row.
                    new UIRectangle(new Point(10, 507), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    new UIRectangle(new Point(10, 507), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                // This row names the screen that drawSquad shows further down.
                new UIText("SQUAD CREATOR", new Point(17, 513), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }

            // Matchmaking
            if (drawPlay == true)
            {
                // Matchmaking
                new UIRectangle(new Point(10, 456), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw();

                // selection icon Matchmaking
                if (selectedPlay == 4)
                {
                    // The matchmaking row is index 4 and the topmost, at y 456. Its top edge sits
                    // 204 px above the play button.
                    new UIRectangle(new Point(10, 456), new Size(250, 50), Color.White).Draw(); // selected icon
                }
                else
                {
                    new UIRectangle(new Point(10, 456), new Size(250, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // seletion icon
                }

                // This row names the screen that drawMatch shows further down.
                new UIText("MATCHMAKING", new Point(17, 462), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            }
        }

        // The label refresh runs after the drawing above, inside the same tick. Each label becomes
        // either YES or NOT. The refresh depends on drawMenu, so while the menu is closed the
        // labels keep their last values.
        if (drawMenu == true)
        {
            // DISPLAY
            // optimized Spawn
            if (WM.optimizedSpawnMode == true)
            {
                // YES when WM.optimizedSpawnMode is true.
                optimizedSpawnModeText = "YES";
            }
            else
            {
                optimizedSpawnModeText = "NOT";

            }

            // disable camera explosion shake
            if (WM.disableCameraExplosionShake == true)
            {
                // The mapping is inverted here: the disable flag being true makes the camera shake
                // label read NOT.
                optimizedCameraShakeText = "NOT";
            }
            else
            {
                optimizedCameraShakeText = "YES";

            }

            // play button if warfare mode is eqnabled
            if (WM.modEnabled == true)
            {
                // The warfare mode label follows WM.modEnabled directly.
                warfareModeText = "YES";
            }
            else
            {
                warfareModeText = "NOT";

            }
        }

        // The playing-time counter runs whenever WM.modEnabled is true, whether or not a menu is
        // shown. playingTimer holds a Game.GameTime deadline in milliseconds, and 0 means no
        // deadline has been set yet. It is not cleared when the mod is turned off, so if that
        // deadline has already passed when the mod is turned back on, a minute is counted on the
        // first tick.
        if (WM.modEnabled == true)
        {
            // When no deadline exists yet, it is armed 60000 ms ahead. The expiry checks below
            // then fail on this tick, because the new deadline lies in the future.
            if (playingTimer == 0)
            {
                playingTimer = Game.GameTime + 60000;
            }
            // Each expiry re-arms the deadline from the current game time rather than from the old
            // deadline, so consecutive counts are at least 60000 ms apart. For example, minutes at
            // 58 become 59 on one expiry. At the next expiry this test fails on 59, and the branch
            // below takes over.
            if (playingTimer != 0 && playingTimer <= Game.GameTime && playingTimeMinutes != 59)
            {
                // Re-arming comes before the counter update so that only one count is made per
                // expiry.
                playingTimer = Game.GameTime + 60000;
                playingTimeMinutes++;
            }
            else if (playingTimer != 0 && playingTimer <= Game.GameTime && playingTimeMinutes >= 59)
            {
                // Rollover at 59 minutes: minutes restart at 0 and hours increase by one, so 1 h
                // 59 min becomes 2 h 0 min.
                playingTimer = Game.GameTime + 60000;
                playingTimeMinutes = 0;
                playingTimeHours++;
            }
        }

        // Notification after loading saved stats and data
        if (drawLoadedDataNotification == true)
        {
            // The notification is requested once, and the flag is cleared right after so it is not
            // requested again on every tick. The 3000 and the colour are passed straight to
            // DrawWarningOnScreen.
            DrawWarningOnScreen("NOTIFICATION", "YOUR SAVED STATS AND OTHER DATA IN WARFARE MODE SUCCESSFULLY LOADED", 3000, Color.Yellow);
            drawLoadedDataNotification = false;
        }

        // Squad creator menu UI
        if (drawSquad == true)
        {
            // The squad creator screen draws its own full-screen backdrop. If drawMenu were also
            // true, this screen would cover the main menu drawn earlier in the tick.
            Function.Call(Hash.SHOW_CURSOR_THIS_FRAME);
            Function.Call(Hash.SET_MOUSE_CURSOR_THIS_FRAME, true);

            // background
            new UIRectangle(new Point(0, 0), new Size(9999, 9999), Color.FromArgb(255, 70, 70, 70)).Draw();

            // logo and info
            new UIText("SQUAD CREATOR", new Point(10, -10), 2f, Color.Orange, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // selections
            // Spawn Mode
            new UIText("DEPLOY TYPE", new Point(10, 111), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // The deploy type label at y 111 sits 24 px above its option boxes at y 135. The
            // members and move task rows repeat this 70 px step (111, 181, 251).
            new UIRectangle(new Point(10, 135), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Highlighting needs two indices. selectedSquadFromDown picks the active row, counted
            // from the bottom: 1 is the buttons, 2 move task, 3 members and 4 deploy type. The
            // row's own index then picks the box. A row keeps its stored choice, but that box is
            // only whitened while its row is the active one.
            if (selectedSquadSpawn == 1 && selectedSquadFromDown == 4)
            {
                new UIRectangle(new Point(10, 135), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            // Option boxes are 200 wide at x 10, 220, 430 and 640. Labels use the same 7 px / 6 px
            // offset as on the main menu.
            new UIText("NEAR", new Point(17, 141), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(220, 135), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // selectedSquadSpawn 2 is the TRUCK box. It is whitened only while the deploy type row
            // (4) is active.
            if (selectedSquadSpawn == 2 && selectedSquadFromDown == 4)
            {
                new UIRectangle(new Point(220, 135), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("TRUCK", new Point(227, 141), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(430, 135), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // selectedSquadSpawn 3 is the PARACHUTE box. This row has three boxes, so indices
            // above 3 whiten none of them.
            if (selectedSquadSpawn == 3 && selectedSquadFromDown == 4)
            {
                new UIRectangle(new Point(430, 135), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("PARACHUTE", new Point(437, 141), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Spawn Members
            new UIText("MEMBERS IN SQUAD", new Point(10, 181), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIRectangle(new Point(10, 205), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // In the members row, selectedSquadMembers 1 to 4 sit under the printed counts 2, 4, 6
            // and 8. The count shown in the info panel comes from selectedSquadMembersText, which
            // this method only reads.
            if (selectedSquadMembers == 1 && selectedSquadFromDown == 3)
            {
                new UIRectangle(new Point(10, 205), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("2", new Point(17, 211), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(220, 205), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedSquadMembers == 2 && selectedSquadFromDown == 3)
            {
                new UIRectangle(new Point(220, 205), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("4", new Point(227, 211), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(430, 205), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedSquadMembers == 3 && selectedSquadFromDown == 3)
            {
                new UIRectangle(new Point(430, 205), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("6", new Point(437, 211), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(640, 205), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Index 4 is the fourth box at x 640, ending at 840, well left of the info panel at
            // 1070.
            if (selectedSquadMembers == 4 && selectedSquadFromDown == 3)
            {
                new UIRectangle(new Point(640, 205), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("8", new Point(647, 211), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Squad Tasks
            new UIText("MOVE TASK", new Point(10, 251), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIRectangle(new Point(10, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // The move task row has two options, FOLLOW (1) and FOLLOW AND COVER (2), and is
            // active when selectedSquadFromDown is 2.
            if (selectedSquadMove == 1 && selectedSquadFromDown == 2)
            {
                new UIRectangle(new Point(10, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("FOLLOW", new Point(17, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(220, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedSquadMove == 2 && selectedSquadFromDown == 2)
            {
                new UIRectangle(new Point(220, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("FOLLOW AND COVER", new Point(227, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // back button
            new UIRectangle(new Point(10, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            // The back and deploy buttons share row 1 and are told apart by selectedSquad. Unlike
            // the option boxes, they show the 5 px strip when not highlighted, as the main menu
            // buttons do.
            if (selectedSquad == 1 && selectedSquadFromDown == 1)
            {
                new UIRectangle(new Point(10, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(10, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            new UIText("BACK", new Point(17, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // deploy button
            new UIRectangle(new Point(220, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            // selectedSquad 2 with row 1 active whitens the deploy button.
            if (selectedSquad == 2 && selectedSquadFromDown == 1)
            {
                new UIRectangle(new Point(220, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(220, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            new UIText("DEPLOY SQUAD", new Point(227, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // CurrentInfo
            new UIRectangle(new Point(1070, 10), new Size(200, 400), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            new UIRectangle(new Point(1071, 11), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // up background
            new UIRectangle(new Point(1071, 399), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // down background

            // The info panel reuses the stats panel's geometry and text grid, here printing the
            // three *Text fields, which this method never writes.
            new UIText("SQUAD INFORMATION", new Point(1079, 23), 0.7f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("DEPLOY TYPE", new Point(1078, 53), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("" + selectedSquadSpawnText + "", new Point(1079, 71), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("MEMBERS COUNT", new Point(1078, 83), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // SOLDIERS is appended after the member count text, so a count text of 4 prints "4
            // SOLDIERS".
            new UIText("" + selectedSquadMembersText + " SOLDIERS", new Point(1079, 101), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIText("MOVE TASK", new Point(1078, 113), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("" + selectedSquadMoveText + "", new Point(1079, 131), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
        }

        // Matchmaking menu
        if (drawMatch == true)
        {
            // The matchmaking screen, drawn after the squad screen, covers it with its own
            // backdrop if both flags are true.
            Function.Call(Hash.SHOW_CURSOR_THIS_FRAME);
            Function.Call(Hash.SET_MOUSE_CURSOR_THIS_FRAME, true);

            // background
            new UIRectangle(new Point(0, 0), new Size(9999, 9999), Color.FromArgb(255, 70, 70, 70)).Draw();

            // logo and info
            new UIText("MATCHMAKING", new Point(10, -10), 2f, Color.DarkBlue, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // selections
            // Map types
            new UIText("MAP", new Point(10, 111), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIRectangle(new Point(10, 135), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Same two-index scheme as the squad screen, using selectedMatchFromDown: 4 is map, 3
            // gamemode, 2 match time and 1 the buttons. The map and gamemode rows each have a
            // single option, index 1.
            if (selectedMatchMap == 1 && selectedMatchFromDown == 4)
            {
                new UIRectangle(new Point(10, 135), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("RANDOM", new Point(17, 141), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Game modes
            new UIText("GAMEMODE", new Point(10, 181), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIRectangle(new Point(10, 205), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // ZONE CONTROL is whitened only when selectedMatchMode is 1 and the gamemode row is
            // active.
            if (selectedMatchMode == 1 && selectedMatchFromDown == 3)
            {
                new UIRectangle(new Point(10, 205), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("ZONE CONTROL", new Point(17, 211), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Match times
            new UIText("MATCH TIME", new Point(10, 251), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIRectangle(new Point(10, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            // Match time indices 1 to 4 correspond to the boxes labelled 1 to 4 minutes, at x 10,
            // 220, 430 and 640.
            if (selectedMatchTime == 1 && selectedMatchFromDown == 2)
            {
                new UIRectangle(new Point(10, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("1 MINUTES", new Point(17, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(220, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedMatchTime == 2 && selectedMatchFromDown == 2)
            {
                new UIRectangle(new Point(220, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("2 MINUTES", new Point(227, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(430, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedMatchTime == 3 && selectedMatchFromDown == 2)
            {
                new UIRectangle(new Point(430, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("3 MINUTES", new Point(437, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            new UIRectangle(new Point(640, 275), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw();
            if (selectedMatchTime == 4 && selectedMatchFromDown == 2)
            {
                new UIRectangle(new Point(640, 275), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            new UIText("4 MINUTES", new Point(647, 281), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // back button
            new UIRectangle(new Point(10, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            // The back and start buttons follow the same strip-or-fill rule as the squad screen's
            // buttons, keyed on selectedMatch.
            if (selectedMatch == 1 && selectedMatchFromDown == 1)
            {
                new UIRectangle(new Point(10, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(10, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            new UIText("BACK", new Point(17, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // play button
            new UIRectangle(new Point(220, 660), new Size(200, 50), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            if (selectedMatch == 2 && selectedMatchFromDown == 1)
            {
                new UIRectangle(new Point(220, 660), new Size(200, 50), Color.White).Draw(); // selected icon
            }
            else
            {
                new UIRectangle(new Point(220, 660), new Size(5, 50), Color.White).Draw(); // selected icon
            }
            new UIText("START MATCH", new Point(227, 666), 0.8f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // CurrentInfo
            new UIRectangle(new Point(1070, 10), new Size(200, 400), Color.FromArgb(255, 150, 150, 150)).Draw(); // background
            new UIRectangle(new Point(1071, 11), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // up background
            new UIRectangle(new Point(1071, 399), new Size(198, 10), Color.FromArgb(255, 70, 70, 70)).Draw(); // down background

            new UIText("STATS", new Point(1079, 23), 0.7f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("LEVEL", new Point(1078, 53), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Level and experience are drawn before the level-up step below, so a level gained on
            // this tick appears from the next frame.
            new UIText("" + matchmakingLevel + "", new Point(1079, 71), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("EXPERIENCE", new Point(1078, 83), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // Shows progress as "exp OF max", for example "40 OF 100".
            new UIText("" + matchmakingExp + " OF " + matchmakingExpMax + "", new Point(1079, 101), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("MATCHES WON", new Point(1078, 113), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            // The won and lost counts are only displayed here; nothing in this method changes
            // them.
            new UIText("" + matchmakingMatchesWon + " GAMES", new Point(1079, 131), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("MATCHES LOST", new Point(1078, 143), 0.6f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();
            new UIText("" + matchmakingMatchesLost + " GAMES", new Point(1079, 161), 0.4f, Color.White, GTA.Font.ChaletComprimeCologne, false, true, true).Draw();

            // Level-up runs only while the matchmaking screen is open, and at most once per tick.
            // Excess experience carries over and the threshold grows by 25: exp 130 with max 100
            // gives exp 30, max 125 and one more level. With exp 260, the first tick leaves 160 of
            // 125, and the next tick levels again to 35 of 150.
            if (matchmakingExp >= matchmakingExpMax)
            {
                if (matchmakingExp > matchmakingExpMax)
                {
                    matchmakingExp = matchmakingExp - matchmakingExpMax;
                }
                else
                {
                    // Reaching the threshold exactly resets experience to 0, which is the same
                    // result subtracting would give.
                    matchmakingExp = 0;
                }
                matchmakingExpMax = matchmakingExpMax + 25;
                // The level increase and threshold growth happen together, so each level needs 25
                // more experience than the one before.
                matchmakingLevel = matchmakingLevel + 1;
            }
        }

        // Warning features
        if (showWarningOnAnyScriptAbort == true)
        {
            // The warning is requested once, and showWarningOnAnyScriptAbort is cleared right
            // after so it is not requested on every tick. The flag is set outside this method.
            DrawWarningOnScreen("WARNING", "SOME SCRIPTS HAVE BEEN ABORTED YOU SHOULD RELOAD THEM VIA THE SCRIPT HOOK CONSOLE", 3000, Color.DarkRed);
            showWarningOnAnyScriptAbort = false;
        }

        // disbale things if warfare mode is enabled
        if (WM.modEnabled == true)
        {
            // yellow circles
            Function.Call(Hash.CLEAR_AREA_OF_COPS, -10000f, -10000f, -1000f, 10000f, 10000f, 1000f, 0, 1, 1, 1);
            // These natives are issued on every tick while WM.modEnabled is true, whether or not a
            // menu is open. Several of them are frame-scoped by name and would stop applying if
            // the calls stopped. The CLEAR_AREA_OF_COPS call just before this one covers a box
            // from -10000 to 10000 on x and y and from -1000 to 1000 on z.
            Function.Call(Hash.SET_RANDOM_EVENT_FLAG, false);
            Function.Call(Hash.SUPPRESS_RANDOM_EVENT_THIS_FRAME, false);
            Function.Call(Hash.SET_DISABLE_DISPATCH_INCAPACITATED_ACTIONS_THIS_FRAME, false);
            // Calls made by raw hash value pass through Function.Call just like the named ones.
            // The unchecked casts elsewhere let negative 64-bit literals convert to Hash.
            Function.Call((Hash)3097765567273685773L, false);
            Function.Call((Hash)8316584479950085245L);
            // The maximum wanted level is set to 0 here and again at the end of this group, on
            // every enabled tick.
            Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0);
            Function.Call(unchecked((Hash)(-3774545680351431447L)), 0);
            Function.Call(Hash.SET_POLICE_IGNORE_PLAYER, false);
            Function.Call(unchecked((Hash)(-3845688067632130049L)), 0);
            Function.Call(unchecked((Hash)(-606238161783359907L)), false);
            Function.Call(unchecked((Hash)(-3892927839064919134L)), true);
            Function.Call(unchecked((Hash)(-3774545680351431447L)), 0);
            Function.Call(Hash.SET_MAX_WANTED_LEVEL, 0);

            // Simple things
            Function.Call(Hash.SET_WANTED_LEVEL_MULTIPLIER, 0f);
            Function.Call(unchecked((Hash)(-5497991812566059053L)), 0f);
            Function.Call(unchecked((Hash)(-1520285072926450915L)), 0f);
            // The audio flag is set by name with the value true, on every enabled tick.
            Function.Call(Hash.SET_AUDIO_FLAG, "PRISON_ALARMS", true);

            // Map removing
            Function.Call(Hash.REMOVE_IPL, "re_prison");
            // These map placements are removed on every enabled tick. Nothing in this method
            // requests them again when the mod is turned off.
            Function.Call(Hash.REMOVE_IPL, "re_prisonerlift");
            Function.Call(Hash.REMOVE_IPL, "am_prison");
            Function.Call(Hash.REMOVE_IPL, "re_lossantosintl");
            Function.Call(Hash.REMOVE_IPL, "re_armybase");
            Function.Call(Hash.REMOVE_IPL, "golf_ai_foursome");
            Function.Call(Hash.REMOVE_IPL, "golf_ai_foursome_putting");

            // Disablings
            Function.Call(Hash.REMOVE_PTFX_FROM_ENTITY);
            // This call and REMOVE_PTFX_FROM_ENTITY just before it are repeated on every enabled
            // tick, like the rest of this group.
            Function.Call(Hash.STOP_GLOBAL_FIRE_EVENT);
        }

        // Menu tools things
        if (drawMenuTools == true)
        {
            // The tools overlay has no full-screen backdrop, so it draws over the live game view.
            // It still requests the cursor on every frame it is open.
            Function.Call(Hash.SHOW_CURSOR_THIS_FRAME);
            Function.Call(Hash.SET_MOUSE_CURSOR_THIS_FRAME, true);

            // Main tools (none)
            if (menuToolsCategory == "none")
            {
                // menuToolsCategory picks which list is drawn, by exact, case-sensitive string
                // comparison. A value that matches none of the six categories draws no rows.
                // Within a list, the row matching selectedMenuTools is white at full opacity, and
                // the other rows are gray at alpha 200.
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Air support
                UIContainer menuToolsAirSupportBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                // Rows are 250x30 at x 10, placed 35 px apart (y 10, 45, 80, 115), which leaves a
                // 5 px gap between them.
                menuToolsAirSupportBackground.Draw();

                // The text is centred (the first bool is true), placed at the box's midpoint and
                // raised 12 px. For this box that is x 10 + 250/2 = 135 and y 10 + 30/2 - 12 = 13.
                UIText menuToolsText1 = new UIText("AIR SUPPORT", new Point(menuToolsAirSupportBackground.Position.X + menuToolsAirSupportBackground.Size.Width / 2, menuToolsAirSupportBackground.Position.Y + menuToolsAirSupportBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();

                Color menuToolsBackgroundOnSelect2;
                if (selectedMenuTools == 2)
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(200, 150, 150, 150);
                }

                // Land support
                UIContainer menuToolsLandSupportBackground = new UIContainer(new Point(10, 45), new Size(250, 30), menuToolsBackgroundOnSelect2);
                menuToolsLandSupportBackground.Draw();

                // Same centring for the second row: x 135, y 45 + 15 - 12 = 48.
                UIText menuToolsText2 = new UIText("LAND SUPPORT", new Point(menuToolsLandSupportBackground.Position.X + menuToolsLandSupportBackground.Size.Width / 2, menuToolsLandSupportBackground.Position.Y + menuToolsLandSupportBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText2.Draw();

                Color menuToolsBackgroundOnSelect3;
                if (selectedMenuTools == 3)
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(200, 150, 150, 150);
                }

                // Airdrop
                UIContainer menuToolsAirdropBackground = new UIContainer(new Point(10, 80), new Size(250, 30), menuToolsBackgroundOnSelect3);
                menuToolsAirdropBackground.Draw();

                UIText menuToolsText3 = new UIText("AIRDROP", new Point(menuToolsAirdropBackground.Position.X + menuToolsAirdropBackground.Size.Width / 2, menuToolsAirdropBackground.Position.Y + menuToolsAirdropBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText3.Draw();

                Color menuToolsBackgroundOnSelect4;
                if (selectedMenuTools == 4)
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(200, 150, 150, 150);
                }

                // Other
                UIContainer menuToolsOtherBackground = new UIContainer(new Point(10, 115), new Size(250, 30), menuToolsBackgroundOnSelect4);
                menuToolsOtherBackground.Draw();

                // The top-level list has four rows, so a selectedMenuTools above 4 highlights none
                // of them.
                UIText menuToolsText4 = new UIText("OTHER", new Point(menuToolsOtherBackground.Position.X + menuToolsOtherBackground.Size.Width / 2, menuToolsOtherBackground.Position.Y + menuToolsOtherBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText4.Draw();
            }

            // Air support
            if (menuToolsCategory == "airSupport")
            {
                // The air support list has two rows. Values above 2 leave both gray.
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Strikeforce
                UIContainer menuToolsStrikeforceBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                menuToolsStrikeforceBackground.Draw();

                UIText menuToolsText1 = new UIText("CALL STRIKEFORCE", new Point(menuToolsStrikeforceBackground.Position.X + menuToolsStrikeforceBackground.Size.Width / 2, menuToolsStrikeforceBackground.Position.Y + menuToolsStrikeforceBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();

                Color menuToolsBackgroundOnSelect2;
                if (selectedMenuTools == 2)
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(200, 150, 150, 150);
                }

                // Attack Helicopter
                UIContainer menuToolsAttackHelicopterBackground = new UIContainer(new Point(10, 45), new Size(250, 30), menuToolsBackgroundOnSelect2);
                menuToolsAttackHelicopterBackground.Draw();

                UIText menuToolsText2 = new UIText("CALL ATTACK HELICOPTER", new Point(menuToolsAttackHelicopterBackground.Position.X + menuToolsAttackHelicopterBackground.Size.Width / 2, menuToolsAttackHelicopterBackground.Position.Y + menuToolsAttackHelicopterBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText2.Draw();
            }

            // Land support
            if (menuToolsCategory == "landSupport")
            {
                // The land support list has four rows at the same y positions as the top-level
                // list.
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Patrol SUV
                UIContainer menuToolsPatrolSUVBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                menuToolsPatrolSUVBackground.Draw();

                UIText menuToolsText1 = new UIText("CALL PATROL SUV", new Point(menuToolsPatrolSUVBackground.Position.X + menuToolsPatrolSUVBackground.Size.Width / 2, menuToolsPatrolSUVBackground.Position.Y + menuToolsPatrolSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();

                Color menuToolsBackgroundOnSelect2;
                if (selectedMenuTools == 2)
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(200, 150, 150, 150);
                }

                // APC
                UIContainer menuToolsAPCSUVBackground = new UIContainer(new Point(10, 45), new Size(250, 30), menuToolsBackgroundOnSelect2);
                menuToolsAPCSUVBackground.Draw();

                UIText menuToolsText2 = new UIText("CALL APC", new Point(menuToolsAPCSUVBackground.Position.X + menuToolsAPCSUVBackground.Size.Width / 2, menuToolsAPCSUVBackground.Position.Y + menuToolsAPCSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText2.Draw();

                Color menuToolsBackgroundOnSelect3;
                if (selectedMenuTools == 3)
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(200, 150, 150, 150);
                }

                // Truck
                UIContainer menuToolsTruckBackground = new UIContainer(new Point(10, 80), new Size(250, 30), menuToolsBackgroundOnSelect3);
                menuToolsTruckBackground.Draw();

                UIText menuToolsText3 = new UIText("CALL TRUCK", new Point(menuToolsTruckBackground.Position.X + menuToolsTruckBackground.Size.Width / 2, menuToolsTruckBackground.Position.Y + menuToolsTruckBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText3.Draw();

                Color menuToolsBackgroundOnSelect4;
                if (selectedMenuTools == 4)
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(200, 150, 150, 150);
                }

                // Tank
                UIContainer menuToolsTankBackground = new UIContainer(new Point(10, 115), new Size(250, 30), menuToolsBackgroundOnSelect4);
                menuToolsTankBackground.Draw();

                UIText menuToolsText4 = new UIText("CALL TANK", new Point(menuToolsTankBackground.Position.X + menuToolsTankBackground.Size.Width / 2, menuToolsTankBackground.Position.Y + menuToolsTankBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText4.Draw();
            }

            // Airdrop
            if (menuToolsCategory == "airdrop")
            {
                // The airdrop list has two rows, ammo (1) and weapons (2).
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Air Support Ammo Supplies
                UIContainer menuToolsAirSupportAmmosBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                menuToolsAirSupportAmmosBackground.Draw();

                UIText menuToolsText1 = new UIText("CALL AIRDROP WITH AMMO", new Point(menuToolsAirSupportAmmosBackground.Position.X + menuToolsAirSupportAmmosBackground.Size.Width / 2, menuToolsAirSupportAmmosBackground.Position.Y + menuToolsAirSupportAmmosBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();

                Color menuToolsBackgroundOnSelect2;
                if (selectedMenuTools == 2)
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(200, 150, 150, 150);
                }

                // Air Support Weapons Supplies
                UIContainer menuToolsAirSupportWeaponsBackground = new UIContainer(new Point(10, 45), new Size(250, 30), menuToolsBackgroundOnSelect2);
                menuToolsAirSupportWeaponsBackground.Draw();

                UIText menuToolsText2 = new UIText("CALL AIRDROP WITH WEAPONS", new Point(menuToolsAirSupportWeaponsBackground.Position.X + menuToolsAirSupportWeaponsBackground.Size.Width / 2, menuToolsAirSupportWeaponsBackground.Position.Y + menuToolsAirSupportWeaponsBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText2.Draw();
            }

            // Other
            if (menuToolsCategory == "other")
            {
                // The other list has a single row, so only selectedMenuTools 1 highlights
                // anything.
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Scenario Selector
                UIContainer menuToolsSelectedScenarioBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                menuToolsSelectedScenarioBackground.Draw();

                UIText menuToolsText1 = new UIText("SCENARIO SELECTOR", new Point(menuToolsSelectedScenarioBackground.Position.X + menuToolsSelectedScenarioBackground.Size.Width / 2, menuToolsSelectedScenarioBackground.Position.Y + menuToolsSelectedScenarioBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();
            }

            // Scenario selector
            if (menuToolsCategory == "scenarioSelector")
            {
                // The scenario selector list is the longest, with nine rows from y 10 to 290. The
                // last row ends at y 320, and selectedMenuTools 1 to 9 map to the rows from top to
                // bottom.
                Color menuToolsBackgroundOnSelect1;
                if (selectedMenuTools == 1)
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect1 = Color.FromArgb(200, 150, 150, 150);
                }

                // Patrol SUV
                UIContainer menuToolsPatrolSUVBackground = new UIContainer(new Point(10, 10), new Size(250, 30), menuToolsBackgroundOnSelect1);
                menuToolsPatrolSUVBackground.Draw();

                UIText menuToolsText1 = new UIText("PATROL SUV", new Point(menuToolsPatrolSUVBackground.Position.X + menuToolsPatrolSUVBackground.Size.Width / 2, menuToolsPatrolSUVBackground.Position.Y + menuToolsPatrolSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText1.Draw();

                Color menuToolsBackgroundOnSelect2;
                if (selectedMenuTools == 2)
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect2 = Color.FromArgb(200, 150, 150, 150);
                }

                // 2 SUV convoy
                UIContainer menuTools2PatrolSUVBackground = new UIContainer(new Point(10, 45), new Size(250, 30), menuToolsBackgroundOnSelect2);
                menuTools2PatrolSUVBackground.Draw();

                UIText menuToolsText2 = new UIText("2 SUV CONVOY", new Point(menuTools2PatrolSUVBackground.Position.X + menuTools2PatrolSUVBackground.Size.Width / 2, menuTools2PatrolSUVBackground.Position.Y + menuTools2PatrolSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText2.Draw();

                Color menuToolsBackgroundOnSelect3;
                if (selectedMenuTools == 3)
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect3 = Color.FromArgb(200, 150, 150, 150);
                }

                // 3 SUV convoy
                UIContainer menuTools3PatrolSUVBackground = new UIContainer(new Point(10, 80), new Size(250, 30), menuToolsBackgroundOnSelect3);
                menuTools3PatrolSUVBackground.Draw();

                UIText menuToolsText3 = new UIText("3 SUV CONVOY", new Point(menuTools3PatrolSUVBackground.Position.X + menuTools3PatrolSUVBackground.Size.Width / 2, menuTools3PatrolSUVBackground.Position.Y + menuTools3PatrolSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText3.Draw();

                Color menuToolsBackgroundOnSelect4;
                if (selectedMenuTools == 4)
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect4 = Color.FromArgb(200, 150, 150, 150);
                }

                // Helicopter
                UIContainer menuToolsHelicopterBackground = new UIContainer(new Point(10, 115), new Size(250, 30), menuToolsBackgroundOnSelect4);
                menuToolsHelicopterBackground.Draw();

                UIText menuToolsText4 = new UIText("HELICOPTER", new Point(menuToolsHelicopterBackground.Position.X + menuToolsHelicopterBackground.Size.Width / 2, menuToolsHelicopterBackground.Position.Y + menuToolsHelicopterBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText4.Draw();

                Color menuToolsBackgroundOnSelect5;
                if (selectedMenuTools == 5)
                {
                    menuToolsBackgroundOnSelect5 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect5 = Color.FromArgb(200, 150, 150, 150);
                }

                // Lazer
                UIContainer menuToolsLazerBackground = new UIContainer(new Point(10, 150), new Size(250, 30), menuToolsBackgroundOnSelect5);
                // The fifth row sits at y 150, continuing the 35 px step.
                menuToolsLazerBackground.Draw();

                UIText menuToolsText5 = new UIText("LAZER", new Point(menuToolsLazerBackground.Position.X + menuToolsLazerBackground.Size.Width / 2, menuToolsLazerBackground.Position.Y + menuToolsLazerBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText5.Draw();

                Color menuToolsBackgroundOnSelect6;
                if (selectedMenuTools == 6)
                {
                    menuToolsBackgroundOnSelect6 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect6 = Color.FromArgb(200, 150, 150, 150);
                }

                // Strikeforce
                UIContainer menuToolsStrikeforceBackground = new UIContainer(new Point(10, 185), new Size(250, 30), menuToolsBackgroundOnSelect6);
                menuToolsStrikeforceBackground.Draw();

                UIText menuToolsText6 = new UIText("STRIKEFORCE", new Point(menuToolsStrikeforceBackground.Position.X + menuToolsStrikeforceBackground.Size.Width / 2, menuToolsStrikeforceBackground.Position.Y + menuToolsStrikeforceBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText6.Draw();

                Color menuToolsBackgroundOnSelect7;
                if (selectedMenuTools == 7)
                {
                    menuToolsBackgroundOnSelect7 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect7 = Color.FromArgb(200, 150, 150, 150);
                }

                // Truck
                UIContainer menuToolsTruckBackground = new UIContainer(new Point(10, 220), new Size(250, 30), menuToolsBackgroundOnSelect7);
                menuToolsTruckBackground.Draw();

                UIText menuToolsText7 = new UIText("TRUCK", new Point(menuToolsTruckBackground.Position.X + menuToolsTruckBackground.Size.Width / 2, menuToolsTruckBackground.Position.Y + menuToolsTruckBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText7.Draw();

                Color menuToolsBackgroundOnSelect8;
                if (selectedMenuTools == 8)
                {
                    menuToolsBackgroundOnSelect8 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect8 = Color.FromArgb(200, 150, 150, 150);
                }

                // Parachute
                UIContainer menuToolsParachuteBackground = new UIContainer(new Point(10, 255), new Size(250, 30), menuToolsBackgroundOnSelect8);
                menuToolsParachuteBackground.Draw();

                UIText menuToolsText8 = new UIText("PARACHUTE", new Point(menuToolsParachuteBackground.Position.X + menuToolsParachuteBackground.Size.Width / 2, menuToolsParachuteBackground.Position.Y + menuToolsParachuteBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText8.Draw();

                Color menuToolsBackgroundOnSelect9;
                if (selectedMenuTools == 9)
                {
                    menuToolsBackgroundOnSelect9 = Color.FromArgb(255, 255, 255, 255);
                }
                else
                {
                    menuToolsBackgroundOnSelect9 = Color.FromArgb(200, 150, 150, 150);
                }

                // Armored SUV
                UIContainer menuToolsArmoredSUVBackground = new UIContainer(new Point(10, 290), new Size(250, 30), menuToolsBackgroundOnSelect9);
                // The ninth row at y 290 is the last; its centred text lands at y 290 + 15 - 12 =
                // 293.
                menuToolsArmoredSUVBackground.Draw();

                UIText menuToolsText9 = new UIText("ARMORED SUV", new Point(menuToolsArmoredSUVBackground.Position.X + menuToolsArmoredSUVBackground.Size.Width / 2, menuToolsArmoredSUVBackground.Position.Y + menuToolsArmoredSUVBackground.Size.Height / 2 - 12), 0.5f, Color.White, GTA.Font.ChaletComprimeCologne, true, true, true);
                menuToolsText9.Draw();
            }

            // Close tools when another menu is open
            if (drawMenu == true || drawSquad == true || drawMatch == true)
            {
                // Opening any full-screen menu closes the tools overlay. The tools were already
                // drawn on this tick, so they disappear from the next frame.
                drawMenuTools = false;
                return;
            }
        }
        else
        {
            // Menu tools press on B info
            if (drawMenu == false && drawSquad == false && drawMatch == false)
            {
                // The hint appears only when neither the tools overlay nor any full-screen menu is
                // open. It is drawn at the same top-left spot the tools list uses, in white at
                // alpha 150.
                UIText menuToolsInfo = new UIText("PRESS B TO OPEN WARFARE MODE TOOLS", new Point(10, 10), 0.35f, Color.FromArgb(150, 255, 255, 255), GTA.Font.ChaletComprimeCologne, false, true, true);
                menuToolsInfo.Draw();
            }
        }
    }
}
