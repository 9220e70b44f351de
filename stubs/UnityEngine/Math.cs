// A stand-in for Unity: the 2D maths that the scripts in src/ use; a rotation is an angle about z.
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

        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 one => new Vector2(1, 1);

        public Vector2 normalized
        {
            get
            {
                float length = MathF.Sqrt(x * x + y * y);
                return length > 0 ? this * (1 / length) : this;
            }
        }

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator *(float d, Vector2 a) => a * d;
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        readonly float angle;

        internal Quaternion(float angle)
        {
            this.angle = (angle % 360 + 360) % 360;
        }

        public static Quaternion identity => new Quaternion(0);
        public Vector3 eulerAngles => new Vector3(0, 0, angle);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            float radians = rotation.angle * MathF.PI / 180;
            return new Vector3(point.x * MathF.Cos(radians) - point.y * MathF.Sin(radians), point.x * MathF.Sin(radians) + point.y * MathF.Cos(radians), point.z);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)MathF.Floor(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // Never returns maxInclusive here, since NextDouble is below 1; Unity's float Range
            // can return either bound.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }
}
