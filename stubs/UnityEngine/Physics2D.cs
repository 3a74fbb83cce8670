// Stand-in for the Unity engine (4.x API): 2D colliders in world space, point queries and trigger contacts.
// Not Unity's code: a plain host written from what the scripts call (no rigid bodies, no rotation of shapes).

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>Whether the world point lies inside the shape.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            return Overlaps(point, 0);
        }

        /// <summary>Whether a circle of the given world radius around point touches the shape.</summary>
        internal virtual bool Overlaps(Vector2 point, float radius)
        {
            return false;
        }

        internal bool Overlaps(Collider2D other)
        {
            CircleCollider2D circle = other as CircleCollider2D;
            if (circle != null)
                return Overlaps(circle.transform.position, circle.WorldRadius());
            circle = this as CircleCollider2D;
            if (circle != null)
                return other.Overlaps(circle.transform.position, circle.WorldRadius());
            Vector2 min, max, otherMin, otherMax;
            ((BoxCollider2D)this).WorldBox(out min, out max);
            ((BoxCollider2D)other).WorldBox(out otherMin, out otherMax);
            return min.x <= otherMax.x && otherMin.x <= max.x && min.y <= otherMax.y && otherMin.y <= max.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal void WorldBox(out Vector2 min, out Vector2 max)
        {
            Vector2 c = transform.position;
            Vector3 scale = transform.lossyScale;
            float halfX = Mathf.Abs(size.x * scale.x) / 2, halfY = Mathf.Abs(size.y * scale.y) / 2;
            min = new Vector2(c.x - halfX, c.y - halfY);
            max = new Vector2(c.x + halfX, c.y + halfY);
        }

        internal override bool Overlaps(Vector2 point, float radius)
        {
            Vector2 min, max;
            WorldBox(out min, out max);
            float dx = Mathf.Max(Mathf.Max(min.x - point.x, 0), point.x - max.x);
            float dy = Mathf.Max(Mathf.Max(min.y - point.y, 0), point.y - max.y);
            return dx * dx + dy * dy <= radius * radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius()
        {
            Vector3 scale = transform.lossyScale;
            return radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
        }

        internal override bool Overlaps(Vector2 point, float otherRadius)
        {
            Vector2 d = point - (Vector2)transform.position;
            float reach = WorldRadius() + otherRadius;
            return d.x * d.x + d.y * d.y <= reach * reach;
        }
    }

    public class Physics2D
    {
        /// <summary>The first active collider on a layer in layerMask that contains the point.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D collider in Engine.Colliders())
            {
                if ((layerMask & (1 << collider.gameObject.layer)) != 0 && collider.OverlapPoint(point))
                    return collider;
            }
            return null;
        }
    }
}
