// Engine stand-in (not Unity): the math types the scripts compute with, doing the real math.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        /// <summary>
        /// Compares exactly in this stub, unlike Unity, whose == counts two Vector2 values as equal
        /// when they lie within a tiny distance of each other.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 back => new Vector3(0, 0, -1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180);
        public static float Round(float f) => (float)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Clamp01(float t) => t < 0 ? 0 : t > 1 ? 1 : t;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        /// <summary>Shortest signed turn from one angle to another, in (-180, 180].</summary>
        public static float DeltaAngle(float from, float to)
        {
            float d = ((to - from) % 360 + 360) % 360;
            return d > 180 ? d - 360 : d;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Matrix4x4
    {
        /// <summary>
        /// Left null by new Matrix4x4() or default, so indexing such a matrix throws here, unlike
        /// Unity, where it reads as all zeros.
        /// </summary>
        private float[] m;
        public float this[int row, int col]
        {
            get => m[row * 4 + col];
            set => m[row * 4 + col] = value;
        }

        /// <summary>Orthographic projection onto clip space from -1 to 1, as OpenGL lays it out.</summary>
        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            var r = new Matrix4x4 { m = new float[16] };
            r[0, 0] = 2 / (right - left);
            r[1, 1] = 2 / (top - bottom);
            r[2, 2] = -2 / (zFar - zNear);
            r[0, 3] = -(right + left) / (right - left);
            r[1, 3] = -(top + bottom) / (top - bottom);
            r[2, 3] = -(zFar + zNear) / (zFar - zNear);
            r[3, 3] = 1;
            return r;
        }

        public Vector3 MultiplyPoint(Vector3 p)
        {
            var m = this;
            float Row(int i) => m[i, 0] * p.x + m[i, 1] * p.y + m[i, 2] * p.z + m[i, 3];
            float w = Row(3);
            return new Vector3(Row(0) / w, Row(1) / w, Row(2) / w);
        }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed 1, so every run draws the same sequence, unlike Unity, which seeds
        /// differently each run.
        /// </summary>
        internal static System.Random rng = new System.Random(1);
        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => rng.Next(min, max);
    }
}
