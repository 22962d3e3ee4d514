// Stand-in for the Unity engine: 2D trigger colliders and overlap queries, 3D sphere overlap, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get { return transform.TransformPoint(offset); }
        }

        internal virtual Vector2 HalfSize
        {
            get { return Vector2.zero; }
        }

        internal bool Live
        {
            get { return !destroyed && isActiveAndEnabled; }
        }

        internal bool Overlaps(Collider2D other)
        {
            // Boxes are compared as axis-aligned rectangles, so a rotated BoxCollider2D keeps its
            // unrotated footprint. Unity turns the box with its transform.
            return Overlap(Center, HalfSize, this is CircleCollider2D, other.Center, other.HalfSize, other is CircleCollider2D);
        }

        internal static bool Overlap(Vector2 ac, Vector2 ah, bool aCircle, Vector2 bc, Vector2 bh, bool bCircle)
        {
            if (!aCircle && bCircle)
            {
                return Overlap(bc, bh, true, ac, ah, false);
            }
            Vector2 d = bc - ac;
            if (aCircle && bCircle)
            {
                return d.magnitude <= ah.x + bh.x;
            }
            if (aCircle)
            {
                return new Vector2(d.x - Mathf.Clamp(d.x, -bh.x, bh.x), d.y - Mathf.Clamp(d.y, -bh.y, bh.y)).magnitude <= ah.x;
            }
            return Math.Abs(d.x) <= ah.x + bh.x && Math.Abs(d.y) <= ah.y + bh.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }

        internal override Vector2 HalfSize
        {
            get { return new Vector2(WorldRadius, WorldRadius); }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y)) * 0.5f;
            }
        }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<long> touching = new HashSet<long>();

        /// <summary>
        /// The default mask of -1 takes in every layer. Unity's default, DefaultRaycastLayers,
        /// leaves out the Ignore Raycast layer.
        /// </summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = -1)
        {
            Collider2D[] all = OverlapCircleAll(point, radius, layerMask);
            return all.Length > 0 ? all[0] : null;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Component c in Engine.components)
            {
                if (c is Collider2D col && col.Live && (layerMask & (1 << col.gameObject.layer)) != 0 && Collider2D.Overlap(point, new Vector2(radius, radius), true, col.Center, col.HalfSize, col is CircleCollider2D))
                {
                    found.Add(col);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Only OnTriggerEnter2D is sent, once per pair when it starts touching, and no Rigidbody2D
        /// is required. Unity also sends OnTriggerStay2D and OnTriggerExit2D, and it needs a
        /// Rigidbody2D on one of the pair.
        /// </summary>
        internal static void TriggerPass()
        {
            List<Collider2D> live = new List<Collider2D>();
            foreach (Component c in Engine.components)
            {
                if (c is Collider2D col && col.Live)
                {
                    live.Add(col);
                }
            }
            HashSet<long> now = new HashSet<long>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.Live || !b.Live || !a.Overlaps(b))
                    {
                        continue;
                    }
                    long key = ((long)a.GetInstanceID() << 32) | (uint)b.GetInstanceID();
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        Notify(a, b);
                        Notify(b, a);
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour b in self.GetComponents<MonoBehaviour>())
            {
                Engine.Send(b, "OnTriggerEnter2D", other);
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * WorldRadius)); }
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents)
        {
            List<Collider> found = new List<Collider>();
            foreach (Component c in Engine.components)
            {
                // Only SphereCollider components are tested, and the box is never rotated. Unity's
                // OverlapBox tests every collider type.
                if (c is SphereCollider s && !s.destroyed && s.enabled && s.gameObject.activeInHierarchy)
                {
                    Vector3 d = s.bounds.center - center;
                    Vector3 outside = new Vector3(d.x - Mathf.Clamp(d.x, -halfExtents.x, halfExtents.x), d.y - Mathf.Clamp(d.y, -halfExtents.y, halfExtents.y), d.z - Mathf.Clamp(d.z, -halfExtents.z, halfExtents.z));
                    if (outside.sqrMagnitude <= s.WorldRadius * s.WorldRadius)
                    {
                        found.Add(s);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public struct LayerMask
    {
        int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int mask)
        {
            return new LayerMask { m_Mask = mask };
        }
    }
}
