// Stand-in for the Unity engine's values and maths, which can't be had here: only what the
// scripts and the example call.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => default;
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    // Only keeps the Euler angles it was made from: nothing turns in the stand-in.
    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion identity => default;
        public static Quaternion Euler(Vector3 euler) => new Quaternion(euler);
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }

    /// <summary>
    /// No alpha in this stub, unlike Unity's Color, whose green and white carry an alpha of 1.
    /// </summary>
    public record struct Color(float r, float g, float b)
    {
        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Bounds
    {
        public Vector3 min, max;
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Exp(float power) => MathF.Exp(power);
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Max(float a, float b) => MathF.Max(a, b);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
    }

    public static class Random
    {
        /// <summary>
        /// Never returns max, since NextDouble stays below 1; Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);

        // The maximum is left out.
        public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static string[] keys = { };

        // True for the keys that the host holds in this frame.
        public static bool GetKey(string name) => Array.IndexOf(keys, name) >= 0;
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Drops its bounds, unlike Unity's RangeAttribute, which keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
