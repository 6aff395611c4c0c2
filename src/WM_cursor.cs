/*
 * Draws a software mouse cursor with two gray boxes and a live coordinate readout on every tick
 * while the shared static flag drawCursor is set. The O key flips that flag, shows an on-screen
 * notification, and when turning the cursor on also moves the Windows cursor to the middle of the
 * UI canvas. If this script is aborted, it raises WM_menu_ui.showWarningOnAnyScriptAbort so the
 * menu script can report the failure.
 */
using GTA;
using GTA.Native;
using GTA.Math;
using System;
using System.Drawing;
using System.Windows.Forms;

public class WM_cursor : Script
{
    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;
    Vector2 cursorPos = Vector2.Zero;
    /// <summary>
    /// Public and static, so the toggle is one value for the whole program and can be read or set
    /// without an instance of this script.
    /// </summary>
    public static bool drawCursor;
    public WM_cursor()
    {
        Tick += MouseEvents;
        KeyDown += OnKeyDown;
        Aborted += OnAbort;
    }

    void MouseEvents(object sender, EventArgs e)
    {
        if (drawCursor)
        {

            Function.Call(Hash.DRAW_RECT, 0f, 0f, 0f, 0f, 0, 0, 0, 0);


            // The texture, both boxes and the text are all placed at Cursor.Position, so they
            // follow the mouse frame by frame.
            UI.DrawTexture(@"scripts\Warfare Mode\Cursor_01.png", 1, 50, 25, Cursor.Position, Cursor.Current.Size);
            cursorPos = new Vector2(Cursor.Position.X, Cursor.Position.Y);

            UIContainer knifeSquare = new UIContainer();
            knifeSquare.Color = Color.Gray;
            knifeSquare.Size = new Size(70, 30);
            knifeSquare.Position = Cursor.Position;
            knifeSquare.Draw();

            UIContainer airStrikeSquare = new UIContainer();
            airStrikeSquare.Color = Color.Gray;
            airStrikeSquare.Size = new Size(-70, 30);
            airStrikeSquare.Position = Cursor.Position;
            airStrikeSquare.Draw();

            // Prints the cursor's screen coordinates as text, drawn at the cursor position.
            new UIText(Cursor.Position.ToString(), Cursor.Position, 0.5f, Color.White, GTA.Font.Monospace, true, true, true).Draw();
        }
    }

    void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.O)
        {
            drawCursor = !drawCursor;
            if (drawCursor)
            {
                GTA.UI.Notify("Cursor ~g~enabled");
                // Centers the cursor as it appears, at half of GTA.UI.WIDTH and half of
                // GTA.UI.HEIGHT.
                Cursor.Position = new System.Drawing.Point(GTA.UI.WIDTH / 2, GTA.UI.HEIGHT / 2);
            }
            else
            {
                GTA.UI.Notify("Cursor ~r~disabled");
            }
        }
    }

    void OnAbort(object sender, EventArgs e)
    {
        // Setting this shared flag is the only action taken on abort; the menu script reads it.
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
