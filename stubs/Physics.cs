// Stand-in for Unity's physics (not Unity's code): colliders are boxes on the world axes, queries
// find them, and a Rigidbody only keeps a velocity that the frame loop moves it by.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Impulse
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112
    }

    public struct LayerMask
    {
        int m_mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { m_mask = mask };
        }

        /// <summary>
        /// Knows Unity's built-in layers only; any other name adds nothing.
        /// </summary>
        public static int GetMask(params string[] layerNames)
        {
            string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = Array.IndexOf(builtIn, layerName);
                if (layer >= 0 && layerName != "")
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    public struct Ray
    {
        Vector3 m_direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            m_direction = direction.Normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction
        {
            get { return m_direction; }
            set { m_direction = value.Normalized; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collision
    {
        // HOST: the collider that was hit, set when the host sends OnCollisionEnter.
        public Collider collider { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        internal virtual Vector3 HalfSize
        {
            // Colliders other than BoxCollider, such as CapsuleCollider, get this fixed 1-unit box
            // whatever their shape. Unity uses each collider's real shape and size.
            get { return new Vector3(0.5f, 0.5f, 0.5f); }
        }

        internal bool Counts
        {
            get { return enabled && !m_destroyed && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector3 HalfSize
        {
            get { return size / 2f; }
        }
    }

    public class CapsuleCollider : Collider
    {
    }

    public struct SoftJointLimit
    {
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 axis;
        public bool autoConfigureConnectedAnchor;
        public Vector3 connectedAnchor;
        public Vector3 swingAxis;
        public SoftJointLimit lowTwistLimit;
        public SoftJointLimit highTwistLimit;
        public SoftJointLimit swing1Limit;
        public SoftJointLimit swing2Limit;
        public float breakForce;
        public float breakTorque;
        public bool enableCollision;
        public bool enableProjection;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += mode == ForceMode.Impulse ? force / mass : force * Engine.k_frameTime / mass;
        }

        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            // The position is ignored, so only velocity changes. Unity also adds torque when the
            // position is away from the centre of mass.
            AddForce(force, mode);
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            // Radius and upwardsModifier are ignored, and the push does not fall off with
            // distance. Unity scales the force by distance and leaves bodies beyond the radius
            // untouched.
            AddForce((transform.position - explosionPosition).Normalized * explosionForce, mode);
        }
    }

    public static class Physics
    {
        static List<Collider> Colliders(int layerMask)
        {
            List<Collider> list = new List<Collider>();
            foreach (Component component in Engine.s_components)
            {
                Collider collider = component as Collider;
                if (collider != null && collider.Counts && (layerMask & (1 << collider.gameObject.layer)) != 0)
                {
                    list.Add(collider);
                }
            }
            return list;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = ~0)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider collider in Colliders(layerMask))
            {
                Vector3 centre = collider.transform.position;
                Vector3 half = collider.HalfSize;
                Vector3 nearest = new Vector3(
                    Math.Clamp(position.x, centre.x - half.x, centre.x + half.x),
                    Math.Clamp(position.y, centre.y - half.y, centre.y + half.y),
                    Math.Clamp(position.z, centre.z - half.z, centre.z + half.z));
                if ((nearest - position).Magnitude <= radius)
                {
                    found.Add(collider);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// The nearest box the ray enters within maxDistance; a box holding the origin is not hit.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = ~0)
        {
            // The default mask of ~0 also takes in colliders on the Ignore Raycast layer, which
            // Unity's default raycast mask leaves out.
            hitInfo = new RaycastHit();
            bool hit = false;
            foreach (Collider collider in Colliders(layerMask))
            {
                float distance;
                Vector3 normal;
                if (Enter(ray, collider, out distance, out normal) && distance <= maxDistance && (!hit || distance < hitInfo.distance))
                {
                    hit = true;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * distance, normal = normal, collider = collider, distance = distance };
                }
            }
            return hit;
        }

        static bool Enter(Ray ray, Collider collider, out float distance, out Vector3 normal)
        {
            Vector3 centre = collider.transform.position;
            Vector3 half = collider.HalfSize;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] min = { centre.x - half.x, centre.y - half.y, centre.z - half.z };
            float[] max = { centre.x + half.x, centre.y + half.y, centre.z + half.z };
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            int axis = -1;
            float side = 0;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(direction[i]) < 1e-8f)
                {
                    if (origin[i] < min[i] || origin[i] > max[i])
                    {
                        distance = 0;
                        normal = Vector3.zero;
                        return false;
                    }
                    continue;
                }
                float t1 = (min[i] - origin[i]) / direction[i];
                float t2 = (max[i] - origin[i]) / direction[i];
                if (Math.Min(t1, t2) > near)
                {
                    near = Math.Min(t1, t2);
                    axis = i;
                    side = direction[i] > 0 ? -1 : 1;
                }
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            float[] n = { 0, 0, 0 };
            if (axis >= 0)
            {
                n[axis] = side;
            }
            normal = new Vector3(n[0], n[1], n[2]);
            return axis >= 0 && near > 0 && near <= far;
        }
    }
}
