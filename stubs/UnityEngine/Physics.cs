// Stand-in for the engine's physics on a flat ground (see shared/engine.md): bodies move by their
// velocity in x and z, colliders are spheres, and Host sends the contact messages.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag, angularDrag, mass = 1;

        /// <summary>An impulse, the only mode the scripts use: adds force/mass to the velocity.</summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force / mass;

        internal void Move(float step)
        {
            transform.position += new Vector3(velocity.x, 0, velocity.z) * step;
            velocity *= Mathf.Clamp01(1 - drag * step);
        }
    }

    /// <summary>A sphere around its object: radius times the object's localScale.x.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;

        internal float WorldRadius => radius * transform.localScale.x;
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        internal Collision(GameObject other) => gameObject = other;
    }

    public static class Physics
    {
        /// <summary>The active colliders that touch the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var hits = new List<Collider>();
            foreach (Collider c in Host.LiveColliders())
                if (Vector3.Distance(c.transform.position, position) < radius + c.WorldRadius)
                    hits.Add(c);
            return hits.ToArray();
        }
    }
}
