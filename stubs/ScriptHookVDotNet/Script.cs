// Stand-in for ScriptHookVDotNet v2: the Script base class and the domain that, as the real host
// does for the game, creates every script of a mod assembly and raises their events each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GTA
{
    public abstract class Script
    {
        public event EventHandler Tick;
        public event KeyEventHandler KeyDown;
        public event EventHandler Aborted;
        /// <summary>Game time in ms between two Ticks of this script.</summary>
        public int Interval { get; set; }
        public bool IsAborted { get; internal set; }
        internal int nextTick;

        /// <summary>Lets that much game time pass.</summary>
        public static void Wait(int ms) => Game.GameTime += ms;

        internal void RaiseTick() => Tick?.Invoke(this, EventArgs.Empty);
        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void RaiseAborted() => Aborted?.Invoke(this, EventArgs.Empty);
    }

    public sealed class ScriptDomain
    {
        /// <summary>Game time in ms that one frame lasts.</summary>
        public const int FrameTime = 20;
        public readonly List<Script> Scripts = new List<Script>();
        public Action<string> Printer = Console.WriteLine;

        /// <summary>Creates every public non-abstract class of the assembly that derives from Script.</summary>
        public ScriptDomain(Assembly assembly, Action<string> printer = null)
        {
            if (printer != null) Printer = printer;
            foreach (Type type in assembly.GetTypes().Where(t => t.IsPublic && !t.IsAbstract && t.IsSubclassOf(typeof(Script))))
            {
                try { Scripts.Add((Script)Activator.CreateInstance(type)); }
                catch (Exception e) { Printer($"[{type.Name}] failed to start: {(e.InnerException ?? e)}"); }
            }
        }

        public static ScriptDomain Load(string path, Action<string> printer = null) => new ScriptDomain(Assembly.LoadFrom(path), printer);

        public Script Get(string name) => Scripts.First(s => s.GetType().Name == name);

        void Run(Script script, Action<Script> handler)
        {
            if (script.IsAborted) return;
            try { handler(script); }
            catch (Exception e)
            {
                Printer($"[{script.GetType().Name}] exception: {e}");
                Abort(script);
            }
        }

        public void Abort(Script script)
        {
            if (script.IsAborted) return;
            script.IsAborted = true;
            try { script.RaiseAborted(); }
            catch (Exception e) { Printer($"[{script.GetType().Name}] exception while aborting: {e}"); }
        }

        public void AbortAll() => Scripts.ForEach(Abort);

        /// <summary>One frame: the clock goes on, every script whose Interval has passed ticks, vehicles move.</summary>
        public void Frame()
        {
            Game.GameTime += FrameTime;
            UI.Drawn.Clear();
            foreach (Script script in Scripts)
            {
                if (Game.GameTime < script.nextTick) continue;
                script.nextTick = Game.GameTime + script.Interval;
                Run(script, s => s.RaiseTick());
            }
            World.Move(FrameTime / 1000f);
        }

        /// <summary>Frames for that much game time.</summary>
        public void Wait(int ms)
        {
            for (int end = Game.GameTime + ms; Game.GameTime < end;) Frame();
        }

        /// <summary>A key pressed: KeyDown on every live script, then one frame.</summary>
        public void Press(Keys key)
        {
            KeyEventArgs args = new KeyEventArgs(key);
            foreach (Script script in Scripts) Run(script, s => s.RaiseKeyDown(args));
            Frame();
        }
    }
}
