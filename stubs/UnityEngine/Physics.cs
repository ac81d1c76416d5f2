/*
 * Stand-in for the game engine's physics components. There is no simulation and no collision
 * detection: bodies keep the positions and rotations they are given, forces change only their
 * velocity, and the host delivers contacts with SendMessage("OnTriggerEnter", collider) or
 * SendMessage("OnCollisionEnter", collision) where the physics engine would.
 */
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public enum ForceMode
    {
        Force,
        Impulse
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        public void MovePosition(Vector3 position) => this.position = position;
        public void MoveRotation(Quaternion rotation) => this.rotation = rotation;

        /// <summary>A force acts over one physics step; an impulse acts at once.</summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1);
        }

        /// <summary>Pushes away from a point lowered by upwardsModifier, weaker with distance, none beyond radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 away = position - (explosionPosition - Vector3.up * upwardsModifier);
            if (away.magnitude > explosionRadius)
            {
                return;
            }
            AddForce(away.normalized * explosionForce * (1 - away.magnitude / explosionRadius), mode);
        }
    }

    public class PhysicMaterial : Object
    {
        public float bounciness;
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        PhysicMaterial _material;

        /// <summary>This collider's own material, made on first use.</summary>
        public PhysicMaterial material => _material ??= new PhysicMaterial();

        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public bool isTrigger;
    }

    /// <summary>A contact as the physics engine reports it, made by the host.</summary>
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
        public bool enablePreprocessing = true;
        public bool enableProjection;
        public float projectionDistance = 0.1f;
        public float projectionAngle = 180;
        public Vector3 axis = Vector3.right;
    }
}
