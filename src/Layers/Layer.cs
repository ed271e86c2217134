/*
 * Base for parallax background layers. It keeps a linked list of textures laid side by side
 * starting at m_FirstPos and draws them through the camera, adjusted by the layer's distance. On
 * each Update, subclasses can scroll the window by swapping textures at its ends.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Quadaza.Layers
{
    public class Layer : DrawableGameComponent
    {
        protected LinkedList<Texture2D> m_Textures;
        protected float m_FirstPos;
        protected String m_FirstTexture;
        protected float m_LayerDistance;

        QuadazaGame game;

        public Layer(QuadazaGame game)
            : base(game)
        {
            // Subclass constructors run after this one and replace the draw order.
            DrawOrder = (int)ComponentDrawOrder.Background;
            this.game = game;
        }

        public override void Initialize()
        {
            // Subclasses fill m_Textures and set m_LayerDistance here; Draw iterates the list
            // every frame.
            SetTextures();
            base.Initialize();
        }

        protected virtual void SetTextures()
        { }

        public override void Update(GameTime gameTime)
        {
            // Right is checked before left on each Update, and each shift moves the window by one
            // image.
            ShiftImagesRight();
            ShiftImagesLeft();

            base.Update(gameTime);
        }

        protected virtual void ShiftImagesLeft()
        { }

        protected virtual void ShiftImagesRight()
        { }

        public override void Draw(GameTime gameTime)
        {
            game.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            int count = 0;
            foreach ( Texture2D background in m_Textures)
            {
                // Texture i sits at world x m_FirstPos + 1024·i, y 0; for example, with m_FirstPos
                // 2048 the third texture is at 4096.
                game.SpriteBatch.Draw(background, game.Camera.GetScreenPosByDistance(new Vector2(m_FirstPos + (World_Settings.ImageWidth * count), 0), m_LayerDistance), Color.White);
                count++;
            }
            game.SpriteBatch.End();
            base.Draw(gameTime);
        }
    }//End Class
}//End Namespace
