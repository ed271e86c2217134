/*
 * HUD bar drawn as a sprite whose visible width can change while its height and position stay
 * fixed. The constructor loads the texture and picks the draw layer from the background flag.
 * UpdateBarWidth resizes the source and destination rectangles together.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza
{
    class StationaryBar : Microsoft.Xna.Framework.DrawableGameComponent
    {
        private QuadazaGame theGame;
        private int maxWidth, currWidth;
        private int boxHeight;
        /// <summary>
        /// Screen rectangle where the bar appears; its width always matches portionBox.
        /// </summary>
        private Rectangle drawBox;
        /// <summary>
        /// Texture region starting at the top-left corner; because it narrows together with
        /// drawBox, a shorter bar crops the texture from the right instead of squashing it.
        /// </summary>
        private Rectangle portionBox;
        private SpriteBatch m_spriteBatch;

        private Texture2D barTexture;

        public StationaryBar(QuadazaGame game, int Width, int Height, int xPos, int yPos, bool background, string texture)
            : base(game)
        {
            theGame = game;
            maxWidth = Width;
            currWidth = Width;
            boxHeight = Height;
            portionBox.Location = new Point(0, 0);
            drawBox.Location = new Point(xPos, yPos);
            drawBox.Height = boxHeight;
            drawBox.Width = currWidth;
            portionBox.Height = boxHeight;
            portionBox.Width = currWidth;
            barTexture = game.Content.Load<Texture2D>(texture);
            m_spriteBatch = game.SpriteBatch;

            if (background)
            {
                DrawOrder = (int)ComponentDrawOrder.BackgroundBar;
            }
            else
            {
                DrawOrder = (int)ComponentDrawOrder.HealthBar;
            }
        }



        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }



        public void UpdateBarWidth(float percent)
        {
            // Width is percent times 0.15 times maxWidth, truncated to an int; for maxWidth 200
            // and percent 4 this gives 120 pixels.
            currWidth = (int)(percent * .15f * maxWidth);
            portionBox.Width = currWidth;
            drawBox.Width = currWidth;
        }

        public override void Draw(GameTime gameTime)
        {
            // Wraps the draw in its own Begin/End on the sprite batch that the game shares.
            m_spriteBatch.Begin();
            m_spriteBatch.Draw(barTexture, drawBox, portionBox, Color.White);
            m_spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
