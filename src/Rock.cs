#region Using Statements
    using System.Linq;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Collisions;
#endregion

namespace Quadaza
{
    /// <summary>
    /// Texture-shaped rock that spawns at the screen centre, loses speed every update and is kept
    /// unrotated.
    /// </summary>
    public class Rock : Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteBatch m_SpriteBatch;
        Texture2D m_Rock;
        int m_XLocation;
        int m_YLocation;
        Vector2 m_Center;
        PhysicsSimulator m_Simulator;
        Geom m_RockGeom;
        Body m_RockBody;

        CurrentObjectState m_CurrentState = CurrentObjectState.ObjectAtRest;

        /// <summary>
        /// Rock's position
        /// </summary>
        public Vector2 Position
        {
            // Same top-left point Draw uses, so it lines up with the sprite rather than with the
            // body position.
            get { return m_RockBody.Position - m_Center; }
        }

        /// <summary>
        /// Returns the Width of the rock texture.
        /// This Width is used to calculate the rock movement down the slope,
        /// relative to its width.
        /// </summary>
        public float Width
        {
            get { return m_Rock.Width; }
        }

        /// <summary>
        /// When tumble time is over, the ball will go into this state, 
        /// which indicates that the ball is intended to roll, 
        /// so it becomes dynamic but the user cannot apply any more 
        /// forces into it from his input
        /// </summary>
        public CurrentObjectState ObjectState
        {
            get { return m_CurrentState; }
            set { m_CurrentState = value; }
        }


        public Rock(Game game, SpriteBatch spriteBatch, PhysicsSimulator simulator)
            : base(game)
        {
            this.DrawOrder = (int)ComponentDrawOrder.Rock;
            m_Simulator = simulator;
            m_SpriteBatch = spriteBatch;
            m_Rock = Game.Content.Load<Texture2D>(@"Textures/Rock");
            // Integer halves of the viewport, e.g. 1024x768 gives (512,384).
            m_XLocation = Game.GraphicsDevice.Viewport.Width / 2;
            m_YLocation = Game.GraphicsDevice.Viewport.Height / 2;
        }

        public override void Initialize()
        {
            // One 32-bit value per pixel, so the texture must use a 32-bit pixel format.
            uint[] texData = new uint[m_Rock.Width * m_Rock.Height];
            m_Rock.GetData<uint>(texData);

            // The outline is traced from pixel data, so its vertices are in texture space with the
            // top-left at (0,0).
            Vertices vertices = Vertices.CreatePolygon(texData, m_Rock.Width, m_Rock.Height, new Vector2(0, 0), 255, 0.05f);
            // Maps between the body position and the texture's top-left corner, e.g. centroid
            // (32,30) with the body at (512,384) draws at (480,354).
            m_Center = vertices.GetCentroid();
            m_RockBody = BodyFactory.Instance.CreatePolygonBody(m_Simulator, vertices, 5);
            m_RockBody.Position = new Vector2(m_XLocation, m_YLocation);

            m_RockGeom = GeomFactory.Instance.CreatePolygonGeom(m_Simulator, m_RockBody, vertices, 1f);
            m_RockGeom.CollisionCategories = CollisionCategory.Cat2;          // Put this geom into category 2
            // The ground's final category is Cat5, which this mask includes, so the rock still
            // lands on it.
            m_RockGeom.CollidesWith = CollisionCategory.All & ~CollisionCategory.Cat1;      // Collide with everything except category 1 geoms
            m_RockGeom.RestitutionCoefficient = 0f;

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            Vector2 inputVector;
            // Runs before input. Each update keeps 70% of the speed, e.g. 10, 7, 4.9. Anything
            // under 0.1 snaps to zero, which a speed of 10 reaches after 13 updates.
            if (m_RockBody.LinearVelocity.Length() < 0.1f)
            {
                m_RockBody.LinearVelocity = Vector2.Zero;
            }
            else
            {
                m_RockBody.LinearVelocity = 0.7f * m_RockBody.LinearVelocity;
            }

            // Apply user input to rock only once it gets to the bottom of the slope.
            if (m_CurrentState == CurrentObjectState.ObjectInMotion)
            {
                inputVector = getUserInput();
                // With mass 5, each held key adds 400 to that velocity axis per update. Against
                // the 0.7 damping, a held key levels off near 400/0.3 ≈ 1333. Diagonals are not
                // normalised.
                m_RockBody.ApplyImpulse(new Vector2(inputVector.X * 2000.0f, inputVector.Y * 2000.0f));
            }

            // The rock shouldn't really 'rotate' in the traditional sense. We want it to tumble, which
            // is a translation. Because of this, we would like the rock to remain unrotated. Therefore, 
            // every time the game updates, the rock will be 'reset' to no rotation.
            m_RockBody.Rotation = 0;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Own Begin/End pair, so the shared batch must not already be begun when this draws.
            m_SpriteBatch.Begin();
            m_SpriteBatch.Draw(m_Rock, m_RockBody.Position - m_Center, Color.White);
            m_SpriteBatch.End();
            base.Draw(gameTime);
        }

        private Vector2 getUserInput()
        {
            Vector2 inputVector = Vector2.Zero;

            // user can control the object
            KeyboardState ks = Keyboard.GetState();

            if (ks.IsKeyDown(Keys.Up))
                inputVector.Y -= 1.0f;
            if (ks.IsKeyDown(Keys.Down))
                inputVector.Y += 1.0f;
            if (ks.IsKeyDown(Keys.Right))
                inputVector.X += 1.0f;
            if (ks.IsKeyDown(Keys.Left))
                inputVector.X -= 1.0f;

            return inputVector;

        }

    }
}
