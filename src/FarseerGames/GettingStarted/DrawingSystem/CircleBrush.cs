using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Quadaza;

namespace FarseerGames.GettingStarted.DrawingSystem
{
    /// <summary>
    /// Circle Brush is a simple drawing tool used to draw a circle texture to a SpriteBatch.
    /// </summary>
    public class CircleBrush
    {
        private Color _borderColor;
        private Texture2D _circleTexture;
        private Color _color = Color.Black;
        private int _radius = 5;
        private float _layer;
        Game _game;

        public CircleBrush()
        {
        }

        /// <summary>
        /// Connstructor for CircleBrush
        /// </summary>
        /// <param name="radius">Radius of the circle brush.</param>
        /// <param name="color">Color of the circle brush.</param>
        /// <param name="borderColor">The color of the border of the circle brush.</param>
        public CircleBrush(int radius, Color color, Color borderColor, Game game)
        {
            _color = color;
            _borderColor = borderColor;
            _radius = radius;
            _game = game;
        }

        /// <summary>
        /// The color of the circle brush.
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        /// <summary>
        /// The border color of the circle brush.
        /// </summary>
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        /// <summary>
        /// The radius of the circle brush.
        /// </summary>
        public int Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;
            }
        }
        public float Layer
        {
            set { _layer = value; }
            get { return _layer; }
        }

        public void Load(GraphicsDevice graphicsDevice)
        {
            // Bakes radius and colours into a texture. Changing Color, BorderColor or Radius later
            // has no effect until Load runs again.
            _circleTexture = DrawingHelper.CreateCircleTexture(graphicsDevice, _radius, _color, _borderColor);
        }

        /// <summary>
        /// Draws the circle brush. 
        /// </summary>
        /// <param name="spriteBatch">The SpriteBatch used to draw the texture.</param>
        /// <param name="position">The position of the circle.</param>
        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // This cast requires the brush to be built with a QuadazaGame. With the parameterless
            // constructor _game is null, and so is the cast result.
            QuadazaGame gladGame = (QuadazaGame) _game;
            // The origin is the texture centre plus one pixel.
            spriteBatch.Draw(_circleTexture, gladGame.Camera.GetScreenPos(position), null, Color.White, 0, new Vector2(1 + _circleTexture.Width / 2f, 1 + _circleTexture.Height / 2f), 1, SpriteEffects.None, _layer);

        }
    }
}
