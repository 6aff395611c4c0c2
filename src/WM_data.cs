/*
 * Saves the Warfare Mode menu's progress counters to a text file from a script tick that runs
 * every ten seconds. The first tick loads the counters from the file into static fields of
 * WM_menu_ui and sets a flag; every later tick overwrites the file with the current values.
 * Loading before any save keeps the first write from replacing stored progress with the menu's
 * starting values. When the script is aborted, it sets a warning flag for the menu to show.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GTA;
using GTA.Native;

public class WM_data : Script
{
    /// <summary>
    /// Stays false until the first tick has tried to load, so nothing is written before the stored
    /// values are read back.
    /// </summary>
    private bool loaded = false;
    public WM_data()
    {
        Tick += Save;
        // Milliseconds between ticks, so saves happen about every ten seconds once loading is
        // done.
        Interval = 10000;
        Aborted += OnAbort;
    }
    private void Save(object sender, EventArgs e)
    {
        if (loaded)
        {
            // Writes one value per line. Only indexes 1 through 8 hold the menu counters, in the
            // same order the load below reads them. The other lines are random or fixed filler
            // that this script never reads.
            File.WriteAllLines("scripts\\WarfareModeData.dwm", new string[] { Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), WM_menu_ui.randomBecomesCount.ToString(), WM_menu_ui.playingTimeHours.ToString(), WM_menu_ui.playingTimeMinutes.ToString(), WM_menu_ui.matchmakingExp.ToString(), WM_menu_ui.matchmakingExpMax.ToString(), WM_menu_ui.matchmakingLevel.ToString(), WM_menu_ui.matchmakingMatchesLost.ToString(), WM_menu_ui.matchmakingMatchesWon.ToString(), "71", "5", "3", "88", "1", "610", "4", "374", "22", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "20", "11", "761", "64", "93", "1009", "201", "45", "879", "54", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "900", "20", "11", "761", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "93", "22", "201", "45", "879", "54", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "900", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "11", "761", "64", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "856", "201", "45", "9", "9", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "900", "20", "11", "761", "64", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "1009", "201", "45", "879", "54", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "0", "0", "0", "761", "64", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "1009", "0", "45", "879", "54", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "900", "20", "11", "761", "64", "93", "1009", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "45", "879", "54", "45", "6151", "89", "12", "47", "11", "624", "74", "5", "3", "88", "1", "610", "4", "374", "22", "5", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "11", "761", "64", "93", "1", "201", "45", "55", "54", "45", "6151", "89", "12", Function.Call<int>(Hash.GET_RANDOM_INT_IN_RANGE, 0, 9999).ToString(), "11", "2", "74" });
        }
        else
        {
            // If there is no file yet, the menu keeps its defaults and loading is still marked
            // done, so the next tick creates the file.
            if (File.Exists("scripts\\WarfareModeData.dwm"))
            {
                // Each statement rereads the whole file. The file needs at least nine lines, and
                // each line read must hold an integer; otherwise the index or Convert throws
                // before loaded is set.
                WM_menu_ui.randomBecomesCount = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[1]);
                WM_menu_ui.playingTimeHours = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[2]);
                WM_menu_ui.playingTimeMinutes = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[3]);
                WM_menu_ui.matchmakingExp = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[4]);
                WM_menu_ui.matchmakingExpMax = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[5]);
                WM_menu_ui.matchmakingLevel = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[6]);
                WM_menu_ui.matchmakingMatchesLost = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[7]);
                WM_menu_ui.matchmakingMatchesWon = Convert.ToInt32(File.ReadAllLines("scripts\\WarfareModeData.dwm")[8]);
                // Tells the menu to show that saved data was loaded.
                WM_menu_ui.drawLoadedDataNotification = true;
            }
            loaded = true;
        }
    }
    private void OnAbort(object sender, EventArgs e)
    {
        // Tells the menu to warn that a script was aborted.
        WM_menu_ui.showWarningOnAnyScriptAbort = true;
    }
}
