using Microsoft.Xna.Framework;


namespace Quadaza
{
    class World_Settings
    {
        /// <summary>
        /// Width of one background image in pixels.
        /// </summary>
        public const float ImageWidth = 1024;   // number of pixels each background image is in the levels
        /// <summary>
        /// Number of images in each level.
        /// </summary>
        public const int NumImages = 10;        // number of images in each level

        public const int WorldHeight = 768;
        public const int WorldEnd = 8800;

        public const float StartScrollLeft = 400.0f;    // Start scrolling the screen left
        public const float StartScrollRight = 600.0f;   // Start scrolling the screen right

        public const int Ambient_Temperature = 50; // default ambient temperature

        Rectangle m_WorldBox;
        int m_LevelNumber;

        public int Left { get { return m_WorldBox.Left; } }
        public int Right { get { return m_WorldBox.Right; } }
        public int Top { get { return m_WorldBox.Top; } }
        public int Bottom { get { return m_WorldBox.Bottom; } }

        public World_Settings(int levelNumber)
        {
            // Set Level Specific Settings (Number of background images, etc)
            m_LevelNumber = levelNumber;

            // Calculate the World Boundaries (Dimensions of the current level)
            Set_World_Dimensions(new Rectangle(0, 0, ((int)ImageWidth - 1) * NumImages, WorldHeight)); // Set Level 1 Dimensions
        }
        public void Set_World_Dimensions(Rectangle WorldBox)
        {
            m_WorldBox = WorldBox;
        }
    }
}
