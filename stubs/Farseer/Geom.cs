// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using System;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>
    /// A polygon carried by a body. Its outline is the given vertices with their centroid moved to
    /// the body position, turned by the rotation offset and moved by the offset, then carried by the
    /// body's position and rotation.
    /// </summary>
    public class Geom
    {
        private readonly Body m_Body;
        private readonly Vector2[] m_Local;
        private readonly Vector2[] m_World;
        private bool m_Placed;
        private Vector2 m_PlacedPosition;
        private float m_PlacedRotation;
        private float m_MinX;
        private float m_MinY;
        private float m_MaxX;
        private float m_MaxY;
        internal bool m_Disposed;

        internal Geom(Body body, Vertices vertices, Vector2 offset, float rotationOffset)
        {
            m_Body = body;
            Vector2 centroid = vertices.GetCentroid();
            m_Local = new Vector2[vertices.Count];
            for (int i = 0; i < m_Local.Length; i++)
            {
                m_Local[i] = Rotate(vertices[i] - centroid, rotationOffset) + offset;
            }
            m_World = new Vector2[m_Local.Length];
            CollisionCategories = CollisionCategory.All;
            CollidesWith = CollisionCategory.All;
            CollisionResponseEnabled = true;
        }

        public CollisionCategory CollisionCategories { get; set; }

        public CollisionCategory CollidesWith { get; set; }

        /// <summary>
        /// The simulator never pushes apart geoms that share a nonzero group.
        /// </summary>
        public int CollisionGroup { get; set; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public float RestitutionCoefficient { get; set; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public float FrictionCoefficient { get; set; }

        /// <summary>
        /// When false the geom is neither pushed nor pushes, but Collide still reports overlaps.
        /// </summary>
        public bool CollisionResponseEnabled { get; set; }

        /// <summary>
        /// The outline in world space, as it stands now.
        /// </summary>
        public Vertices WorldVertices
        {
            get
            {
                Place();
                return new Vertices(m_World);
            }
        }

        /// <summary>
        /// True when the two outlines overlap, whatever their categories.
        /// </summary>
        public bool Collide(Geom geom)
        {
            Place();
            geom.Place();
            if (!BoundsOverlap(geom))
            {
                return false;
            }
            for (int i = 0; i < m_World.Length; i++)
            {
                Vector2 a = m_World[i];
                Vector2 b = m_World[(i + 1) % m_World.Length];
                for (int j = 0; j < geom.m_World.Length; j++)
                {
                    if (Cross(a, b, geom.m_World[j], geom.m_World[(j + 1) % geom.m_World.Length]))
                    {
                        return true;
                    }
                }
            }
            // No edges cross, so the outlines overlap only if one lies inside the other.
            return Contains(geom.m_World[0]) || geom.Contains(m_World[0]);
        }

        /// <summary>
        /// The simulator drops the geom at its next step.
        /// </summary>
        public void Dispose()
        {
            m_Disposed = true;
        }

        internal Body Body
        {
            get { return m_Body; }
        }

        internal float MinX
        {
            get { return m_MinX; }
        }

        internal float MaxX
        {
            get { return m_MaxX; }
        }

        internal Vector2[] Points
        {
            get { return m_World; }
        }

        /// <summary>
        /// Brings the world outline and its bounding box up to date with the body.
        /// </summary>
        internal void Place()
        {
            Vector2 position = m_Body.Position;
            float rotation = m_Body.Rotation;
            if (m_Placed && position == m_PlacedPosition && rotation == m_PlacedRotation)
            {
                return;
            }
            m_Placed = true;
            m_PlacedPosition = position;
            m_PlacedRotation = rotation;
            m_MinX = float.MaxValue;
            m_MinY = float.MaxValue;
            m_MaxX = float.MinValue;
            m_MaxY = float.MinValue;
            float cos = (float)Math.Cos(rotation);
            float sin = (float)Math.Sin(rotation);
            for (int i = 0; i < m_Local.Length; i++)
            {
                Vector2 local = m_Local[i];
                Vector2 p = new Vector2(position.X + local.X * cos - local.Y * sin, position.Y + local.X * sin + local.Y * cos);
                m_World[i] = p;
                m_MinX = Math.Min(m_MinX, p.X);
                m_MinY = Math.Min(m_MinY, p.Y);
                m_MaxX = Math.Max(m_MaxX, p.X);
                m_MaxY = Math.Max(m_MaxY, p.Y);
            }
        }

        /// <summary>
        /// Bounding boxes as of the last Place.
        /// </summary>
        internal bool BoundsOverlap(Geom geom)
        {
            return m_MinX < geom.m_MaxX && geom.m_MinX < m_MaxX && m_MinY < geom.m_MaxY && geom.m_MinY < m_MaxY;
        }

        /// <summary>
        /// Even-odd point in polygon test, so it holds for concave outlines too.
        /// </summary>
        internal bool Contains(Vector2 p)
        {
            if (p.X <= m_MinX || p.X >= m_MaxX || p.Y <= m_MinY || p.Y >= m_MaxY)
            {
                return false;
            }
            bool inside = false;
            for (int i = 0, j = m_World.Length - 1; i < m_World.Length; j = i++)
            {
                Vector2 a = m_World[i];
                Vector2 b = m_World[j];
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < a.X + (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y))
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// The point of the outline nearest to p.
        /// </summary>
        internal Vector2 NearestOnOutline(Vector2 p)
        {
            Vector2 nearest = p;
            float best = float.MaxValue;
            for (int i = 0, j = m_World.Length - 1; i < m_World.Length; j = i++)
            {
                Vector2 a = m_World[i];
                Vector2 b = m_World[j];
                float ex = b.X - a.X;
                float ey = b.Y - a.Y;
                float lengthSquared = ex * ex + ey * ey;
                float t = lengthSquared > 0 ? ((p.X - a.X) * ex + (p.Y - a.Y) * ey) / lengthSquared : 0;
                t = Math.Max(0, Math.Min(1, t));
                float qx = a.X + ex * t;
                float qy = a.Y + ey * t;
                float distanceSquared = (qx - p.X) * (qx - p.X) + (qy - p.Y) * (qy - p.Y);
                if (distanceSquared < best)
                {
                    best = distanceSquared;
                    nearest = new Vector2(qx, qy);
                }
            }
            return nearest;
        }

        private static Vector2 Rotate(Vector2 v, float angle)
        {
            float cos = (float)Math.Cos(angle);
            float sin = (float)Math.Sin(angle);
            return new Vector2(v.X * cos - v.Y * sin, v.X * sin + v.Y * cos);
        }

        /// <summary>
        /// True when segment ab and segment cd properly cross.
        /// </summary>
        private static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Vertices.Cross(c, d, a);
            float d2 = Vertices.Cross(c, d, b);
            float d3 = Vertices.Cross(a, b, c);
            float d4 = Vertices.Cross(a, b, d);
            return ((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0));
        }
    }
}
