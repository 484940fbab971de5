// Stand-in for Unity's 3D colliders and rigidbodies: no forces are simulated. Once a frame, two enabled
// box colliders of active objects that start to overlap, one of them a trigger, send OnTriggerEnter to
// each other's objects.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only trigger pairs are detected; rigidbodies store velocity and constraints but nothing
    /// moves them.
    /// </summary>
    [System.Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Collider : Behaviour
    {
        static readonly HashSet<long> touching = new HashSet<long>();
        public bool isTrigger;

        static Collider()
        {
            Engine.physicsStep += SendTriggers;
        }

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        static void SendTriggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (Object o in Engine.FindActive(typeof(Collider)))
            {
                if (((Collider)o).enabled)
                {
                    colliders.Add((Collider)o);
                }
            }
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unlike Unity, which needs a Rigidbody on at least one of the two colliders,
                    // any trigger pair here can fire, and only the Enter message is ever sent.
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds))
                    {
                        continue;
                    }
                    long key = a.GetInstanceID() < b.GetInstanceID()
                        ? ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID()
                        : ((long)b.GetInstanceID() << 32) | (uint)a.GetInstanceID();
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                        b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // Unlike Unity's world-space box, this ignores rotation: the box stays
                // axis-aligned and is sized by lossyScale alone.
                return new Bounds(transform.TransformPoint(center), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// Does nothing in this stub; Unity applies the force to the body.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
    }

    public class HingeJoint2D : Behaviour
    {
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Collider collider;

        public GameObject gameObject
        {
            get { return collider != null ? collider.gameObject : null; }
        }
    }
}
