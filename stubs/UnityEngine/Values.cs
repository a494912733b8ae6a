// Stand-in for the Unity engine's value types, attributes and static helpers (UnityEngine), with
// only what the project's code calls.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f);

        public override string ToString() { return $"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})"; }
    }

    public static class Mathf
    {
        public static float Ceil(float f) { return (float)Math.Ceiling(f); }

        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints to standard error, unlike Unity, which sends the message to the editor console
        /// and player log.
        /// </summary>
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Cursor
    {
        public static bool visible { get; set; }
    }

    public struct RaycastHit
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
