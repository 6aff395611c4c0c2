// Stand-in for GTA V and ScriptHookVDotNet v2: nothing is rendered; what is drawn is kept for the
// current frame, and notifications are kept and printed.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace GTA
{
    public enum Font { ChaletLondon, HouseScript, Monospace, ChaletComprimeCologne = 4, Pricedown = 7 }

    public static class UI
    {
        public const int WIDTH = 1280;
        public const int HEIGHT = 720;
        /// <summary>Everything drawn in the current frame, one line each ("text …", "rect …", "texture …").</summary>
        public static readonly List<string> Drawn = new List<string>();
        public static readonly List<string> Notifications = new List<string>();
        /// <summary>Where notifications are printed as they are shown.</summary>
        public static Action<string> Printer = Console.WriteLine;

        public static int Notify(string message) => Notify(message, false);
        public static int Notify(string message, bool blinking)
        {
            Notifications.Add(message);
            Printer?.Invoke("notification: " + message);
            return Notifications.Count;
        }

        /// <summary>As in the game, the file must be there, relative to the working folder ('\\' separates folders).</summary>
        public static void DrawTexture(string filename, int index, int level, int time, Point pos, Size size)
        {
            if (!File.Exists(filename.Replace('\\', Path.DirectorySeparatorChar)))
                throw new FileNotFoundException("Texture file not found: " + filename, filename);
            Drawn.Add($"texture {filename} at {pos.X},{pos.Y} size {size.Width}x{size.Height}");
        }
    }

    public class UIRectangle
    {
        public Point Position { get; set; }
        public Size Size { get; set; }
        public Color Color { get; set; }
        public UIRectangle() { }
        public UIRectangle(Point position, Size size, Color color) { Position = position; Size = size; Color = color; }
        public virtual void Draw() => UI.Drawn.Add($"rect {Position.X},{Position.Y} {Size.Width}x{Size.Height} {Color.Name}");
    }

    public class UIContainer : UIRectangle
    {
        public UIContainer() { }
        public UIContainer(Point position, Size size, Color color) : base(position, size, color) { }
    }

    public class UIText
    {
        public string Caption { get; set; }
        public Point Position { get; set; }
        public float Scale { get; set; }
        public Color Color { get; set; } = Color.White;
        public Font Font { get; set; }
        public bool Centered { get; set; }
        public bool Shadow { get; set; }
        public bool Outline { get; set; }

        public UIText(string caption, Point position, float scale) { Caption = caption; Position = position; Scale = scale; }
        public UIText(string caption, Point position, float scale, Color color) : this(caption, position, scale) { Color = color; }
        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered) : this(caption, position, scale, color) { Font = font; Centered = centered; }
        public UIText(string caption, Point position, float scale, Color color, Font font, bool centered, bool shadow, bool outline) : this(caption, position, scale, color, font, centered) { Shadow = shadow; Outline = outline; }

        public void Draw() => UI.Drawn.Add("text " + Caption);
    }
}

namespace GTA.NaturalMotion
{
    // Stand-in: the mod only imports this namespace.
    internal static class Euphoria { }
}
