// Stand-in host for GTA V and ScriptHookVDotNet v2: loads WarfareMode.dll, creates every script as
// the game does, runs frames and takes typed commands, one a line, from standard input:
//   a key name (F6, Up, Enter, Back, B, O…)   KeyDown on every script, then one frame
//   wait MS                                   frames for MS of game time
//   screen                                    the texts drawn in the last frame
//   world                                     peds, vehicles, props, blips and relationships
//   goto X Y Z                                the player walks there
// At the end of input every script is aborted, as when the game unloads them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GTA;

static class Program
{
    static void Main(string[] args)
    {
        string dll = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WarfareMode.dll");
        ScriptDomain domain = ScriptDomain.Load(dll);
        Console.WriteLine($"loaded {domain.Scripts.Count} scripts from {Path.GetFileName(dll)}");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (words[0] == "wait" && words.Length == 2) domain.Wait(int.Parse(words[1]));
            else if (words[0] == "screen") Screen();
            else if (words[0] == "world") Dump();
            else if (words[0] == "goto" && words.Length == 4)
                Game.Player.Character.Position = new GTA.Math.Vector3(Float(words[1]), Float(words[2]), Float(words[3]));
            else if (Enum.TryParse(words[0], true, out Keys key)) domain.Press(key);
            else Console.WriteLine("unknown command: " + line);
        }
        domain.AbortAll();
    }

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Screen()
    {
        Console.WriteLine($"-- screen at {Game.GameTime} ms --");
        foreach (string drawn in UI.Drawn.Where(d => !d.StartsWith("rect ")))
            Console.WriteLine(drawn.StartsWith("text ") ? drawn.Substring(5) : "[" + drawn + "]");
        Console.WriteLine($"({UI.Drawn.Count(d => d.StartsWith("rect "))} boxes)");
    }

    static string Group(int hash) => World.RelationshipGroups.TryGetValue(hash, out string name) ? name : hash.ToString();

    static void Dump()
    {
        Console.WriteLine($"-- world at {Game.GameTime} ms --");
        foreach (Entity e in World.Entities)
        {
            string text = $"{e.Describe()} at {e.Position} heading {e.Heading:0}";
            if (e is Ped p)
            {
                if (p == Game.Player.Character) text = "player " + text;
                text += $" group {Group(p.RelationshipGroup)}";
                if (p.IsInVehicle()) text += $" seat {p.SeatIndex} of {p.CurrentVehicle.Model} #{p.CurrentVehicle.Handle}";
                if (p.Weapons.All.Count > 0) text += " weapons " + string.Join(" ", p.Weapons.All.Select(w => $"{w.Hash}({w.Ammo}){(w == p.Weapons.Current ? "*" : "")}"));
                if (p.Task.Last != null) text += " task " + p.Task.Last;
            }
            if (e is Vehicle v && v.Speed != 0f) text += $" speed {v.Speed:0}";
            if (e.AttachedTo != null) text += $" attached to #{e.AttachedTo.Handle}";
            if (e.IsNoLongerNeeded) text += " (no longer needed)";
            Console.WriteLine(text);
        }
        foreach (Blip b in World.Blips) Console.WriteLine($"blip {b.Color} alpha {b.Alpha} at {b.Position}");
        foreach (var r in World.Relationships.Where(r => r.Key.Item1 != r.Key.Item2))
            Console.WriteLine($"relationship {Group(r.Key.Item1)} -> {Group(r.Key.Item2)}: {r.Value}");
    }
}
