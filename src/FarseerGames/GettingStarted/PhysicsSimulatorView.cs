using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.GettingStarted.DrawingSystem;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace FarseerGames.GettingStarted
{
    /// <summary>
    /// Debug view of the physics simulator: every geom's world vertices as small circles and every
    /// body's position as a small box. The brushes convert through the game's camera.
    /// </summary>
    public class PhysicsSimulatorView
    {
        private PhysicsSimulator _physicsSimulator;
        private CircleBrush _vertexBrush;
        private RectangleBrush _bodyBrush;

        public PhysicsSimulatorView(PhysicsSimulator physicsSimulator)
        {
            _physicsSimulator = physicsSimulator;
        }

        /// <summary>
        /// Makes the brushes and bakes their textures; the game must be a QuadazaGame, whose
        /// camera the brushes draw through.
        /// </summary>
        public void LoadContent(GraphicsDevice graphicsDevice, ContentManager content, Game game)
        {
            _vertexBrush = new CircleBrush(3, Color.White, Color.Black, game);
            _vertexBrush.Load(graphicsDevice);
            _bodyBrush = new RectangleBrush(8, 8, new Color(255, 0, 0), Color.Black, game);
            _bodyBrush.Load(graphicsDevice);
        }

        /// <summary>
        /// The caller opens and closes the sprite batch around this call.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Geom geom in _physicsSimulator.GeomList)
            {
                foreach (Vector2 vertex in geom.WorldVertices)
                {
                    _vertexBrush.Draw(spriteBatch, vertex);
                }
            }
            foreach (Body body in _physicsSimulator.BodyList)
            {
                _bodyBrush.Draw(spriteBatch, body.Position);
            }
        }
    }
}
