// A plain stand-in for the Unity engine, written for this project's scripts from their calls; it
// is not Unity. Vectors, rotations, colours and random numbers, handed on to System.Numerics and
// System.Random.
using System;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector2 : IEquatable<Vector2>
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 right => new Vector2(1, 0);
        public float magnitude => N.Vector2.Distance(N.Vector2.Zero, this);
        public Vector2 normalized => magnitude > 1e-5f ? N.Vector2.Normalize(this) : zero;

        /// <summary>Degrees from one direction to the other, counter-clockwise positive.</summary>
        public static float SignedAngle(Vector2 from, Vector2 to) =>
            (float)(Math.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180 / Math.PI);

        public static implicit operator N.Vector2(Vector2 v) => new N.Vector2(v.x, v.y);
        public static implicit operator Vector2(N.Vector2 v) => new Vector2(v.X, v.Y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator -(Vector2 v) => new Vector2(-v.x, -v.y);
        public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
        public static Vector2 operator *(float d, Vector2 v) => v * d;
        public static Vector2 operator /(Vector2 v, float d) => new Vector2(v.x / d, v.y / d);
        public static bool operator ==(Vector2 a, Vector2 b) => a.Equals(b);
        public static bool operator !=(Vector2 a, Vector2 b) => !a.Equals(b);

        public bool Equals(Vector2 other) => x == other.x && y == other.y;
        public override bool Equals(object other) => other is Vector2 v && Equals(v);
        public override int GetHashCode() => HashCode.Combine(x, y);
        public override string ToString() => $"({x:F2}, {y:F2})";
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

        public float magnitude => N.Vector3.Distance(N.Vector3.Zero, this);
        public Vector3 normalized => magnitude > 1e-5f ? N.Vector3.Normalize(this) : default;

        public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
        public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Rotations are read back as angles about z alone, as this 2D game turns things.</summary>
    public struct Quaternion
    {
        const float Radians = MathF.PI / 180;

        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, (MathF.Atan2(z, w) * 2 / Radians + 720) % 360);
            set => this = Euler(value);
        }

        /// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            N.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians);

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        internal Quaternion Normalized() => x == 0 && y == 0 && z == 0 && w == 0 ? identity : N.Quaternion.Normalize(this);

        public static implicit operator N.Quaternion(Quaternion q) => new N.Quaternion(q.x, q.y, q.z, q.w);
        public static implicit operator Quaternion(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
        public static Quaternion operator *(Quaternion a, Quaternion b) => N.Quaternion.Multiply(a, b);
        public static Vector3 operator *(Quaternion q, Vector3 v) => N.Vector3.Transform(v, q);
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
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Clamp(int value, int min, int max) => Math.Min(Math.Max(value, min), max);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Log10(float f) => MathF.Log10(f);
        public static int Max(params int[] values) => values.Max();
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The max is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) =>
            minInclusive < maxExclusive ? source.Next(minInclusive, maxExclusive) : minInclusive;

        /// <summary>Both ends can come out.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * source.Next(0, (1 << 24) + 1) / (1 << 24);

        /// <summary>A rotation drawn evenly from all rotations.</summary>
        public static Quaternion rotation
        {
            get
            {
                double u = source.NextDouble(), v = source.NextDouble() * 2 * Math.PI, t = source.NextDouble() * 2 * Math.PI;
                return new Quaternion((float)(Math.Sqrt(1 - u) * Math.Sin(v)), (float)(Math.Sqrt(1 - u) * Math.Cos(v)),
                    (float)(Math.Sqrt(u) * Math.Sin(t)), (float)(Math.Sqrt(u) * Math.Cos(t)));
            }
        }
    }
}
