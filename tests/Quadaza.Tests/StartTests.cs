/*
 * Builds a game and runs one frame, then checks the title state: one Lych, four layers and one
 * ground collision. The full-screen image and every menu icon are visible and the target is
 * hidden, and three screen points show fixed colours.
 */
using System.Linq;
using Quadaza.Layers;
using Xunit;

namespace Quadaza.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartsOnTheTitleScreenWithTheMenuAndPointer()
        {
            TestGame game = new TestGame();
            game.Step();

            Assert.Single(game.Components.OfType<Lych>());
            Assert.Equal(4, game.Components.OfType<Layer>().Count());
            Assert.Single(game.Components.OfType<GroundCollision>());
            Assert.True(game.Get<FullScreenImage>().Visibility);
            Assert.All(game.Components.OfType<TitleScreenIcon>(), icon => Assert.True(icon.Visibility));
            Assert.False(game.Get<CircleTarget>().Visible);

            Assert.True(TestGame.IsRgb(game.DrawAndRead(10, 10), 48, 48, 48));
            Assert.True(TestGame.IsRgb(game.DrawAndRead(700, 250), 230, 220, 170));
            Assert.True(TestGame.IsRgb(game.DrawAndRead(600, 220), 200, 40, 200));
        }
    }
}
