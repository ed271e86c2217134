/*
 * Drives the title menu through TestGame, which runs the game's Update and Draw one frame at a
 * time, and checks the menu's effects on components, drawn pixels and the save file. Press holds a
 * key for one frame and releases it on the next, so each press counts once. The Continue and
 * Escape tests read or write savegame.txt in the working directory, so each one writes or deletes
 * it first and no earlier test's file carries over.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Quadaza.ObjectSystem;
using Xunit;
using FlowerState = Quadaza.FlowerField.FlowerField.FlowerState;

namespace Quadaza.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Returns the last TitleScreenIcon among the game's components; its NewGame flag tells
        /// which entry is selected.
        /// </summary>
        TitleScreenIcon Pointer(TestGame game)
        {
            return game.Components.OfType<TitleScreenIcon>().Last();
        }

        [Fact]
        public void UpAndDownMoveThePointerBetweenNewGameAndContinue()
        {
            TestGame game = new TestGame();
            game.Press(Keys.Down);
            Assert.False(Pointer(game).NewGame);
            // After Down, the colour that StartTests finds at (600, 220) on the untouched menu
            // appears at (600, 270), 50 pixels lower.
            Assert.True(TestGame.IsRgb(game.DrawAndRead(600, 270), 200, 40, 200));
            game.Press(Keys.Up);
            Assert.True(Pointer(game).NewGame);
        }

        [Fact]
        public void NewGameResetsTheLychAndShowsTheStoryAndControlsScreens()
        {
            TestGame game = new TestGame();
            // Health is changed before New Game so that the later check for 500 shows that
            // starting a game resets it.
            game.Lych.Health = 1;
            // Each of the four Enter presses shows a screen whose top-left pixel is grey 80, 96,
            // 112 and then 128. A fifth Enter hides the full-screen image, which makes five
            // presses in all, the same number StartPlay uses.
            foreach (int grey in new[] { 80, 96, 112, 128 })
            {
                game.Press(Keys.Enter);
                Assert.True(TestGame.IsRgb(game.DrawAndRead(10, 10), grey, grey, grey));
            }
            Assert.Equal(500, game.Lych.Health);
            game.Press(Keys.Enter);
            Assert.False(game.Get<FullScreenImage>().Visibility);
            Assert.True(game.Get<CircleTarget>().Visible);
        }

        [Fact]
        public void ContinueLoadsTheSaveThenPlayBegins()
        {
            // The Escape test shows which entry holds what: index 1 is health, index 4 is x, and
            // indices 6 to 9 are the tree state, the flower state and two water frames. Here the
            // test also checks mana at index 2.
            File.WriteAllLines("savegame.txt", new[] { "True", "321", "1234", "7", "700", "600", "Burned", "Burning", "5", "9" });
            TestGame game = new TestGame();
            game.Press(Keys.Down);
            game.Press(Keys.Enter);

            Assert.False(game.Get<FullScreenImage>().Visibility);
            Assert.Equal(700, game.Lych.XPosition, 0);
            Tree tree1 = game.Components.OfType<Tree>().First();
            Assert.Equal(Tree.TreeState.Burned, tree1.m_State);
            Assert.Equal(new[] { 5, 9 }, game.Components.OfType<Water>().Select(w => w.FrameNum));
            Assert.Equal(321, game.Lych.Health);
            // A range rather than exactly 1234 leaves room for mana gained in the frames after the
            // load.
            Assert.InRange(game.Lych.Mana, 1234, 1240);

            // The field loaded as Burning burns on, then burns out.
            FlowerField.FlowerField field = game.Get<FlowerField.FlowerField>();
            // The field starts out Burning when it is loaded, and 310 frames take it to BurnedOut.
            game.Steps(310);
            Assert.Equal(FlowerState.BurnedOut, field.m_State);
        }

        [Fact]
        public void ContinueWithNoSaveFileStartsPlayAsItIs()
        {
            File.Delete("savegame.txt");
            TestGame game = new TestGame();
            // With no file, this value is still there after Continue, so nothing was loaded over
            // it.
            game.Lych.Health = 123;
            game.Press(Keys.Down);
            game.Press(Keys.Enter);
            Assert.False(game.Get<FullScreenImage>().Visibility);
            Assert.Equal(123, game.Lych.Health);
        }

        [Fact]
        public void EscapeSavesTheLiveValues()
        {
            File.Delete("savegame.txt");
            TestGame game = new TestGame();
            game.StartPlay();
            game.Lych.Health = 250;
            game.Components.OfType<Water>().Last().FrameNum = 3;
            game.Step(Keys.Escape);

            string[] lines = File.ReadAllLines("savegame.txt");
            Assert.Equal("True", lines[0]);
            Assert.Equal("250", lines[1]);
            Assert.Equal(game.Lych.XPosition.ToString(), lines[4]);
            // Both states are still Healthy, the first water frame is 0 and the second is 3,
            // because the last Water's frame was set.
            Assert.Equal(new[] { "Healthy", "Healthy", "0", "3" }, lines.Skip(6));
            // GetSaveGame reads the file just written, so the flag must come back true.
            Assert.True(game.GetSaveGame().LoadOrNot);
        }
    }
}
