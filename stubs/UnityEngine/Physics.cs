// Stand-in of the Unity engine's physics API (raycasts against box colliders, rigidbody velocity,
// triggers, wheel ground contact) for running the game's scripts without Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int mask) { return new LayerMask { value = mask }; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>Every layer but Ignore Raycast (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers, null);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, null);
        }

        /// <summary>Nearest BoxCollider on an active object in the mask (triggers too); a ray starting
        /// inside a box does not hit it. Colliders of the ignored rigidbody are skipped.</summary>
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask, Rigidbody ignore)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            bool found = false;
            float best = maxDistance;
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInScene || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Component c in go.components)
                {
                    // Only BoxColliders are tested, so any other collider here, WheelCollider
                    // included, is never hit, unlike Unity, which casts against every collider
                    // type.
                    BoxCollider box = c as BoxCollider;
                    if (box == null || (ignore != null && box.attachedRigidbody == ignore)) continue;
                    float d;
                    Vector3 n;
                    if (box.Intersect(origin, dir, out d, out n) && d <= best)
                    {
                        best = d;
                        found = true;
                        hit = new RaycastHit { point = origin + dir * d, normal = n, distance = d, collider = box };
                    }
                }
            }
            return found;
        }

        internal static void Reset() { touching = new HashSet<(BoxCollider, BoxCollider)>(); }

        /// <summary>Moves rigidbodies by their velocity, then sends trigger enter/exit.</summary>
        internal static void Step(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            List<BoxCollider> triggers = new List<BoxCollider>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInScene) continue;
                foreach (Component c in go.components)
                {
                    if (c is Rigidbody rb) bodies.Add(rb);
                    if (c is BoxCollider box && box.isTrigger) triggers.Add(box);
                }
            }
            // Positions change by velocity alone, with no gravity, drag or collision response,
            // unlike Unity, where a rigidbody falls under gravity by default and is pushed out of
            // other colliders.
            foreach (Rigidbody rb in bodies)
                rb.transform.position += rb.velocity * dt;

            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody rb in bodies)
                foreach (BoxCollider own in rb.GetComponentsInChildren<BoxCollider>())
                {
                    if (own.attachedRigidbody != rb) continue;
                    foreach (BoxCollider trigger in triggers)
                        if (trigger.attachedRigidbody != rb && own.bounds.Intersects(trigger.bounds))
                            now.Add((own, trigger));
                }
            foreach ((BoxCollider own, BoxCollider trigger) in now)
                if (!touching.Contains((own, trigger))) Notify("OnTriggerEnter", own, trigger);
            foreach ((BoxCollider own, BoxCollider trigger) in touching)
                if (!now.Contains((own, trigger)) && own && trigger && own.gameObject.activeInScene && trigger.gameObject.activeInScene)
                    Notify("OnTriggerExit", own, trigger);
            touching = now;
        }

        static void Notify(string message, BoxCollider own, BoxCollider trigger)
        {
            Engine.SendToLive(trigger.gameObject, message, own);
            Rigidbody rb = own.attachedRigidbody;
            if (rb) Engine.SendToLive(rb.gameObject, message, trigger);
        }
    }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }

        /// <summary>The Rigidbody on this object or the nearest one above it.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>World axis-aligned box around the oriented box.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 e = size * 0.5f, min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z));
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        /// <summary>Slab test in the box's local space (scale included); distance is along the world ray.</summary>
        internal bool Intersect(Vector3 origin, Vector3 dir, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(origin), d = t.InverseTransformPoint(origin + dir) - o;
            float[] lo = { o.x, o.y, o.z }, ld = { d.x, d.y, d.z };
            float[] c = { center.x, center.y, center.z }, h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float min = c[i] - h[i], max = c[i] + h[i];
                if (Math.Abs(ld[i]) < 1e-9f)
                {
                    if (lo[i] < min || lo[i] > max) return false;
                    continue;
                }
                float t1 = (min - lo[i]) / ld[i], t2 = (max - lo[i]) / ld[i];
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
            }
            if (axis < 0 || tmin > tmax || tmin < 0) return false;
            distance = tmin;
            Vector3 local = Vector3.zero, scale = t.lossyScale;
            float sign = ld[axis] > 0 ? -1 : 1;
            if (axis == 0) local = new Vector3(sign / (scale.x != 0 ? scale.x : 1), 0, 0);
            else if (axis == 1) local = new Vector3(0, sign / (scale.y != 0 ? scale.y : 1), 0);
            else local = new Vector3(0, 0, sign / (scale.z != 0 ? scale.z : 1));
            normal = (t.rotation * local).normalized;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        /// <summary>No rotation is simulated: every point moves with the body.</summary>
        public Vector3 GetPointVelocity(Vector3 worldPoint) { return velocity; }
    }

    /// <summary>
    /// Only the spring is kept here, while Unity's JointSpring also has damper and targetPosition.
    /// </summary>
    public struct JointSpring
    {
        public float spring;
    }

    public struct WheelHit
    {
        public Vector3 point, normal;
        public float force;
        public Collider collider;
    }

    public class WheelCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>
        /// Both suspension values are fixed and have no setter, unlike Unity's WheelCollider, where
        /// they can be set.
        /// </summary>
        public float suspensionDistance { get { return 0.3f; } }
        public JointSpring suspensionSpring { get { return new JointSpring { spring = 35000 }; } }

        /// <summary>From the attached rigidbody's speed along the wheel's forward.</summary>
        public float rpm
        {
            get
            {
                Rigidbody rb = attachedRigidbody;
                if (rb == null || radius <= 0) return 0;
                float v = Vector3.Dot(rb.velocity, transform.forward);
                // Unlike Unity, which simulates wheel spin and slip, this gives the rolling rate
                // of a wheel that never slips: at 10 along forward with radius 0.5, the result is
                // 10 / (2π · 0.5) · 60 ≈ 191.
                return v / (2 * Mathf.PI * radius) * 60;
            }
        }

        /// <summary>A ray down from the wheel centre, radius + suspensionDistance long, skipping the car's own colliders.</summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            Vector3 origin = transform.position;
            Rigidbody rb = attachedRigidbody;
            RaycastHit ray;
            if (!gameObject.activeInHierarchy || !Physics.Cast(origin, -transform.up, out ray, radius + suspensionDistance, Physics.DefaultRaycastLayers, rb))
                return false;
            hit.point = ray.point;
            hit.normal = ray.normal;
            hit.collider = ray.collider;
            // The force is the spring times the compression, with no damper term as in Unity's
            // suspension: a hit at 0.6 with radius 0.5 and the fixed 0.3 gives 35000 · 0.2 = 7000.
            hit.force = suspensionSpring.spring * Math.Max(0, radius + suspensionDistance - ray.distance);
            return true;
        }
    }
}
