using System;
using System.Drawing;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// The keyboard, the mouse and savegame.txt are shared by every game in the process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quadaza.Tests
{
    /// <summary>
    /// Runs the game's own Initialize, Update and Draw without a window; keys and mouse are set
    /// through the input stand-in, as the window would set them.
    /// </summary>
    class TestGame : QuadazaGame
    {
        public static readonly GameTime Frame = new GameTime(TimeSpan.FromSeconds(1.0 / 60));

        public TestGame()
        {
            Keyboard.SetState(new KeyboardState());
            Mouse.SetState(new MouseState(400, 300, ButtonState.Released, ButtonState.Released));
            Initialize();
        }

        /// <summary>
        /// One frame with these keys held.
        /// </summary>
        public void Step(params Keys[] keys)
        {
            Keyboard.SetState(new KeyboardState(keys));
            Update(Frame);
        }

        public void Steps(int count, params Keys[] keys)
        {
            for (int i = 0; i < count; i++)
                Step(keys);
        }

        public void Press(Keys key)
        {
            Step(key);
            Step();
        }

        /// <summary>
        /// New Game, then Enter through Story1 to Story3 and the controls screen.
        /// </summary>
        public void StartPlay()
        {
            for (int i = 0; i < 5; i++)
                Press(Keys.Enter);
        }

        /// <summary>
        /// A new game in play with the Lych moved to x, as a loaded save moves it.
        /// </summary>
        public static TestGame PlayAt(float x)
        {
            TestGame game = new TestGame();
            game.StartPlay();
            game.Lych.XPosition = x;
            game.Steps(30);
            return game;
        }

        public void SetMouse(int x, bool left = false, bool right = false)
        {
            Mouse.SetState(new MouseState(x, 300, left ? ButtonState.Pressed : ButtonState.Released,
                                          right ? ButtonState.Pressed : ButtonState.Released));
        }

        /// <summary>
        /// Turns the aim by the given degrees with a mouse move of as many pixels, as a user would.
        /// </summary>
        public void Turn(int degrees)
        {
            SetMouse(Mouse.GetState().X + degrees);
            Step();
        }

        /// <summary>
        /// Turns the aim to the given angle in degrees (0 right, 90 below the Lych).
        /// </summary>
        public void AimAt(int degrees)
        {
            int turn = (int)Math.Round(degrees - Lych.AimAngle * 180 / Math.PI);
            Turn(((turn % 360) + 540) % 360 - 180);
        }

        public T Get<T>()
        {
            return Components.OfType<T>().First();
        }

        public Lych Lych
        {
            get { return Get<Lych>(); }
        }

        /// <summary>
        /// Draws a frame and reads one pixel of the back buffer.
        /// </summary>
        public System.Drawing.Color DrawAndRead(int x, int y)
        {
            Draw(Frame);
            return GraphicsDevice.BackBuffer.GetPixel(x, y);
        }

        /// <summary>
        /// Draws a frame and reads the pixel at the Lych's body position.
        /// </summary>
        public System.Drawing.Color LychPixel()
        {
            Vector2 screen = Camera.GetScreenPos(new Vector2(Lych.XPosition, Lych.YPosition));
            return DrawAndRead((int)screen.X, (int)screen.Y);
        }

        public static bool IsRgb(System.Drawing.Color pixel, int r, int g, int b)
        {
            return pixel.R == r && pixel.G == g && pixel.B == b;
        }
    }
}
