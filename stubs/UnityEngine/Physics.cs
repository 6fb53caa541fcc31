// Stand-in for the game engine (UnityEngine): plain physics. A collider is the box of its object's
// lossy scale around its position (rotation ignored); queries and trigger pairs are computed from
// the scene. Bodies hold their velocities; nothing moves by itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only VelocityChange exists here; Unity's ForceMode also has Force, Acceleration and Impulse.
    /// </summary>
    public enum ForceMode { VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 Min { get { return transform.position - Extents; } }
        internal Vector3 Max { get { return transform.position + Extents; } }

        Vector3 Extents
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; }
        }

        internal float DistanceTo(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            Vector3 c = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(p, c);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public Vector3 centerOfMass;

        /// <summary>
        /// The mode is ignored and the velocity changes even on a kinematic body, while Unity
        /// ignores forces added to kinematic bodies.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { velocity = velocity + force; }

        // A torque acts over one physics step of 0.02 s on a body of unit mass.
        public void AddTorque(float x, float y, float z) { angularVelocity = angularVelocity + new Vector3(x, y, z) * 0.02f; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~4;

        internal static List<Collider> Colliders(int layerMask)
        {
            return Host.SceneComponents(typeof(Collider)).ConvertAll(c => (Collider)c)
                .FindAll(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider c in Colliders(layerMask))
            {
                float t;
                if (RayBox(ray, c.Min, c.Max, out t) && t <= maxDistance && (!hit || t < hitInfo.distance))
                {
                    hit = true;
                    hitInfo.distance = t;
                    hitInfo.point = ray.origin + ray.direction * t;
                    hitInfo.collider = c;
                }
            }
            return hit;
        }

        // Slab test; a ray that starts inside a box does not hit it.
        static bool RayBox(Ray ray, Vector3 min, Vector3 max, out float t)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            t = near;
            return near <= far && near >= 0;
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
        {
            foreach (Collider c in Colliders(layerMask))
            {
                // The distance from the segment to a box is convex along the segment.
                float a = 0, b = 1;
                for (int i = 0; i < 60; i++)
                {
                    float m1 = a + (b - a) / 3, m2 = b - (b - a) / 3;
                    if (c.DistanceTo(Vector3.Lerp(start, end, m1)) < c.DistanceTo(Vector3.Lerp(start, end, m2))) b = m2;
                    else a = m1;
                }
                if (c.DistanceTo(Vector3.Lerp(start, end, a)) <= radius) return true;
            }
            return false;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Colliders(layerMask).FindAll(c => c.DistanceTo(position) <= radius).ToArray();
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }
}
