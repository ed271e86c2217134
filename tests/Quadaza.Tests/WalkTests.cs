/*
 * Walks the Lych with D from the start of play and checks that it settles at y 640, that its pixel
 * changes colour when walking right, walking left and standing, and that the first waterfall stops
 * it. The 700-frame walk records the smallest y, so the path must rise to between 515 and 525
 * along the way.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Quadaza.Tests
{
    public class WalkTests
    {
        [Fact]
        public void DWalksTheLychAlongTheGroundUntilTheWaterfallBlocksIt()
        {
            TestGame game = new TestGame();
            game.StartPlay();
            game.Steps(60);
            Assert.Equal(640, game.Lych.YPosition, 0);

            game.Steps(100, Keys.D);
            Assert.InRange(game.Lych.XPosition, 500, 800);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 220, 180, 120));
            game.Steps(30, Keys.A);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 120, 180, 220));
            game.Steps(10);
            Assert.True(TestGame.IsRgb(game.LychPixel(), 200, 230, 230));

            float highest = game.Lych.YPosition;
            for (int i = 0; i < 700; i++)
            {
                game.Step(Keys.D);
                highest = System.Math.Min(highest, game.Lych.YPosition);
            }
            Assert.InRange(highest, 515, 525);
            Assert.InRange(game.Lych.XPosition, 1840, 1866);
            // At the waterfall, the camera offset equals the Lych's x minus 600.
            Assert.Equal(game.Lych.XPosition - 600, game.Camera.Offset, 0);
            float stopped = game.Lych.XPosition;
            // Sixty more frames of D leave x where it stopped.
            game.Steps(60, Keys.D);
            Assert.Equal(stopped, game.Lych.XPosition, 0);
        }
    }
}
