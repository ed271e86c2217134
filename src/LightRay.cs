/*
 * Provides fixed light beams in world space and tells whether a physics shape stands in their
 * light, where clouds can block it. Each LightRay builds two trapezoid sensor shapes in
 * Initialize, a broad one and a narrow one, so Initialize must run before UnderLight. Draw renders
 * the beam sprite additively, and UnderLight tests both shapes against every Cloud2 component.
 */
using System.Linq;

namespace Quadaza
{
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using Quadaza.ObjectSystem;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class LightRay : DrawableGameComponent
    {
        /// <summary>
        /// Beam placements, all at y 0; GetRayPosition indexes this table directly, so only indices
        /// 0 to 3 are valid and any other index throws IndexOutOfRangeException.
        /// </summary>
        static readonly Vector2[] Positions = new[]
            {
                new Vector2(1150, 0),
                new Vector2(2700, 0),
                new Vector2(3700, 0),
                new Vector2(8200, 0)
            };

        QuadazaGame game;
        Texture2D m_LightRay;
        Vector2 m_Position;
        Geom m_GeomBroad;
        Body m_BodyBroad;
        Geom m_GeomNarrow;
        Body m_BodyNarrow;

        public static Vector2 GetRayPosition(int index)
        {
            return Positions[index];
        }

        public LightRay(QuadazaGame game, Vector2 position) : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.LightRay;
            this.game = game;
            m_Position = position;
            m_LightRay = game.Content.Load<Texture2D>("Images/LightRay/LightRay");
        }

        public override void Initialize()
        {
            var simulator = ((QuadazaGame)Game).PhysicsSimulator;

            // Local-space trapezoid from y 100 down to y 768, 70 wide at the top and 100 at the
            // bottom; the narrow one below lies within its span.
            var vertices = new Vertices(new[]
            {
                new Vector2(230, 100),
                new Vector2(300, 100),
                new Vector2(240, 768),
                new Vector2(140, 768)
            });
            m_BodyBroad = BodyFactory.Instance.CreatePolygonBody(simulator, vertices, 1);
            m_BodyBroad.IsStatic = true;
            // Both shapes get this same position, offset by half the sprite size plus 10 px in x,
            // which keeps them aligned for the cloud tests in UnderLight.
            m_BodyBroad.Position = new Vector2(m_Position.X + m_LightRay.Width / 2 + 10, m_Position.Y + m_LightRay.Height / 2);
            m_GeomBroad = GeomFactory.Instance.CreatePolygonGeom(simulator, m_BodyBroad, vertices, 0);
            // Response is off so the beam serves only as a sensor for Collide checks.
            m_GeomBroad.CollisionResponseEnabled = false;


            vertices = new Vertices(new[]
            {
                new Vector2(250, 100),
                new Vector2(270, 100),
                new Vector2(200, 768),
                new Vector2(150, 768)
            });
            m_BodyNarrow = BodyFactory.Instance.CreatePolygonBody(simulator, vertices, 1);
            m_BodyNarrow.IsStatic = true;
            m_BodyNarrow.Position = new Vector2(m_Position.X + m_LightRay.Width / 2 + 10, m_Position.Y + m_LightRay.Height / 2);
            m_GeomNarrow = GeomFactory.Instance.CreatePolygonGeom(simulator, m_BodyNarrow, vertices, 0);
            m_GeomNarrow.CollisionResponseEnabled = false;

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            // Additive blending brightens what lies beneath; stencil is turned off again after End
            // so later draws start without it.
            game.SpriteBatch.Begin(SpriteBlendMode.Additive);
            game.GraphicsDevice.RenderState.StencilEnable = true;
            game.GraphicsDevice.RenderState.StencilFunction = CompareFunction.Always;
            game.GraphicsDevice.RenderState.ReferenceStencil = 0;
            game.SpriteBatch.Draw(m_LightRay, game.Camera.GetScreenPos(m_Position), Color.White);
            
            game.SpriteBatch.End();
            game.GraphicsDevice.RenderState.StencilEnable = false;
            base.Draw(gameTime);
        }

        /// <summary>
        /// True only when geom overlaps the broad beam and no cloud shades it: a cloud crossing the
        /// narrow beam blocks everything, while a cloud touching the broad beam blocks only what
        /// its narrow shape also overlaps. With no Cloud2 components, anything inside the broad
        /// shape is lit.
        /// </summary>
        internal bool UnderLight(Geom geom)
        {
            if (!m_GeomBroad.Collide(geom))
                return false;
            foreach (Cloud2 cloud in game.Components.OfType<Cloud2>())
            {
                if (cloud.NarrowCloudGeom.Collide(m_GeomNarrow))
                    return false;
                if (cloud.CloudGeom.Collide(m_GeomBroad))
                    if (cloud.NarrowCloudGeom.Collide(geom))
                        return false;
            }
            return true;
        }
        
    }
}
