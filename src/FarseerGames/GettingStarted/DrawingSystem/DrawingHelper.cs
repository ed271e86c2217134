/*
 * Both methods fill a row-major Color array, indexed y * width + x, and copy it into a new texture
 * of the same size with SetData; circle pixels left unset keep the default Color.
 */
using Microsoft.Xna.Framework.Graphics;

namespace FarseerGames.GettingStarted.DrawingSystem
{
    /// <summary>
    /// Makes the textures the brushes draw: a shape filled with one colour inside a one-pixel
    /// border, transparent outside it.
    /// </summary>
    public static class DrawingHelper
    {
        public static Texture2D CreateCircleTexture(GraphicsDevice graphicsDevice, int radius, Color color, Color borderColor)
        {
            // An odd width puts the centre on a whole pixel at (radius, radius); radius 3 gives a
            // 7×7 texture centred at (3,3).
            int diameter = radius * 2 + 1;
            Color[] data = new Color[diameter * diameter];
            for (int y = 0; y < diameter; y++)
            {
                for (int x = 0; x < diameter; x++)
                {
                    // Distance from the centre pixel decides fill, border or transparent.
                    int distanceSquared = (x - radius) * (x - radius) + (y - radius) * (y - radius);
                    // For radius 3, pixel (5,3) has distanceSquared 4 ≤ 4 and is filled, (6,3) has
                    // 9 ≤ 9 and is border, and (6,6) has 18 and stays unset.
                    if (distanceSquared <= (radius - 1) * (radius - 1))
                        data[y * diameter + x] = color;
                    else if (distanceSquared <= radius * radius)
                        data[y * diameter + x] = borderColor;
                }
            }
            // The texture must match the array's dimensions for SetData to fill it exactly.
            Texture2D texture = new Texture2D(graphicsDevice, diameter, diameter);
            texture.SetData(data);
            return texture;
        }

        public static Texture2D CreateRectangleTexture(GraphicsDevice graphicsDevice, int width, int height, Color color, Color borderColor)
        {
            Color[] data = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Only the outermost ring is border, so a width or height of 1 or 2 leaves no
                    // fill.
                    bool border = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                    data[y * width + x] = border ? borderColor : color;
                }
            }
            Texture2D texture = new Texture2D(graphicsDevice, width, height);
            texture.SetData(data);
            return texture;
        }
    }
}
