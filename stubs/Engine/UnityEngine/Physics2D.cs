// Stand-in for UnityEngine.Physics2D and 2D colliders (engine physics): point and ray queries on polygon colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        [SerializeField] private Vector2 m_Offset;

        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        /// <summary>
        /// A collider type that does not override this never reports a point inside. It also has no
        /// world paths, so Physics2D queries never find it. In Unity, each collider shape tests its
        /// own geometry.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point)
        {
            return false;
        }

        // World-space outlines of the collider.
        internal virtual List<Vector2[]> WorldPaths()
        {
            return new List<Vector2[]>();
        }
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        [SerializeField] private List<Vector2[]> m_Paths = new List<Vector2[]>();

        public int pathCount
        {
            get { return m_Paths.Count; }
            set
            {
                while (m_Paths.Count < value) m_Paths.Add(new Vector2[0]);
                while (m_Paths.Count > value) m_Paths.RemoveAt(m_Paths.Count - 1);
            }
        }

        public void SetPath(int index, Vector2[] points)
        {
            if (index >= m_Paths.Count)
            {
                pathCount = index + 1;
            }
            m_Paths[index] = (Vector2[])points.Clone();
        }

        internal override List<Vector2[]> WorldPaths()
        {
            List<Vector2[]> list = new List<Vector2[]>();
            foreach (Vector2[] path in m_Paths)
            {
                Vector2[] w = new Vector2[path.Length];
                for (int i = 0; i < path.Length; i++)
                {
                    w[i] = transform.TransformPoint(path[i] + offset);
                }
                list.Add(w);
            }
            return list;
        }

        public override bool OverlapPoint(Vector2 point)
        {
            return Physics2D.Inside(WorldPaths(), point);
        }
    }

    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        internal Vector2 m_Point;
        internal float m_Distance;

        public Collider2D collider { get { return m_Collider; } }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.m_Collider != null;
        }
    }

    public static class Physics2D
    {
        private static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject go in GameObject.LiveObjects())
            {
                foreach (Component c in go.m_Components)
                {
                    Collider2D col = c as Collider2D;
                    if (col != null && !col.m_Destroyed && col.enabled)
                    {
                        yield return col;
                    }
                }
            }
        }

        // Even-odd rule over all paths.
        internal static bool Inside(List<Vector2[]> paths, Vector2 p)
        {
            bool inside = false;
            foreach (Vector2[] poly in paths)
            {
                for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                {
                    if ((poly[i].y > p.y) != (poly[j].y > p.y) &&
                        p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    {
                        inside = !inside;
                    }
                }
            }
            return inside;
        }

        /// <summary>
        /// No layer mask is applied here or in Raycast, so colliders on every layer are found.
        /// Unity's default queries skip the Ignore Raycast layer.
        /// </summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (Collider2D c in Colliders())
            {
                if (c.OverlapPoint(point))
                {
                    return c;
                }
            }
            return null;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return Raycast(origin, direction, float.PositiveInfinity);
        }

        // The nearest collider along the ray; one that holds the origin is hit at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.PositiveInfinity;
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                List<Vector2[]> paths = c.WorldPaths();
                if (Inside(paths, origin))
                {
                    if (0f < bestT)
                    {
                        bestT = 0f;
                        best.m_Collider = c;
                        best.m_Point = origin;
                    }
                    continue;
                }
                foreach (Vector2[] poly in paths)
                {
                    for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                    {
                        Vector2 a = poly[j];
                        Vector2 e = poly[i] - a;
                        float den = d.x * e.y - d.y * e.x;
                        if (den == 0f)
                        {
                            continue;
                        }
                        Vector2 w = a - origin;
                        float t = (w.x * e.y - w.y * e.x) / den;
                        float u = (w.x * d.y - w.y * d.x) / den;
                        if (t >= 0f && u >= 0f && u <= 1f && t <= distance && t < bestT)
                        {
                            bestT = t;
                            best.m_Collider = c;
                            best.m_Point = origin + d * t;
                        }
                    }
                }
            }
            best.m_Distance = best.m_Collider != null ? bestT : 0f;
            return best;
        }
    }
}
