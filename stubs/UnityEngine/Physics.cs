// Stand-in for Unity's engine: the camera's projection, and physics that is not simulated. Bodies
// keep their velocities, forces change them, and the host (or a test) delivers contacts and
// triggers. Raycasts and overlaps test the colliders of active objects as boxes of their
// transform's position and scale.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A perspective camera at its transform's position, looking along +z with the y axis up.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 degrees and private, whereas Unity's Camera exposes fieldOfView as a
        /// property that scripts can read and set.
        /// </summary>
        private float fieldOfView = 60f;

        private float Focal { get { return Screen.height / 2f / (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float f = Focal / d.z;
            return new Vector3(Screen.width / 2f + d.x * f, Screen.height / 2f + d.y * f, d.z);
        }

        /// <summary>The point at depth position.z in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = position.z / Focal;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * f, (position.y - Screen.height / 2f) * f, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 p = new Vector3(position.x, position.y, 1f);
            return new Ray(transform.position, ScreenToWorldPoint(p) - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 Min { get { return transform.position - Half; } }
        internal Vector3 Max { get { return transform.position + Half; } }

        private Vector3 Half
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)) / 2f;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public float maxAngularVelocity = 7f;

        /// <summary>A force over one fixed step: the velocity changes by force / mass * step.</summary>
        public void AddForce(Vector3 force)
        {
            // The velocity changes at once, even when isKinematic is set. Unity applies the force
            // during the next physics step, and not at all to a kinematic body.
            velocity += force / mass * Time.fixedDeltaTime;
        }

        /// <summary>Pushes away from the centre, falling off linearly to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float falloff = 1f - d.magnitude / explosionRadius;
            if (falloff > 0f)
                AddForce(d.normalized * explosionForce * falloff);
        }
    }

    /// <summary>Adds its torque to the body's angular velocity each fixed step.</summary>
    public class ConstantForce : Behaviour
    {
        public Vector3 torque;

        internal void Apply(float step)
        {
            Rigidbody body = rigidbody;
            if (body == null || body.isKinematic || !enabled)
                return;
            body.angularVelocity += torque / body.mass * step;
            if (body.angularVelocity.magnitude > body.maxAngularVelocity)
                body.angularVelocity = body.angularVelocity.normalized * body.maxAngularVelocity;
        }
    }

    public class HingeJoint : Component
    {
        public Vector3 axis = Vector3.right;
        public Vector3 anchor;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) : this()
        {
            this.point = point;
            this.normal = normal;
        }

        public Vector3 point { get; private set; }
        public Vector3 normal { get; private set; }
    }

    /// <summary>The host builds it to deliver a contact with another collider.</summary>
    public class Collision
    {
        public Collision(Collider collider, params ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts;
        }

        public Collider collider { get; private set; }
        public ContactPoint[] contacts { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics
    {
        private static List<Collider> Colliders()
        {
            return Host.Components<Collider>().FindAll(c => c.enabled);
        }

        /// <summary>The nearest box that the ray enters.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float enter = 0f, exit = float.MaxValue;
                Vector3 min = c.Min, max = c.Max;
                bool hit = true;
                for (int axis = 0; axis < 3 && hit; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (System.Math.Abs(d) < 1e-9f)
                        hit = o >= lo && o <= hi;
                    else
                    {
                        float t1 = (lo - o) / d, t2 = (hi - o) / d;
                        enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                        exit = Mathf.Min(exit, Mathf.Max(t1, t2));
                        hit = enter <= exit;
                    }
                }
                if (hit && enter < best)
                {
                    best = enter;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * enter };
                }
            }
            return best < float.MaxValue;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
                if ((nearest - position).sqrMagnitude <= radius * radius)
                    list.Add(c);
            }
            return list.ToArray();
        }
    }
}
