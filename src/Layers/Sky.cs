/*
 * Keeps a window of three numbered sky images for the far layer at distance 1.5 and slides it one
 * image at a time as the camera moves, in the same way as the other background layer.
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
    public class Sky : Layer
    {
        QuadazaGame game;

        public Sky(QuadazaGame game)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.Sky;
            this.game = game;

        }

        protected override void SetTextures()
        {
            m_Textures = new LinkedList<Texture2D>();
            m_FirstTexture = "Images/Background/Sky.1";
            m_Textures.AddLast(Game.Content.Load<Texture2D>(m_FirstTexture));
            m_Textures.AddLast(Game.Content.Load<Texture2D>("Images/Background/Sky.2"));
            m_Textures.AddLast(Game.Content.Load<Texture2D>("Images/Background/Sky.3"));
            m_LayerDistance = 1.5f;
        }
        protected override void ShiftImagesRight()
        {
            // Right shift example: with Sky.3 first at 2048, an offset above 4096 drops .3,
            // appends .6, makes .4 first and moves m_FirstPos to 3072.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) > m_FirstPos + 2 * World_Settings.ImageWidth)
            {
                m_Textures.RemoveFirst();
                // The number comes from the text after the path's only dot; adding 3 names the
                // image just past the current window.
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]) + 3;
                m_FirstTexture = "Images/Background/Sky." + (number - 2);
                m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/Sky." + number));
                m_FirstPos += World_Settings.ImageWidth;
            }
        }
        protected override void ShiftImagesLeft()
        {
            // Left shift example: with Sky.3 first at 2048, an offset below 3072 drops the last
            // image, prepends .2 and sets m_FirstPos to 1024.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) < m_FirstPos + World_Settings.ImageWidth)
            {
                m_Textures.RemoveLast();
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]) - 1;
                m_FirstTexture = "Images/Background/Sky." + number;
                m_Textures.AddFirst(game.Content.Load<Texture2D>(m_FirstTexture));
                m_FirstPos -= World_Settings.ImageWidth;
            }
        }
    }//End Class
}//End Namespace
