/*
 * Stand-in for the Unity engine: vectors, colours, transforms, and the raycast that finds the
 * object drawn at a screen point (there is no renderer).
 */
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public override bool Equals(object o) => o is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";

        // 向きを球面補間し、長さを線形補間する（tは0〜1に丸める）
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float la = a.magnitude, lb = b.magnitude;
            if (la < 1e-6f || lb < 1e-6f) return a + (b - a) * t;
            Vector3 na = a * (1 / la), nb = b * (1 / lb);
            float dot = Math.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1f, 1f);
            Vector3 rel = nb - na * dot;
            Vector3 dir = rel.magnitude < 1e-6f ? na
                : na * (float)Math.Cos(Math.Acos(dot) * t) + rel * (1 / rel.magnitude) * (float)Math.Sin(Math.Acos(dot) * t);
            return dir * (la + (lb - la) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class Transform : Component
    {
        // 親子関係はないのでローカルとワールドは同じ
        public Vector3 localPosition;
        Vector3 angles;
        public Vector3 position { get => localPosition; set => localPosition = value; }
        public Vector3 localEulerAngles { get => angles; set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public void Rotate(float x, float y, float z) => localEulerAngles = angles + new Vector3(x, y, z);
        static float Wrap(float a) => ((a % 360) + 360) % 360;
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    /// <summary>Drawn at its own screen point inside the view area.</summary>
    public class Collider : Component
    {
        public Vector2 screenPoint;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = pos };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit
            {
                collider = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>())
                    .FirstOrDefault(c => c != null && Math.Abs(c.screenPoint.x - ray.origin.x) < 6 && Math.Abs(c.screenPoint.y - ray.origin.y) < 6)
            };
            return hit.collider != null;
        }
    }
}
