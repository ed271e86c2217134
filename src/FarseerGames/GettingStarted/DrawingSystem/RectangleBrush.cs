/*
 * Builds a bordered rectangle texture once and then draws it at world positions that the game's
 * camera turns into screen positions. The constructor or the properties set the size, the colours
 * and the game. Load bakes those values into a texture through DrawingHelper. Draw then draws that
 * texture at the Layer depth.
 */
using FarseerGames.GettingStarted;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace FarseerGames.GettingStarted.DrawingSystem
{
    public class RectangleBrush
    {
        private Color _borderColor;
        /// <summary>
        /// Fill colour defaults to black and width to 5, while height, layer and border colour
        /// start at their type defaults (0, 0f and transparent black).
        /// </summary>
        private Color _color = Color.Black;
        private int _height;
        /// <summary>
        /// Passed to SpriteBatch.Draw as the layer depth, so it only orders sprites when the batch
        /// is begun with depth sorting.
        /// </summary>
        private float _layer;
        private int _width = 5;
        private Texture2D _rectangleTexture;
        private Game _game;

        public RectangleBrush()
        {
        }

        /// <summary>
        /// The game is stored only so Draw can reach its camera; the graphics device for the
        /// texture comes later through Load.
        /// </summary>
        public RectangleBrush(int width, int height, Color color, Color borderColor, Game game)
        {
            _color = color;
            _borderColor = borderColor;
            _width = width;
            _height = height;
            _game = game;
        }

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public float Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        public void Load(GraphicsDevice graphicsDevice)
        {
            // Size and colours are read only here, so setting Width, Height, Color or BorderColor
            // after Load changes nothing on screen until Load is called again.
            _rectangleTexture = DrawingHelper.CreateRectangleTexture(graphicsDevice,_width, _height, _color, _borderColor);
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            Quadaza.QuadazaGame game = (Quadaza.QuadazaGame)_game;
            // The game passed in must be a QuadazaGame, since the cast here throws otherwise;
            // Load must run first or the texture is null. The origin is the texture centre plus
            // one pixel, so position marks the box centre in world space.
            spriteBatch.Draw(_rectangleTexture, game.Camera.GetScreenPos(position), null, Color.White, 0, new Vector2(1 + _rectangleTexture.Width / 2f,1+ _rectangleTexture.Height / 2f), 1, SpriteEffects.None, _layer);
        }
    }
}
