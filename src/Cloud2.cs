/*
 * Game component for a drifting cloud that is both drawn on screen and simulated in the physics
 * world. Initialize traces a polygon from the texture's pixels for the cloud body and adds a
 * static narrow trapezoid body, which Update keeps pinned below the cloud. Each Update damps
 * velocity, applies the latest wind push and counts frames toward the lifespan. After the lifespan
 * it fades out, removes the physics objects and finally removes the component. FadeIn re-adds the
 * component and ramps transparency up from zero.
 */
#region Using Statements
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion
namespace Quadaza
{
    public class Cloud2 : Microsoft.Xna.Framework.DrawableGameComponent, IWindBlown
    {
        private Texture2D m_Cloud;
        private int m_XLocation;
        private int m_YLocation;
        /// <summary>
        /// Centroid of the traced polygon; subtracting it from the body position gives the
        /// texture's top-left corner, which Draw and Position use.
        /// </summary>
        private Vector2 m_Center;
        /// <summary>
        /// Horizontal impulse applied on every Update; ApplyWind replaces it and Update decays it.
        /// </summary>
        private Vector2 m_WindPush;
        private int m_LifeSpan;
        /// <summary>
        /// Counts Update calls, so m_LifeSpan is measured in frames rather than seconds.
        /// </summary>
        private int m_Timer;
        private int m_FadeInTimer;

        private Geom m_CloudGeom;
        private Body m_CloudBody;

        private Geom m_GeomNarrow;
        private Body m_BodyNarrow;
        private Camera m_Camera;

        public Vector2 Position
        {
            get { return m_CloudBody.Position - m_Center; }
        }

        private float m_Transparency = 1.0f;
        public float Transparency
        {
            get { return m_Transparency; }
        }

        public float Width
        {
            get { return m_Cloud.Width; }
        }

        public Geom NarrowCloudGeom
        {
            get { return m_GeomNarrow; }
        }

        public Geom CloudGeom
        {
            get { return m_CloudGeom; }
        }

        public Cloud2(QuadazaGame game, int xPos, int yPos, int lifeSpan)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.Cloud;
            m_Cloud = Game.Content.Load<Texture2D>("Images/Cloud/TempCloud");
            m_XLocation = xPos;
            m_YLocation = yPos;
            m_LifeSpan = lifeSpan;
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.  This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        public override void Initialize()
        {
            PhysicsSimulator physicsSimulator = ((QuadazaGame)Game).PhysicsSimulator;

            uint[] data = new uint[m_Cloud.Width * m_Cloud.Height]; //reads texture data
            m_Cloud.GetData(data);
            // Builds the collision polygon from the texture's pixel data instead of from a
            // hand-made shape.
            Vertices vertices = Vertices.CreatePolygon(data, m_Cloud.Width, m_Cloud.Height, new Vector2(0, 0), 0xff, 0.05f);
            m_Center = vertices.GetCentroid();
            
            m_CloudBody = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, vertices, 5);
            m_CloudBody.Position = new Vector2(m_XLocation, m_YLocation);
            m_CloudGeom = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, m_CloudBody, vertices, 0);
            // With collision response off, contacts with this geom do not push bodies apart.
            m_CloudGeom.CollisionResponseEnabled = false;
            m_CloudGeom.RestitutionCoefficient = 0;

            // Trapezoid 70 units wide at the top (y 100) and 80 units wide at the bottom (y 768),
            // leaning left toward the bottom.
            Vector2[] narrowCorners = new Vector2[4];
            narrowCorners[0] = new Vector2(240, 100);
            narrowCorners[1] = new Vector2(310, 100);
            narrowCorners[2] = new Vector2(260, 768);
            narrowCorners[3] = new Vector2(180, 768);
            Vertices narrowVertices = new Vertices(narrowCorners);
            
            m_BodyNarrow = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, narrowVertices, 1);
            // Static so the simulation does not move it; Update sets its position by hand every
            // frame.
            m_BodyNarrow.IsStatic = true;
            m_GeomNarrow = GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, m_BodyNarrow, narrowVertices, 0);
            m_GeomNarrow.CollisionResponseEnabled = false;
            
            m_Camera = ((QuadazaGame)Game).Camera;

            m_WindPush = Vector2.Zero;
            
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // Keeps only 70% of the velocity each frame, so the cloud slows quickly once the wind
            // decays.
            m_CloudBody.LinearVelocity = 0.7f * m_CloudBody.LinearVelocity;
            m_CloudBody.ApplyImpulse(m_WindPush);
            // The push decays by 1% per frame and its Y is dropped, so a push of 50 becomes 49.5
            // on the next frame.
            m_WindPush = new Vector2(m_WindPush.X * 0.99f, 0);

            // Holds the narrow body 40 units left of and 334 units below the cloud body's
            // position.
            m_BodyNarrow.Position = new Vector2(m_CloudBody.Position.X - 40, m_CloudBody.Position.Y + 334);
            // Resetting rotation every frame keeps the cloud upright whatever impulses it
            // receives.
            m_CloudBody.Rotation = 0;

            //controls lifespan
            m_Timer++;
            // Past the lifespan, transparency drops by 0.02 per frame, so a fully opaque cloud
            // vanishes after 50 frames. DeletePhysicsObjects runs on each of those frames, and the
            // component removes itself once transparency reaches zero.
            if (m_Timer > m_LifeSpan)
            {
                m_Transparency = MathHelper.Clamp(m_Transparency - 0.02f, 0f, 1f);
                DeletePhysicsObjects();
                if (m_Transparency <= 0)
                {
                    Game.Components.Remove(this);
                }
            }

            // Fade-in adds 0.02 per frame for 100 frames, but the clamp holds transparency at 1
            // after the first 50.
            if (m_FadeInTimer > 0)
            {
                m_FadeInTimer--;
                m_Transparency = MathHelper.Clamp(m_Transparency + 0.02f, 0f, 1f);
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ((QuadazaGame)Game).SpriteBatch;
            spriteBatch.Begin();
            // The position is shifted from the body's centroid to the texture corner before the
            // camera offset is applied; the alpha channel carries the fade.
            spriteBatch.Draw(m_Cloud, m_Camera.GetScreenPos(m_CloudBody.Position - m_Center),
                             new Color(1, 1, 1, m_Transparency));
            spriteBatch.End();
            base.Draw(gameTime);
        }

        public void ApplyWind(Vector2 windDirection)
        {
            // Replaces any remaining push rather than adding to it; only X is used, scaled by 10.
            m_WindPush = new Vector2(windDirection.X * 10, 0);
        }

        public Geom GetGeom()
        {
            return m_CloudGeom;
        }

        /// <summary>
        /// Adds the component back to the game with transparency at zero; the following Updates
        /// raise it.
        /// </summary>
        internal void FadeIn()
        {
            m_Transparency = 0f;
            m_FadeInTimer = 100;
            Game.Components.Add(this);
        }

        /// <summary>
        /// Removes both bodies and both geoms from the simulator; Update calls this on every frame
        /// of the fade-out.
        /// </summary>
        public void DeletePhysicsObjects()
        {
            PhysicsSimulator physicsSimulator = ((QuadazaGame)Game).PhysicsSimulator;
            physicsSimulator.Remove(m_BodyNarrow);
            physicsSimulator.Remove(m_CloudBody);
            physicsSimulator.Remove(m_CloudGeom);
            physicsSimulator.Remove(m_GeomNarrow);
        }
    }
}
