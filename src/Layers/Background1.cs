/*
 * Keeps a window of three numbered images for the nearer background layer at distance 1.2 and
 * slides it one image at a time as the camera moves.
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
    public class Background1 : Layer
    {
        QuadazaGame game;

        public Background1(QuadazaGame game)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.Background1;
            this.game = game;
        }

        protected override void SetTextures()
        {
            m_Textures = new LinkedList<Texture2D>();
            m_FirstTexture = "Images/Background/Background1.1";
            m_Textures.AddLast(Game.Content.Load<Texture2D>(m_FirstTexture));
            m_Textures.AddLast(Game.Content.Load<Texture2D>("Images/Background/Background1.2"));
            m_Textures.AddLast(Game.Content.Load<Texture2D>("Images/Background/Background1.3"));
            m_LayerDistance = 1.2f;
        }
        protected override void ShiftImagesRight()
        {
            // Shifts right once the layer's camera offset passes the start of the third image.
            // Example: with Background1.1 first at 0, an offset above 2048 drops .1, appends .4,
            // makes .2 first and moves m_FirstPos to 1024.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) > m_FirstPos + 2 * World_Settings.ImageWidth)
            {
                m_Textures.RemoveFirst();
                // The image number is the text after the only dot in the path.
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]) + 3;
                m_FirstTexture = "Images/Background/Background1." + (number - 2);
                m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/Background1." + number));
                m_FirstPos += World_Settings.ImageWidth;
            }
        }
        protected override void ShiftImagesLeft()
        {
            // Shifts left once the offset falls below the start of the second image. Because the
            // two thresholds are one image apart, the window does not flip back and forth on every
            // frame. Example: with .2 first at 1024, an offset below 2048 drops the last image,
            // prepends .1 and sets m_FirstPos to 0.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) < m_FirstPos + World_Settings.ImageWidth)
            {
                m_Textures.RemoveLast();
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]) - 1;
                m_FirstTexture = "Images/Background/Background1." + number;
                m_Textures.AddFirst(game.Content.Load<Texture2D>(m_FirstTexture));
                m_FirstPos -= World_Settings.ImageWidth;
            }
        }
    }//End Class
}//End Namespace
