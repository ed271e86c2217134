/*
 * Checks the camera's offset rules and screen-position arithmetic, the foreground's tile window as
 * the camera moves, and how game settings pick a screen size from a width.
 */
using Microsoft.Xna.Framework;
using Quadaza.Layers;
using Xunit;

namespace Quadaza.Tests
{
    public class CameraAndLayerTests
    {
        [Fact]
        public void OffsetsAtOrPastTheBoundariesAreIgnored()
        {
            // Only 400 should stick, with 1000, 0 and -5 ignored; so at distance 2 the offset is
            // 400 / 2 = 200, x 500 shows at 500 - 200 = 300, and unscaled at 500 - 400 = 100.
            Camera camera = new Camera(1000, 0);
            camera.Offset = 400;
            camera.Offset = 1000;
            camera.Offset = 0;
            camera.Offset = -5;
            Assert.Equal(400, camera.Offset);
            Assert.Equal(200, camera.GetOffsetByDistance(2));
            Assert.Equal(new Vector2(300, 50), camera.GetScreenPosByDistance(new Vector2(500, 50), 2));
            Assert.Equal(new Vector2(100, 50), camera.GetScreenPos(new Vector2(500, 50)));
        }

        /// <summary>
        /// Exposes the foreground's tile window.
        /// </summary>
        class ForegroundProbe : Foreground
        {
            public ForegroundProbe(QuadazaGame game) : base(game) { }
            public string First { get { return m_FirstTexture; } }
            public float FirstPos { get { return m_FirstPos; } }
            public int Count { get { return m_Textures.Count; } }
        }

        [Fact]
        public void ALayerShiftsOneTileAsTheCameraPassesATileEdge()
        {
            TestGame game = new TestGame();
            ForegroundProbe layer = new ForegroundProbe(game);
            layer.Initialize();
            game.Camera.Offset = 1500;
            layer.Update(TestGame.Frame);
            Assert.Equal("Images/Background/Layer1.1", layer.First);

            // Between offsets 2000 and 2100 the first tile moves to Layer1.2 at 1024 with three
            // tiles loaded; going back to 2000 restores Layer1.1 at 0.
            game.Camera.Offset = 2100;
            layer.Update(TestGame.Frame);
            Assert.Equal("Images/Background/Layer1.2", layer.First);
            Assert.Equal(1024, layer.FirstPos);
            Assert.Equal(3, layer.Count);

            game.Camera.Offset = 2000;
            layer.Update(TestGame.Frame);
            Assert.Equal("Images/Background/Layer1.1", layer.First);
            Assert.Equal(0, layer.FirstPos);
        }

        [Theory]
        [InlineData(640, 640, 480)]
        [InlineData(800, 800, 600)]
        [InlineData(1280, 1280, 768)]
        [InlineData(1000, 1024, 768)]
        public void ScreenSizesFollowTheWidth(int asked, int width, int height)
        {
            // Widths 640, 800 and 1280 pair with 480, 600 and 768, while 1000 is expected to
            // become 1024 by 768; parameterless settings default to full screen.
            Game_Settings settings = new Game_Settings(asked, false);
            Assert.Equal(width, settings.ScreenWidth);
            Assert.Equal(height, settings.ScreenHeight);
            Assert.True(new Game_Settings().FullScreen);
        }
    }
}
