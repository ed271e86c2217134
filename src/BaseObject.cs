using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Quadaza
{
    /// <summary>
    /// Abstract base class for game objects
    /// Provides a common interface and a number of useful methods
    /// </summary>
    public abstract class BaseObject : DrawableGameComponent
    {
        #region Member Variables
        protected QuadazaGame game;
        protected Texture2D m_Texture;
        protected Texture2D m_Collision_Map;
        protected Vector2 m_MapPosition;
        protected Vector2 m_Center;
        protected Vector2 m_TopLeft;
        protected float Rotation;
        protected float RotationSpeed;
        protected float Scale;
        protected Vector2 InitialVelocity;
        protected Geom m_Geom;
        protected Body m_Body;
        protected string m_TexturePath;
        protected string m_TextureMapPath;
        protected bool b_CalcVerts = true;
        #region Variables - Temperature/Mass-Related
        protected float Mass;
        protected float Burnable_Mass;
        protected int Temperature;
        protected int Temperature_Norm = World_Settings.Ambient_Temperature;
        #endregion
        #endregion

        #region Initialization

        /// <summary>
        /// Sets up an object with textures to be loaded on initialization
        /// </summary>
        /// <param name="game">The game instance this component is created for.</param>
        /// <param name="TexturePath">file path for the texture in 'Content'</param>
        /// <param name="TextureMapPath">file path for the vertex texture in 'Content'</param>
        public BaseObject(QuadazaGame game, string TexturePath, string TextureMapPath, Vector2 Center)
            : base(game)
        {
            this.game = game;
            m_TexturePath = TexturePath;
            m_TextureMapPath = TextureMapPath;
            m_Center = Center;
        }
        /// <summary>
        /// Sets up an object with textures to be loaded on initialization
        /// </summary>
        /// <param name="game">The game instance this component is created for.</param>
        /// <param name="TexturePath">file path for the texture in 'Content'</param>
        /// <param name="TextureMapPath">file path for the vertex texture in 'Content'</param>
        public BaseObject(QuadazaGame game, string TexturePath, string TextureMapPath)
            : base(game)
        {
            this.game = game;
            m_TexturePath = TexturePath;
            m_TextureMapPath = TextureMapPath;
        }
        /// <summary>
        /// Sets up an object a preloaded texture.
        /// Sets it 'center' as the material (texture) center.
        /// </summary>
        /// <param name="PreloadedTexture">Preloaded 2D Texture</param>
        public BaseObject(QuadazaGame game, Texture2D PreloadedTexture)
            : base(game)
        {
            this.game = game;

            m_Texture = PreloadedTexture;
            m_Collision_Map = PreloadedTexture;
            m_Center.X = PreloadedTexture.Width / 2;
            m_Center.Y = PreloadedTexture.Height / 2;
        }
        /// <summary>
        /// Loads the textures if needed and creates the static physics body and geometry
        /// </summary>
        public override void Initialize()
        {
            // only load if we're passed paths, and we have null values for the textures
            if ((m_Texture == null) && (m_TexturePath != null))
                m_Texture = game.Content.Load<Texture2D>(m_TexturePath);
            if ((m_Collision_Map == null) && (m_TextureMapPath != null))
                m_Collision_Map = game.Content.Load<Texture2D>(m_TextureMapPath);

            // Map position starts at the origin on every Initialize; SetMapOffset is what moves
            // it.
            m_MapPosition = new Vector2(0, 0);

            // With b_CalcVerts true a collision map is required: a null map here throws before any
            // body exists.
            if(b_CalcVerts)
            {
                uint[] data = new uint[m_Collision_Map.Width * m_Collision_Map.Height];
                m_Collision_Map.GetData(data);
                // Alpha threshold 1 means any pixel that is not fully transparent counts as part
                // of the outline.
                Vertices vertices = Vertices.CreatePolygon(data, m_Collision_Map.Width, m_Collision_Map.Height, new Vector2(0.0f, 0.0f), 1, 1.0f);
                m_Body = BodyFactory.Instance.CreatePolygonBody(game.PhysicsSimulator, vertices, 1);
                // The body is centred on m_Center, which is the texture midpoint only for the
                // preloaded-texture constructor; the two-argument path constructor leaves it at
                // zero.
                m_Body.Position = m_Center;
                m_Body.IsStatic = true;
                m_Geom = GeomFactory.Instance.CreatePolygonGeom(game.PhysicsSimulator, m_Body, vertices, 1);
                // The geometry collides with nothing, so scenery built here blocks no other body.
                m_Geom.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.None;
                m_Geom.RestitutionCoefficient = 0.0f;
            }
            else
            {
                // Without vertex tracing the body becomes a circle whose radius is half the
                // texture width, e.g. a 64-pixel wide texture gives radius 32.
                SetSize(m_Texture.Width / 2);
                m_Body.Position = m_Center;
                m_Body.IsStatic = true;
                m_Geom.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.None;
                m_Geom.RestitutionCoefficient = 0.0f;
            }

            // Top-left is derived from the centre using integer halves, e.g. centre (100, 80) with
            // a 64x48 texture gives (68, 56).
            m_TopLeft = new Vector2(m_Center.X-m_Texture.Width/2, m_Center.Y-m_Texture.Height/2);
            // Static bodies keep this velocity value but are not moved by the simulator.
            m_Body.LinearVelocity = InitialVelocity;
            base.Initialize();
        }
        #endregion

        /// <summary>
        /// Allows Update-able game components to update themselves.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws the game component.
        /// Overriden here to use the spritebatch store within the
        /// QuadazaGame object and draw at m_TopLeft offset by the given camera displacement
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Draw(GameTime gameTime)
        {
            game.SpriteBatch.Begin();
            game.SpriteBatch.Draw(m_Texture, game.Camera.GetScreenPos(m_TopLeft), Color.White);
            game.SpriteBatch.End();
            base.Draw(gameTime);
        }
        /// <summary>
        /// Bulk draw - only draw, don't open or close drawing loop
        /// </summary>
        /// <param name="gameTime"></param>
        public void BulkDraw(GameTime gameTime)
        {
            // Caller must already have called Begin on the game's sprite batch and must call End
            // afterwards, so many objects share one batch.
            game.SpriteBatch.Draw(m_Texture, game.Camera.GetScreenPos(m_TopLeft), Color.White);
            base.Draw(gameTime);
        }

        #region Manipulation Methods
        /// <summary>
        /// Change the body for this object
        /// </summary>
        /// <param name="NewSize">Radius of new body</param>
        protected void SetSize(float NewSize)
        {
            // Creates a new body and geometry in the simulator each call; the previous ones are
            // only dropped from these fields.
            m_Body     = BodyFactory.Instance.CreateCircleBody(game.PhysicsSimulator, NewSize, 1);
            m_Geom     = GeomFactory.Instance.CreateCircleGeom(game.PhysicsSimulator, m_Body, NewSize, 4);
        }
        /// <summary>
        /// Change the map position such that the center of the map falls on m_Center, then adjust for the RelativeOffset
        /// </summary>
        /// <param name="RelativeOffset">Position Difference</param>
        protected void SetMapOffset(Vector2 RelativeOffset)
        {
            m_MapPosition.X = m_Center.X + RelativeOffset.X;
            m_MapPosition.Y = m_Center.Y + RelativeOffset.Y;
            // The body is moved to centre plus offset, e.g. centre (200, 150) with offset (10,
            // -20) puts it at (210, 130); m_TopLeft is not recomputed, so the drawn image stays
            // where it was.
            m_Body.Position = m_MapPosition;
        }
        #endregion
    }
}
