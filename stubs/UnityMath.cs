// Stand-in for Unity's vectors, rotations, sphere colliders, raycasts, rigidbodies, cameras and
// navigation agents: plain geometry, stepped by Engine.Frame.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(Dot(this, this));
        /// <summary>
        /// Divides by the magnitude, so a zero vector gives NaN here. Unity returns a zero vector
        /// when the magnitude is too small.
        /// </summary>
        public Vector3 normalized => this * (1 / magnitude);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            var a = axis.normalized * MathF.Sin(half);
            return new Quaternion(a.x, a.y, a.z, MathF.Cos(half));
        }
        /// <summary>Unity's order: z, then x, then y, in degrees.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, new Vector3(0, 0, 1));
        /// <summary>The rotation, without roll, whose forward is the given direction.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            return Euler(-MathF.Asin(f.y) * 180 / MathF.PI, MathF.Atan2(f.x, f.z) * 180 / MathF.PI, 0);
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1;
            float angle = MathF.Acos(Math.Min(1, d * sign)), sin = MathF.Sin(angle);
            float wa = sin < 1e-5f ? 1 - t : MathF.Sin((1 - t) * angle) / sin, wb = (sin < 1e-5f ? t : MathF.Sin(t * angle) / sin) * sign;
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    /// <summary>A sphere of this radius at its transform.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object that the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            var d = direction.normalized;
            foreach (var c in Object.FindObjectsOfType<Collider>())
            {
                var o = origin - c.transform.position;
                float b = Vector3.Dot(o, d), q = Vector3.Dot(o, o) - c.radius * c.radius, disc = b * b - q;
                if (q <= 0 || disc < 0) continue;
                float t = -b - MathF.Sqrt(disc);
                if (t < 0 || t > maxDistance) continue;
                maxDistance = t;
                hit = new RaycastHit { transform = c.transform, point = origin + d * t };
            }
            return hit.transform != null;
        }
    }

    /// <summary>A pinhole camera, 60 degrees high, over Screen.width x Screen.height.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public Ray ScreenPointToRay(Vector3 p)
        {
            // The vertical field of view is fixed at 60 degrees. Unity's Camera.fieldOfView can be
            // changed.
            float h = MathF.Tan(MathF.PI / 6);
            var local = new Vector3((2 * p.x / Screen.width - 1) * h * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * h, 1);
            // The ray starts at the camera's position. Unity starts it on the camera's near clip
            // plane.
            return new Ray { origin = transform.position, direction = (transform.rotation * local).normalized };
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight to its destination at speed while enabled; no navmesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        public void Warp(Vector3 position) => transform.position = position;
        /// <summary>
        /// Always returns true and stores the target without any path. Unity returns false when the
        /// destination cannot be requested.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; return true; }
        internal void Move(float dt)
        {
            if (!(destination is Vector3 target)) return;
            var off = target - transform.position;
            // The agent moves only and never turns. In Unity, with updateRotation on by default,
            // the agent turns to face its heading.
            transform.position = off.magnitude <= speed * dt ? target : transform.position + off.normalized * (speed * dt);
        }
    }
}
