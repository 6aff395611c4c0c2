/*
 * Holds the player references and cursor position, and attaches DrawMenus, OnKeyDown and OnAbort
 * to the script's tick, key and abort events.
 */
using GTA;
using GTA.Native;
using GTA.Math;
using System.Windows.Forms;
using GTA.NaturalMotion;

public partial class WM_menu_ui : Script
{

    Ped playerPed = Game.Player.Character;
    Player player = Game.Player;

    Vector2 cursorPos = Vector2.Zero;

    public WM_menu_ui()
    {
        Tick += DrawMenus;
        KeyDown += OnKeyDown;
        Aborted += OnAbort;
    }
}
