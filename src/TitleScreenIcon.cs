using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza
{
    public class TitleScreenIcon : DrawableGameComponent
    {
        #region Member Variables
        SpriteBatch m_SpriteBatch;
        QuadazaGame m_Game;
        Texture2D m_Texture;
        Vector2 m_Position;
        bool m_NewGame;
        #endregion

        #region Initialization
        /// <summary>
        /// Constructor for Title Screen Icon
        /// </summary>
        /// <param name="game"></param>
        /// <param name="position"></param>
        public TitleScreenIcon(QuadazaGame game, Vector2 position, string texture)
            : base(game)
        {
            m_Position = position;
            m_Game = game;
            // Draws as a non-play icon until SetDrawOrder replaces it with another
            // ComponentDrawOrder member.
            DrawOrder = (int)ComponentDrawOrder.NonPlayIcons;
            m_Texture = game.Content.Load<Texture2D>(texture);
            m_NewGame = true;
        }

        public override void Initialize()
        {
            base.Initialize();
        }
        #endregion

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Taken from the game each frame rather than cached in the constructor, so it picks up
            // whatever batch the game holds at draw time.
            m_SpriteBatch = m_Game.SpriteBatch;
            m_SpriteBatch.Begin();
            if (m_NewGame == true)
            {
                m_SpriteBatch.Draw(m_Texture, m_Position, Color.White);
            }
            else
            {
                // The load-game icon is the same texture drawn 49 pixels lower, so one component
                // marks either menu entry by toggling NewGame.
                m_SpriteBatch.Draw(m_Texture, m_Position + new Vector2(0, 49), Color.White);
            }
            m_SpriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Changes the draw order of the entity
        /// </summary>
        /// <param name="drawOrder"></param>
        public void SetDrawOrder(ComponentDrawOrder drawOrder)
        {
            // The enum value is used directly as the XNA draw order, so lower members draw
            // earlier.
            this.DrawOrder = (int)drawOrder;
        }

        #region Properties

        /// <summary>
        /// Determines if this is the 'new game' icon or the 'load game' icon
        /// </summary>
        public bool NewGame
        {
            get { return m_NewGame; }
            set { m_NewGame = value; }
        }

        /// <summary>
        /// Toggles visiblity of icon
        /// </summary>
        public bool Visibility
        {
            get { return this.Visible; }
            set { this.Visible = value; }
        }
        #endregion
    }
}
