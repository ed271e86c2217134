/*
 * Keeps a sliding window of three consecutive numbered background images for a layer at distance
 * 1. As the camera offset crosses either edge of the window, the layer loads the next image on one
 * side and drops the one on the other. SetTextures fills the window, and the two shift methods
 * keep m_FirstTexture, m_FirstPos and the list order in step.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace Quadaza.Layers
{
    public class Foreground : Layer
    {
        private QuadazaGame game;

        public Foreground(QuadazaGame game)
            : base(game)
        {
            this.DrawOrder = (int)ComponentDrawOrder.Background;
            this.game = game;
        }

        protected override void SetTextures()
        {
            m_Textures = new LinkedList<Texture2D>();
            m_FirstTexture = "Images/Background/Layer1.1";
            m_Textures.AddLast(game.Content.Load<Texture2D>(m_FirstTexture));
            m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/Layer1.2"));
            m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/Layer1.3"));
            this.m_LayerDistance = 1f;
        }

        protected override void ShiftImagesLeft()
        {
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) < m_FirstPos + World_Settings.ImageWidth)
            {
                m_Textures.RemoveLast();
                // The number after the dot in the first name, minus one, names the new first
                // image: Layer1.1 becomes Layer1.0.
                int newLayerImageNum = Convert.ToInt16(m_FirstTexture.Split('.')[1]) - 1;
                m_FirstTexture = "Images/Background/Layer1." + newLayerImageNum;
                m_Textures.AddFirst(game.Content.Load<Texture2D>(m_FirstTexture));
                m_FirstPos -= World_Settings.ImageWidth;
            }
        }

        protected override void ShiftImagesRight()
        {
            if (game.Camera.GetOffsetByDistance(m_LayerDistance) > m_FirstPos + 2 * World_Settings.ImageWidth)
            {
                m_Textures.RemoveFirst();
                // With first image n, the window n to n+2 becomes n+1 to n+3. From Layer1.1 this
                // loads Layer1.4 and makes Layer1.2 the first name.
                int newLayerImageNum = Convert.ToInt16(m_FirstTexture.Split('.')[1]) + 3;
                m_FirstTexture = "Images/Background/Layer1." + (newLayerImageNum - 2);
                m_Textures.AddLast(game.Content.Load<Texture2D>("Images/Background/Layer1." + newLayerImageNum));
                m_FirstPos += World_Settings.ImageWidth;
            }
        }
    }

}
