/*
 * Stand-in for the Unity engine: vectors, rotations, colours, transforms, and the raycast that
 * finds the object drawn at a screen point (there is no renderer).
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
        /// <summary>
        /// Compares exactly, unlike Unity, whose == treats two vectors within a tiny distance of
        /// each other as equal.
        /// </summary>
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
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(double x, double y, double z, double w) { this.x = (float)x; this.y = (float)y; this.z = (float)z; this.w = (float)w; }

        // z、x、yの順に回す
        public static Quaternion Euler(Vector3 e)
        {
            double r = Math.PI / 360, cx = Math.Cos(e.x * r), sx = Math.Sin(e.x * r), cy = Math.Cos(e.y * r),
                sy = Math.Sin(e.y * r), cz = Math.Cos(e.z * r), sz = Math.Sin(e.z * r);
            return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz,
                cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
        }

        /// <summary>
        /// Gives x in -90..90 and y, z in -180..180, unlike Unity, whose eulerAngles lie in 0..360.
        /// </summary>
        public Vector3 eulerAngles => new Vector3(
            (float)(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f)) * 180 / Math.PI),
            (float)(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * 180 / Math.PI),
            (float)(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * 180 / Math.PI));

        // 近い向きを通って球面補間する（tは0〜1に丸める）
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, k = dot < 0 ? -1 : 1;
            double th = Math.Acos(Math.Min(Math.Abs(dot), 1)), s = Math.Sin(th);
            double ka = s < 1e-6 ? 1 - t : Math.Sin((1 - t) * th) / s, kb = (s < 1e-6 ? t : Math.Sin(t * th) / s) * k;
            return new Quaternion(a.x * ka + b.x * kb, a.y * ka + b.y * kb, a.z * ka + b.z * kb, a.w * ka + b.w * kb);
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
        public Quaternion rotation { get => Quaternion.Euler(angles); set => localEulerAngles = value.eulerAngles; }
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
        /// <summary>
        /// The ray only carries the screen point as its origin, unlike Unity, which casts from the
        /// camera into the scene.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = pos };
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            // Hits the first active object, in Engine.objects order, whose collider's screen point
            // lies within 6 of the origin on both axes, not a geometric cast as in Unity.
            hit = new RaycastHit
            {
                collider = Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>())
                    .FirstOrDefault(c => c != null && Math.Abs(c.screenPoint.x - ray.origin.x) < 6 && Math.Abs(c.screenPoint.y - ray.origin.y) < 6)
            };
            return hit.collider != null;
        }
    }
}
