/*
 * Holds screen width, height and full-screen flag; the specified constructor derives the height
 * from a supported width.
 */
namespace Quadaza
{
    class Game_Settings
    {
        int Screen_Width;
        int Screen_Height;
        bool bFull_Screen;

        public int ScreenWidth { get { return Screen_Width; } }
        public int ScreenHeight { get { return Screen_Height; } }
        public bool FullScreen { get { return bFull_Screen; } }

        public Game_Settings()         // Default Constructor
        {
            Screen_Width = 1024;
            Screen_Height = 768;
            bFull_Screen = true;
        }

        public Game_Settings(int ScreenWidth, bool FullScreen)     // Specified Constructor
        {
            Screen_Width = ScreenWidth;
            // Widths 640, 800, 1024 and 1280 each map to a fixed height, with 1280 giving 768; any
            // other width, such as 1920, becomes 1024 by 768.
            switch (ScreenWidth)
            {
                case 640: Screen_Height = 480; break;
                case 800: Screen_Height = 600; break;
                case 1024: Screen_Height = 768; break;
                case 1280: Screen_Height = 768; break;
                default: Screen_Width = 1024; Screen_Height = 768; break;
            }
            bFull_Screen = FullScreen;
        }
    }
}
