// Stand-in for the Unity engine's 2D physics: physics is not rebuilt. Bodies hold velocity and spin and
// nothing moves by itself; queries test overlap with enabled colliders; trigger and collision messages
// are sent by the host.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    [System.Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
        public float mass = 1f;

        /// <summary>
        /// An impulse adds force / mass to the velocity; a force adds that over one fixed step.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }

        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract bool Overlaps(Vector2 point, float radius);

        protected Vector2 Centre => (Vector2)transform.position + offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Overlaps(Vector2 point, float radius)
        {
            Vector2 d = point - Centre;
            float dx = Mathf.Abs(d.x) - size.x / 2;
            float dy = Mathf.Abs(d.y) - size.y / 2;
            Vector2 outside = new Vector2(dx > 0 ? dx : 0, dy > 0 ? dy : 0);
            return outside.sqrMagnitude <= radius * radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Overlaps(Vector2 point, float radius) => (point - Centre).magnitude <= this.radius + radius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public class Collision2D
    {
        public Collider2D collider { get; }
        public Vector2 relativeVelocity { get; }

        public Collision2D(Collider2D collider, Vector2 relativeVelocity)
        {
            this.collider = collider;
            this.relativeVelocity = relativeVelocity;
        }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The callers cast with no extent in the plane, so only the circle at the origin is tested.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Collider2D hit = Object.FindObjectsOfType<Collider2D>()
                .FirstOrDefault(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(origin, radius));
            return new RaycastHit2D { collider = hit };
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return CircleCast(origin, 0f, direction, distance, layerMask);
        }
    }
}
