// Stand-in for GTA V and ScriptHookVDotNet v2 (GTA.Math): the vector members the mod calls.
using System;

namespace GTA.Math
{
    public struct Vector2
    {
        public float X, Y;
        public Vector2(float x, float y) { X = x; Y = y; }
        public static Vector2 Zero => new Vector2(0f, 0f);
    }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static Vector3 Zero => new Vector3(0f, 0f, 0f);

        public float DistanceTo(Vector3 other)
        {
            float dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z;
            return (float)System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public float DistanceTo2D(Vector3 other)
        {
            float dx = X - other.X, dy = Y - other.Y;
            return (float)System.Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>A point at that distance in a random direction on the ground plane.</summary>
        public Vector3 Around(float distance)
        {
            double angle = Native.Function.Random.NextDouble() * 2 * System.Math.PI;
            return new Vector3(X + distance * (float)System.Math.Cos(angle), Y + distance * (float)System.Math.Sin(angle), Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        /// <summary>
        /// Rounds each coordinate to two decimals, whereas the library's Vector3 prints them
        /// unrounded.
        /// </summary>
        public override string ToString() => $"X:{X:0.##} Y:{Y:0.##} Z:{Z:0.##}";
    }
}
