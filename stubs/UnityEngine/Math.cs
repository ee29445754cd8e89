// Stand-in for the Unity engine: vectors, rotations, colours and Mathf.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    // Kept as its Euler angles in degrees; x and y are the quaternion's own components.
    public struct Quaternion
    {
        /// <summary>
        /// Angles are kept as given, so Euler(0, 0, -30).eulerAngles reads back -30 in this stub,
        /// whereas Unity derives them from the quaternion and gives 330.
        /// </summary>
        public Vector3 eulerAngles;

        public float x => Sin(eulerAngles.x) * Cos(eulerAngles.y) * Cos(eulerAngles.z) + Cos(eulerAngles.x) * Sin(eulerAngles.y) * Sin(eulerAngles.z);
        public float y => Cos(eulerAngles.x) * Sin(eulerAngles.y) * Cos(eulerAngles.z) - Sin(eulerAngles.x) * Cos(eulerAngles.y) * Sin(eulerAngles.z);

        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

        private static float Sin(float degrees) => (float)Math.Sin(degrees * Math.PI / 360);
        private static float Cos(float degrees) => (float)Math.Cos(degrees * Math.PI / 360);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }
}
