/*
 * A parallax background layer that keeps three textures with consecutive numbers loaded and slides
 * that window as the camera moves. SetTextures loads images 1 to 3 and sets the layer distance to
 * 0.8. The shift methods compare the camera offset, scaled for that distance, with m_FirstPos.
 * They then swap one texture at an end of the list and move m_FirstPos by one image width.
 */
using Quadaza.ObjectSystem;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;


namespace Quadaza.Layers
{
    public class PassBehind : Layer
    {
        QuadazaGame game;
        public PassBehind(QuadazaGame game): base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.PassBehind;
            this.game = game;
        }
		protected override void SetTextures()
        {
            m_Textures = new LinkedList<Texture2D>();
            m_FirstTexture = "Images/Background/PassBehind.1";
            m_Textures.AddLast(game.Content.Load<Texture2D>(m_FirstTexture));
            m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/PassBehind.2"));
            m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/PassBehind.3"));
            m_LayerDistance = 0.8f;
        }

		protected override void ShiftImagesLeft()
        {
            // This fires when the scaled offset falls inside the first image. For a window 3,4,5
            // starting at P with offset below P+W, texture 5 is dropped, texture 2 is loaded in
            // front, and the window 2,3,4 now starts at P−W.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) < m_FirstPos + World_Settings.ImageWidth)
            {
                m_Textures.RemoveLast();
                // Splitting on '.' yields the number after the only dot in the asset path, so this
                // works only while folder and file names contain no other dot.
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]);
                number--;
                m_FirstTexture = "Images/Background/PassBehind." + number;
                m_Textures.AddFirst(game.Content.Load<Texture2D>(m_FirstTexture));
                m_FirstPos -= World_Settings.ImageWidth;
            }
        }

        protected override void ShiftImagesRight()
        {
            // This fires when the offset passes into the third image. For window 1,2,3, number
            // becomes 4, texture 4 is appended, and the first name becomes image 2.
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) > m_FirstPos + 2 * World_Settings.ImageWidth)
            {
                m_Textures.RemoveFirst();
                int number = Convert.ToInt16(m_FirstTexture.Split('.')[1]);
                number += 3;
                m_FirstTexture = "Images/Background/PassBehind." + (number-2);
                m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/PassBehind." + number));
                m_FirstPos += World_Settings.ImageWidth;
            }
        }
    }
}
