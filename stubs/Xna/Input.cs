// Stand-in for XNA 3.1's input devices (Microsoft.Xna.Framework.Input): the keys, keyboard, mouse
// and gamepad members the game reads. Written for this project; not Microsoft's code. The game
// window sets the keyboard and mouse states from its own events; there is no gamepad.

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The keys the game reads, with their Windows key codes.
    /// </summary>
    public enum Keys
    {
        Tab = 9,
        Enter = 13,
        Escape = 27,
        Left = 37,
        Up = 38,
        Right = 39,
        Down = 40,
        A = 65,
        D = 68
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct KeyboardState
    {
        Keys[] m_PressedKeys;

        public KeyboardState(params Keys[] keys)
        {
            m_PressedKeys = keys;
        }

        public bool IsKeyDown(Keys key)
        {
            return m_PressedKeys != null && System.Array.IndexOf(m_PressedKeys, key) >= 0;
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    public static class Keyboard
    {
        static KeyboardState s_State;

        public static KeyboardState GetState()
        {
            return s_State;
        }

        /// <summary>
        /// The one way to set the keyboard: the game window calls it on its key events.
        /// </summary>
        public static void SetState(KeyboardState state)
        {
            s_State = state;
        }
    }

    public struct MouseState
    {
        int m_X;
        int m_Y;
        ButtonState m_LeftButton;
        ButtonState m_RightButton;

        public MouseState(int x, int y, ButtonState leftButton, ButtonState rightButton)
        {
            m_X = x;
            m_Y = y;
            m_LeftButton = leftButton;
            m_RightButton = rightButton;
        }

        public int X { get { return m_X; } }
        public int Y { get { return m_Y; } }
        public ButtonState LeftButton { get { return m_LeftButton; } }
        public ButtonState RightButton { get { return m_RightButton; } }
    }

    public static class Mouse
    {
        static MouseState s_State;

        /// <summary>
        /// The game window, whose cursor SetPosition moves; null when no window is open.
        /// </summary>
        internal static System.Windows.Forms.Control Window;

        public static MouseState GetState()
        {
            return s_State;
        }

        /// <summary>
        /// The one way to set the mouse: the game window calls it on its mouse events.
        /// </summary>
        public static void SetState(MouseState state)
        {
            s_State = state;
        }

        public static void SetPosition(int x, int y)
        {
            s_State = new MouseState(x, y, s_State.LeftButton, s_State.RightButton);
            if (Window != null)
                System.Windows.Forms.Cursor.Position = Window.PointToScreen(new System.Drawing.Point(x, y));
        }
    }

    public struct GamePadButtons
    {
        /// <summary>
        /// There is no gamepad, so Back is always released.
        /// </summary>
        public ButtonState Back
        {
            get { return ButtonState.Released; }
        }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons
        {
            get { return new GamePadButtons(); }
        }
    }

    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }
}
