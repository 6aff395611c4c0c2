using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GTA;
using GTA.Native;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The mod loaded as the host loads it, in an empty world and a fresh working folder.</summary>
sealed class Host
{
    public readonly ScriptDomain Domain;
    public readonly List<string> Printed = new List<string>();
    /// <summary>
    /// Each Host gets a new folder, so files saved by one test never reach the next.
    /// </summary>
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "wm-test-" + Guid.NewGuid().ToString("N"));

    public Host(Action beforeLoad = null)
    {
        // the game's folder: scripts/ holds the mod's files as the build puts them beside WarfareMode.dll
        string built = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Warfare Mode");
        string copy = Directory.CreateDirectory(Path.Combine(Folder, "scripts", "Warfare Mode")).FullName;
        foreach (string file in Directory.GetFiles(built))
            File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
        // The mod's paths such as scripts\WarfareModeData.dwm are relative, so they resolve inside
        // this test folder.
        Environment.CurrentDirectory = Folder;
        // The world, UI, the mod's statics and the current directory are shared by every test,
        // which is why tests run one at a time.
        World.Reset();
        UI.Notifications.Clear();
        UI.Printer = Printed.Add;
        // the mod keeps its menus and switches in static fields: every test starts with them closed and off
        WM.modEnabled = WM.becomeInRandomScenario = false;
        WM.optimizedSpawnMode = true;
        WM_menu_ui.drawMenu = WM_menu_ui.drawOptions = WM_menu_ui.drawPlay = WM_menu_ui.drawSquad = WM_menu_ui.drawMatch = false;
        WM_menu_ui.drawMenuTools = WM_menu_ui.showWarningOnAnyScriptAbort = false;
        WM_menu_ui.canDrawMenu = true;
        WM_menu_ui.selected = WM_menu_ui.selectedOptions = WM_menu_ui.selectedPlay = WM_menu_ui.selectedMenuTools = 1;
        WM_menu_ui.menuToolsCategory = "none";
        WM_chances.timerUpdate = 0;
        // This runs before any script is created, so files written here are in place before the
        // first Tick.
        beforeLoad?.Invoke();
        Domain = ScriptDomain.Load(typeof(WM).Assembly.Location, Printed.Add);
    }

    /// <summary>Each key as a player presses it: KeyDown, then 250 ms of game time.</summary>
    public void Press(params Keys[] keys)
    {
        foreach (Keys key in keys)
        {
            Domain.Press(key);
            // The 250 ms lets the menu scripts act on the key before the next one comes.
            Domain.Wait(250);
        }
    }

    public void Wait(int ms) => Domain.Wait(ms);
    public IEnumerable<string> Screen => UI.Drawn.Where(d => d.StartsWith("text ")).Select(d => d.Substring(5));
    public static Vehicle[] Vehicles(VehicleHash model) => World.GetAllVehicles().Where(v => (VehicleHash)v.Model.Hash == model).ToArray();
    /// <summary>The handlers on the script's Tick: its own and those its helpers added and have not removed.</summary>
    public static int Handlers(Script script) => ((Delegate)typeof(Script).GetField("Tick", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script)).GetInvocationList().Length;
    /// <summary>
    /// This matches what ScriptDomain prints for a script that threw in a Tick, a KeyDown or its
    /// Aborted handler.
    /// </summary>
    public void NoException() => Assert.DoesNotContain(Printed, line => line.Contains("exception"));
}
