// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Factories
{
    /// <summary>
    /// Makes bodies and adds them to the simulator. A body starts at (0,0); the shape arguments
    /// only matter to the geoms.
    /// </summary>
    public class BodyFactory
    {
        private static readonly BodyFactory s_Instance = new BodyFactory();

        private BodyFactory()
        {
        }

        public static BodyFactory Instance
        {
            get { return s_Instance; }
        }

        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            return Add(physicsSimulator, mass);
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return Add(physicsSimulator, mass);
        }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return Add(physicsSimulator, mass);
        }

        private static Body Add(PhysicsSimulator physicsSimulator, float mass)
        {
            Body body = new Body(mass);
            physicsSimulator.BodyList.Add(body);
            return body;
        }
    }

    /// <summary>
    /// Makes geoms on a body and adds them to the simulator. Rectangles and circles are centred on
    /// the body; a polygon's centroid sits at the body position.
    /// </summary>
    public class GeomFactory
    {
        private static readonly GeomFactory s_Instance = new GeomFactory();

        private GeomFactory()
        {
        }

        public static GeomFactory Instance
        {
            get { return s_Instance; }
        }

        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices vertices, float collisionGridCellSize)
        {
            return Add(physicsSimulator, new Geom(body, vertices, Vector2.Zero, 0));
        }

        /// <summary>
        /// The circle is a polygon with numberOfEdges edges.
        /// </summary>
        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int numberOfEdges)
        {
            return Add(physicsSimulator, new Geom(body, Vertices.CreateCircle(radius, numberOfEdges), Vector2.Zero, 0));
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            return CreateRectangleGeom(physicsSimulator, body, width, height, Vector2.Zero, 0);
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, float collisionGridCellSize)
        {
            return CreateRectangleGeom(physicsSimulator, body, width, height, Vector2.Zero, 0);
        }

        /// <summary>
        /// The rectangle is turned by rotationOffset (radians) and then moved by offset, relative to
        /// the body.
        /// </summary>
        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height, Vector2 offset, float rotationOffset)
        {
            Vertices vertices = new Vertices(new[]
            {
                new Vector2(-width / 2, -height / 2),
                new Vector2(width / 2, -height / 2),
                new Vector2(width / 2, height / 2),
                new Vector2(-width / 2, height / 2)
            });
            return Add(physicsSimulator, new Geom(body, vertices, offset, rotationOffset));
        }

        private static Geom Add(PhysicsSimulator physicsSimulator, Geom geom)
        {
            physicsSimulator.GeomList.Add(geom);
            return geom;
        }
    }
}
