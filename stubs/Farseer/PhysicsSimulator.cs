// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Moves the bodies, then pushes moving bodies out of the geoms they overlap.
    /// </summary>
    public class PhysicsSimulator
    {
        // A push leaves this much overlap, so a body resting on a surface still touches it.
        private const float Slop = 0.1f;

        // Most pushes one pair of geoms gets in a step.
        private const int Passes = 4;

        private static readonly Comparison<Geom> s_ByLeftEdge = (a, b) => a.MinX.CompareTo(b.MinX);

        private readonly Vector2 m_Gravity;
        private readonly List<Geom> m_Active = new List<Geom>();

        public PhysicsSimulator(Vector2 gravity)
        {
            m_Gravity = gravity;
            BodyList = new List<Body>();
            GeomList = new List<Geom>();
        }

        public List<Body> BodyList { get; private set; }

        public List<Geom> GeomList { get; private set; }

        /// <summary>
        /// Stored only.
        /// </summary>
        public bool EnableDiagnostics { get; set; }

        /// <summary>
        /// Advances dt seconds: gravity and forces change the velocity of each enabled, non-static
        /// body, the velocity moves it, and the forces are cleared. Then each moving body is pushed
        /// out of the geoms it overlaps, and its velocity into them is removed.
        /// </summary>
        public void Update(float dt)
        {
            BodyList.RemoveAll(body => body.m_Disposed);
            GeomList.RemoveAll(geom => geom.m_Disposed);
            foreach (Body body in BodyList)
            {
                body.Step(m_Gravity, dt);
            }

            // Only geoms that push or get pushed take part. Sorted by the left edge of their
            // bounding boxes, each one is paired only with those that start before it ends.
            m_Active.Clear();
            foreach (Geom geom in GeomList)
            {
                if (geom.CollisionResponseEnabled && geom.Body.Enabled)
                {
                    geom.Place();
                    m_Active.Add(geom);
                }
            }
            m_Active.Sort(s_ByLeftEdge);
            for (int i = 0; i < m_Active.Count; i++)
            {
                for (int j = i + 1; j < m_Active.Count && m_Active[j].MinX < m_Active[i].MaxX; j++)
                {
                    Separate(m_Active[i], m_Active[j]);
                }
            }
        }

        public void Remove(Body body)
        {
            BodyList.Remove(body);
        }

        public void Remove(Geom geom)
        {
            GeomList.Remove(geom);
        }

        private static void Separate(Geom a, Geom b)
        {
            Body bodyA = a.Body;
            Body bodyB = b.Body;
            if (bodyA == bodyB || (bodyA.IsStatic && bodyB.IsStatic))
            {
                return;
            }
            if (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup)
            {
                return;
            }
            if ((a.CollidesWith & b.CollisionCategories) == CollisionCategory.None
                && (b.CollidesWith & a.CollisionCategories) == CollisionCategory.None)
            {
                return;
            }

            // When both move, each takes half of the push.
            float shareA = bodyA.IsStatic ? 0 : (bodyB.IsStatic ? 1 : 0.5f);
            float shareB = 1 - shareA;
            for (int pass = 0; pass < Passes; pass++)
            {
                a.Place();
                b.Place();
                if (!a.BoundsOverlap(b))
                {
                    return;
                }
                Vector2 normal;
                float depth;
                if (!FindDeepest(a, b, out normal, out depth))
                {
                    return;
                }
                Vector2 push = normal * (depth - Slop);
                if (shareA > 0)
                {
                    bodyA.Position += push * shareA;
                    StopInto(bodyA, normal);
                }
                if (shareB > 0)
                {
                    bodyB.Position -= push * shareB;
                    StopInto(bodyB, -normal);
                }
            }
        }

        /// <summary>
        /// The deepest point of either outline inside the other. normal is the way a must move to
        /// bring that point out, and depth how far.
        /// </summary>
        private static bool FindDeepest(Geom a, Geom b, out Vector2 normal, out float depth)
        {
            normal = Vector2.Zero;
            depth = Slop;
            foreach (Vector2 p in a.Points)
            {
                if (b.Contains(p))
                {
                    Vector2 way = b.NearestOnOutline(p) - p;
                    float length = way.Length();
                    if (length > depth)
                    {
                        depth = length;
                        normal = way / length;
                    }
                }
            }
            foreach (Vector2 p in b.Points)
            {
                if (a.Contains(p))
                {
                    Vector2 way = p - a.NearestOnOutline(p);
                    float length = way.Length();
                    if (length > depth)
                    {
                        depth = length;
                        normal = way / length;
                    }
                }
            }
            return depth > Slop;
        }

        /// <summary>
        /// Removes the part of the body's velocity that goes against normal.
        /// </summary>
        private static void StopInto(Body body, Vector2 normal)
        {
            float into = body.LinearVelocity.X * normal.X + body.LinearVelocity.Y * normal.Y;
            if (into < 0)
            {
                body.LinearVelocity -= normal * into;
            }
        }
    }
}
