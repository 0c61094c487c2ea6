// Stand-in for Unity's physics: Rigidbody velocities moved each step by the host, FixedJoint,
// sphere colliders for CheckSphere, and Collision. Contacts are not detected: the host delivers them.
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool useGravity = true;

        public void AddForce(Vector3 force) => velocity += force / mass * Time.fixedDeltaTime;
        public void AddRelativeTorque(Vector3 torque) => angularVelocity += torque / mass * Time.fixedDeltaTime;
    }

    public class FixedJoint : Component { }

    /// <summary>A sphere of the given radius around its object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider;
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public static class Physics
    {
        /// <summary>Every layer but Ignore Raycast (layer 2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>True when an active collider of the scene overlaps the sphere; triggers only with Collide.</summary>
        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction) =>
            Host.Find<Collider>().Any(c => (!c.isTrigger || queryTriggerInteraction == QueryTriggerInteraction.Collide)
                && (c.transform.position - position).magnitude < radius + c.radius);
    }
}
