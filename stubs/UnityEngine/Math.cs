// Stand-in for the Unity engine's value types: vectors, rotations, colours, Mathf, textures and materials
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public static readonly Vector3 zero = new Vector3(0.0f, 0.0f, 0.0f);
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

    /// <summary>
    /// Keeps the Euler angles exactly as given, with no x, y, z, w components; Unity's
    /// Quaternion.Euler converts them into a unit quaternion.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public static readonly Color black = new Color(0.0f, 0.0f, 0.0f);
        public static readonly Color white = new Color(1.0f, 1.0f, 1.0f);
        public float r;
        public float g;
        public float b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }
    }

    public static class Mathf
    {
        public static float Abs(float value) => Math.Abs(value);

        public static int Abs(int value) => Math.Abs(value);

        public static int RoundToInt(float value) => (int)Math.Round(value);
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}
