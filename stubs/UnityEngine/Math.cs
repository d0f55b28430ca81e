// Stand-in for the Unity engine: vectors, rotations, colours and the small maths the scripts use.
// The arithmetic is handed to System.Numerics.
using Num = System.Numerics;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Num.Vector3 v) : this(v.X, v.Y, v.Z) { }
        internal Num.Vector3 N => new Num.Vector3(x, y, z);

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public float magnitude => N.Length();
        public Vector3 normalized => magnitude > 1e-5f ? new Vector3(Num.Vector3.Normalize(N)) : zero;
        public void Normalize() => this = normalized;
        public static float Distance(Vector3 a, Vector3 b) => Num.Vector3.Distance(a.N, b.N);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.N + b.N);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.N - b.N);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.N * d);
        public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.N * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => N.GetHashCode();
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    /// <summary>Euler angles in degrees apply z, then x, then y, as in Unity.</summary>
    public struct Quaternion
    {
        public float x, y, z, w;
        internal Quaternion(Num.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Num.Quaternion N => new Num.Quaternion(x, y, z, w);
        const float Rad = System.MathF.PI / 180f;

        public static Quaternion identity => new Quaternion(Num.Quaternion.Identity);
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(Num.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(Num.Quaternion.CreateFromAxisAngle(Num.Vector3.Normalize(axis.N), angle * Rad));
        public static Quaternion LookRotation(Vector3 forward)
        {
            if (forward.magnitude < 1e-5f) return identity;
            var f = forward.normalized;
            return Euler(System.MathF.Asin(-f.y) / Rad, System.MathF.Atan2(f.x, f.z) / Rad, 0);
        }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Num.Quaternion.Lerp(a.N, b.N, System.Math.Clamp(t, 0, 1)));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) =>
            new Quaternion(Num.Quaternion.Slerp(a.N, b.N, System.Math.Clamp(t, 0, 1)));
        internal Quaternion inverse => new Quaternion(Num.Quaternion.Inverse(N));

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.N * b.N);
        public static Vector3 operator *(Quaternion q, Vector3 v) => new Vector3(Num.Vector3.Transform(v.N, q.N));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
                float ex, ey, ez;
                if (System.MathF.Abs(f.y) > 0.9999f)
                {
                    ex = f.y < 0 ? 90 : -90; ez = 0; ey = System.MathF.Atan2(-r.z, r.x) / Rad;
                }
                else
                {
                    ex = System.MathF.Asin(-f.y) / Rad; ey = System.MathF.Atan2(f.x, f.z) / Rad; ez = System.MathF.Atan2(r.y, u.y) / Rad;
                }
                return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
            }
        }
        static float Wrap(float a) { a %= 360; if (a < 0) a += 360; return a >= 359.9995f ? 0 : a; }
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.MathF.Abs(f);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            System.MathF.Abs(target - current) <= maxDelta ? target : current + System.MathF.Sign(target - current) * maxDelta;
        /// <summary>
        /// The % keeps the sign of t, so PingPong(-1, 2) gives -1 here, while Unity wraps t first
        /// and gives 1.
        /// </summary>
        public static float PingPong(float t, float length)
        {
            float m = t % (2 * length);
            return length - System.MathF.Abs(m - length);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color blue => new Color(0, 0, 1);
        public static Color Lerp(Color x, Color y, float t)
        {
            t = System.Math.Clamp(t, 0, 1);
            var v = Num.Vector4.Lerp(new Num.Vector4(x.r, x.g, x.b, x.a), new Num.Vector4(y.r, y.g, y.b, y.a), t);
            return new Color(v.X, v.Y, v.Z, v.W);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
        public override string ToString() => $"({x}, {y}, {width}, {height})";
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>Upper bound excluded.</summary>
        public static int Range(int min, int max) => rng.Next(min, max);
    }
}
