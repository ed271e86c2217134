// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>
    /// A polygon outline: its points in order, the last one joined back to the first.
    /// </summary>
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(Vector2[] vertices)
            : base(vertices)
        {
        }

        /// <summary>
        /// The centroid of the area the outline encloses.
        /// </summary>
        public Vector2 GetCentroid()
        {
            double twiceArea = 0;
            double x = 0;
            double y = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                double cross = (double)a.X * b.Y - (double)b.X * a.Y;
                twiceArea += cross;
                x += ((double)a.X + b.X) * cross;
                y += ((double)a.Y + b.Y) * cross;
            }
            return new Vector2((float)(x / (3 * twiceArea)), (float)(y / (3 * twiceArea)));
        }

        /// <summary>
        /// A circle of the given radius centred on (0,0), as a polygon with numberOfEdges edges.
        /// </summary>
        public static Vertices CreateCircle(float radius, int numberOfEdges)
        {
            Vertices vertices = new Vertices();
            for (int i = 0; i < numberOfEdges; i++)
            {
                double angle = 2 * Math.PI * i / numberOfEdges;
                vertices.Add(new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle))));
            }
            return vertices;
        }

        /// <summary>
        /// The convex hull of the pixels whose alpha (the top byte) is at least alphaTolerance, in
        /// texture coordinates (pixel corners) plus origin. hullTolerance is not used.
        /// </summary>
        public static Vertices CreatePolygon(uint[] data, int width, int height, Vector2 origin, byte alphaTolerance, float hullTolerance)
        {
            List<Vector2> points = new List<Vector2>();
            for (int y = 0; y < height; y++)
            {
                int left = -1;
                int right = -1;
                for (int x = 0; x < width; x++)
                {
                    if ((data[y * width + x] >> 24) >= alphaTolerance)
                    {
                        if (left < 0)
                        {
                            left = x;
                        }
                        right = x;
                    }
                }
                if (left >= 0)
                {
                    points.Add(new Vector2(left, y));
                    points.Add(new Vector2(left, y + 1));
                    points.Add(new Vector2(right + 1, y));
                    points.Add(new Vector2(right + 1, y + 1));
                }
            }

            // Monotone chain: the lower hull left to right, then the upper hull back.
            points.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            Vector2[] hull = new Vector2[2 * points.Count];
            int k = 0;
            for (int i = 0; i < points.Count; i++)
            {
                while (k >= 2 && Cross(hull[k - 2], hull[k - 1], points[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = points[i];
            }
            int lower = k + 1;
            for (int i = points.Count - 2; i >= 0; i--)
            {
                while (k >= lower && Cross(hull[k - 2], hull[k - 1], points[i]) <= 0)
                {
                    k--;
                }
                hull[k++] = points[i];
            }

            Vertices vertices = new Vertices();
            for (int i = 0; i < k - 1; i++)
            {
                vertices.Add(hull[i] + origin);
            }
            return vertices;
        }

        /// <summary>
        /// Which side of the line from o through a the point b lies on: the cross product's sign.
        /// </summary>
        internal static float Cross(Vector2 o, Vector2 a, Vector2 b)
        {
            return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
        }
    }
}
