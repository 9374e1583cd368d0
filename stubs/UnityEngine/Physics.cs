// Stand-in for UnityEngine physics: bodies, joints and colliders keep the values scripts set (no simulation); Raycast hits only the flat terrain.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum RigidbodyInterpolation
    {
        None,
        Interpolate,
        Extrapolate
    }

    public enum CollisionDetectionMode
    {
        Discrete,
        Continuous,
        ContinuousDynamic,
        ContinuousSpeculative
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited,
        Free
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        public CollisionDetectionMode collisionDetectionMode;
        public float sleepThreshold = 0.005f;

        /// <summary>
        /// freezeRotation is the three rotation constraints together.
        /// </summary>
        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) constraints |= RigidbodyConstraints.FreezeRotation;
                else constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }
    }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public struct JointDrive
    {
        public float positionSpring;
        public float positionDamper;
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor;
        public Vector3 axis = new Vector3(1f, 0f, 0f);
        public Vector3 connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
        public bool enablePreprocessing = true;
    }

    public class ConfigurableJoint : Joint
    {
        public Vector3 secondaryAxis = new Vector3(0f, 1f, 0f);
        public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularYMotion = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularZMotion = ConfigurableJointMotion.Free;
        public SoftJointLimit lowAngularXLimit;
        public SoftJointLimit highAngularXLimit;
        public SoftJointLimit angularYLimit;
        public SoftJointLimit angularZLimit;
        public JointDrive yDrive;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
    }

    public class MeshCollider : Collider
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    /// <summary>
    /// What a collision message carries; the host fills gameObject (the other object),
    /// relativeVelocity and contacts.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];

        /// <summary>
        /// Returns the first Collider component on the other object. Unity's collider is the one
        /// actually hit, so the two can differ when that object has several colliders.
        /// </summary>
        public Collider collider { get { return gameObject != null ? gameObject.GetComponent<Collider>() : null; } }
        public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        internal Transform m_Transform;

        public Transform transform { get { return m_Transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// Hits the active terrain's plane (flat at its transform's height) within maxDistance;
        /// nothing else has a collider here. A miss leaves hitInfo empty.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Terrain terrain = Terrain.activeTerrain;
            if (terrain == null) return false;

            float length = direction.magnitude;
            if (length == 0f || direction.y == 0f) return false;
            Vector3 dir = direction * (1f / length);
            // The distance along the unit ray is taken to the plane at the terrain's height. For
            // example, origin y 10, direction (0,-2,0) and terrain at y 0 give dir (0,-1,0) and
            // distance (0-10)/-1 = 10, so the hit point is 10 below the origin.
            float distance = (terrain.transform.position.y - origin.y) / dir.y;
            if (distance < 0f || distance > maxDistance) return false;

            hitInfo.point = origin + dir * distance;
            hitInfo.normal = Vector3.up;
            hitInfo.distance = distance;
            hitInfo.m_Transform = terrain.transform;
            return true;
        }
    }

    /// <summary>
    /// A flat terrain at its transform's height: SampleHeight is the height above the terrain's
    /// own y, so always 0.
    /// </summary>
    public class Terrain : Behaviour
    {
        public static Terrain activeTerrain { get { return Object.FindObjectOfType<Terrain>(); } }

        public float SampleHeight(Vector3 worldPosition)
        {
            return 0f;
        }
    }
}
