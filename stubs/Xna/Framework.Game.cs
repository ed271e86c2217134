// Stand-in for XNA 3.1's game loop (Microsoft.Xna.Framework): Game, its components and the
// graphics device manager, only the members the game calls. Written for this project; not
// Microsoft's code. Run opens a Windows Forms window, steps Update and Draw on a 1/60 s timer and
// paints the back buffer; the window's key and mouse events are the keyboard and mouse.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Unlike XNA's Game, this loop keeps no real clock: each timer tick passes a fixed 1/60 s as
    /// elapsed time, IsFixedTimeStep is stored but never read, and components update in list order
    /// because there is no UpdateOrder.
    /// </summary>
    public class GameTime
    {
        TimeSpan m_ElapsedGameTime;

        public GameTime(TimeSpan elapsedGameTime)
        {
            m_ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan ElapsedGameTime
        {
            get { return m_ElapsedGameTime; }
        }
    }

    public class GameComponent
    {
        Game m_Game;

        public GameComponent(Game game)
        {
            m_Game = game;
            Enabled = true;
        }

        public Game Game
        {
            get { return m_Game; }
        }

        public bool Enabled { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }
    }

    public class DrawableGameComponent : GameComponent
    {
        public DrawableGameComponent(Game game)
            : base(game)
        {
            Visible = true;
        }

        public int DrawOrder { get; set; }

        public bool Visible { get; set; }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }

    /// <summary>
    /// A component added after the game has initialized is initialized as it is added.
    /// </summary>
    public class GameComponentCollection : Collection<GameComponent>
    {
        Game m_Game;

        internal GameComponentCollection(Game game)
        {
            m_Game = game;
        }

        protected override void InsertItem(int index, GameComponent item)
        {
            base.InsertItem(index, item);
            if (m_Game.IsInitialized)
                item.Initialize();
        }
    }

    public class GraphicsDeviceManager
    {
        GraphicsDevice m_Device;

        public GraphicsDeviceManager(Game game)
        {
            game.DeviceManager = this;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public bool IsFullScreen { get; set; }
        public DepthFormat PreferredDepthStencilFormat { get; set; }

        public GraphicsDevice GraphicsDevice
        {
            get { return m_Device; }
        }

        /// <summary>
        /// The device and its back buffer exist only once ApplyChanges runs, so GraphicsDevice
        /// stays null until then, and ApplyChanges must come before Run's first tick presents the
        /// back buffer; XNA creates the device itself when the game starts running.
        /// </summary>
        public void ApplyChanges()
        {
            m_Device = new GraphicsDevice(PreferredBackBufferWidth, PreferredBackBufferHeight);
        }
    }

    public class Game : IDisposable
    {
        GameComponentCollection m_Components;
        ContentManager m_Content;
        GameWindow m_Window;
        bool m_Exiting;

        internal GraphicsDeviceManager DeviceManager;
        internal bool IsInitialized;

        public Game()
        {
            m_Components = new GameComponentCollection(this);
            m_Content = new ContentManager();
        }

        public GameComponentCollection Components
        {
            get { return m_Components; }
        }

        public ContentManager Content
        {
            get { return m_Content; }
        }

        public GraphicsDevice GraphicsDevice
        {
            get { return DeviceManager.GraphicsDevice; }
        }

        public bool IsFixedTimeStep { get; set; }

        protected virtual void Initialize()
        {
            for (int i = 0; i < m_Components.Count; i++)
                m_Components[i].Initialize();
            IsInitialized = true;
            LoadContent();
        }

        protected virtual void LoadContent()
        {
        }

        protected virtual void UnloadContent()
        {
        }

        /// <summary>
        /// Updates a copy of the list, since components add and remove themselves while updating.
        /// </summary>
        protected virtual void Update(GameTime gameTime)
        {
            foreach (GameComponent component in m_Components.ToList())
            {
                if (component.Enabled)
                    component.Update(gameTime);
            }
        }

        /// <summary>
        /// Draws the visible drawable components by DrawOrder; equal orders keep the list order.
        /// </summary>
        protected virtual void Draw(GameTime gameTime)
        {
            foreach (DrawableGameComponent component in m_Components.OfType<DrawableGameComponent>().OrderBy(c => c.DrawOrder).ToList())
            {
                if (component.Visible)
                    component.Draw(gameTime);
            }
        }

        public void Run()
        {
            GraphicsDeviceManager manager = DeviceManager;
            m_Window = new GameWindow(manager.PreferredBackBufferWidth, manager.PreferredBackBufferHeight, manager.IsFullScreen);
            Mouse.Window = m_Window;
            Initialize();
            m_Window.Tick += Tick;
            System.Windows.Forms.Application.Run(m_Window);
            UnloadContent();
        }

        void Tick(object sender, EventArgs e)
        {
            GameTime gameTime = new GameTime(TimeSpan.FromSeconds(1.0 / 60));
            Update(gameTime);
            if (m_Exiting)
            {
                m_Window.Close();
                return;
            }
            Draw(gameTime);
            m_Window.Present(GraphicsDevice.BackBuffer);
        }

        public void Exit()
        {
            m_Exiting = true;
        }

        public void Dispose()
        {
            if (m_Window != null)
                m_Window.Dispose();
        }
    }

    /// <summary>
    /// The game's window: paints the back buffer and turns its key and mouse events into the
    /// keyboard and mouse states.
    /// </summary>
    class GameWindow : System.Windows.Forms.Form
    {
        System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer();
        System.Drawing.Bitmap m_Frame;
        HashSet<Keys> m_Keys = new HashSet<Keys>();
        ButtonState m_Left = ButtonState.Released;
        ButtonState m_Right = ButtonState.Released;

        public event EventHandler Tick
        {
            add { m_Timer.Tick += value; }
            remove { m_Timer.Tick -= value; }
        }

        public GameWindow(int width, int height, bool fullScreen)
        {
            Text = "Quadaza";
            ClientSize = new System.Drawing.Size(width, height);
            DoubleBuffered = true;
            if (fullScreen)
            {
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                Bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                WindowState = System.Windows.Forms.FormWindowState.Maximized;
            }
            m_Timer.Interval = 1000 / 60;
            m_Timer.Start();
        }

        public void Present(System.Drawing.Bitmap frame)
        {
            m_Frame = frame;
            Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            if (m_Frame != null)
                e.Graphics.DrawImageUnscaled(m_Frame, 0, 0);
        }

        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            return true;
        }

        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            m_Keys.Add((Keys)e.KeyCode);
            Keyboard.SetState(new KeyboardState(m_Keys.ToArray()));
        }

        protected override void OnKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            m_Keys.Remove((Keys)e.KeyCode);
            Keyboard.SetState(new KeyboardState(m_Keys.ToArray()));
        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            SetMouse(e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            SetButton(e.Button, ButtonState.Pressed);
            SetMouse(e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            SetButton(e.Button, ButtonState.Released);
            SetMouse(e);
        }

        void SetButton(System.Windows.Forms.MouseButtons button, ButtonState state)
        {
            if (button == System.Windows.Forms.MouseButtons.Left)
                m_Left = state;
            if (button == System.Windows.Forms.MouseButtons.Right)
                m_Right = state;
        }

        void SetMouse(System.Windows.Forms.MouseEventArgs e)
        {
            Mouse.SetState(new MouseState(e.X, e.Y, m_Left, m_Right));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
