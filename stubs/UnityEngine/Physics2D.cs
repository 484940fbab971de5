// Stand-in for Unity's 2D colliders and Physics2D point queries: axis-aligned boxes from the
// transform's position and scale, no forces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(offset), new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0f));
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>Every enabled collider of an active object under the point, nearest the camera (lowest z) first.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Object o in Engine.FindActive(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.enabled && c.OverlapPoint(point))
                {
                    hits.Add(c);
                }
            }
            // Among colliders at the same depth, the one created last is on top.
            hits.Reverse();
            return hits.OrderBy(c => c.transform.position.z).ToArray();
        }
    }
}
