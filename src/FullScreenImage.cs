/*
 * Draws one texture at the screen's top-left corner at its own size, as a game component whose
 * texture, draw order and visibility callers can change while it runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



namespace Quadaza
{
    public class FullScreenImage : DrawableGameComponent
    {
        private SpriteBatch m_SpriteBatch;
        private Texture2D m_Texture;
        private QuadazaGame m_Game;

        public FullScreenImage(QuadazaGame game, string texture)
            : base(game)
        {
            m_Game = game;
            DrawOrder = (int)ComponentDrawOrder.NonPlayScreen;
            m_Texture = game.Content.Load<Texture2D>(texture);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // The game's shared SpriteBatch is fetched on each Draw and wrapped in its own
            // Begin/End pair.
            m_SpriteBatch = m_Game.SpriteBatch;
            m_SpriteBatch.Begin();
            m_SpriteBatch.Draw(m_Texture, new Vector2(0, 0), Color.White);
            m_SpriteBatch.End();

            base.Draw(gameTime);
        }

        public void ChangeTexture(string texture)
        {
            // The new texture is loaded through the game's content manager and is shown from the
            // next Draw onward.
            m_Texture = m_Game.Content.Load<Texture2D>(texture);
        }

        public void SetDrawOrder(ComponentDrawOrder drawOrder)
        {
            DrawOrder = (int)drawOrder;
        }

        public bool Visibility
        {
            get { return Visible; }
            // Setting this to false stops the framework from calling Draw for this component.
            set { Visible = value; }
        }
    }
}
