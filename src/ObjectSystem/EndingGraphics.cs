/*
 * Plays the end-of-world scene near World_Settings.WorldEnd as a three-state machine. In Waiting,
 * a tome pulses in size under sparkles. Once the Lych passes WorldEnd, GrowingDark fades a
 * darkness overlay in behind the skeleton win image. Final holds that overlay and adds the win
 * message. Update moves the state and the animation values, and Draw renders whatever the current
 * state calls for.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quadaza.ObjectSystem;


namespace Quadaza.ObjectSystem
{
    public class EndingGraphics : Microsoft.Xna.Framework.DrawableGameComponent
    {
        Texture2D m_Tome;
        Texture2D m_TomeBG;
        Texture2D m_Lych;
        Texture2D m_Darkness;
        Texture2D m_WinMessage;

        /// <summary>
        /// Side of the square the tome is drawn into, in pixels; while waiting it pulses between
        /// 159 and 181.
        /// </summary>
        int m_Size = 160;

        Sparkles m_Sparkles;
        /// <summary>
        /// Alpha of the darkness overlay; it stays 0 until the fade starts and never decreases.
        /// </summary>
        float m_Transparency = 0.0f;
        public enum State
        {
            Waiting,
            GrowingDark,
            Final
        }

        State m_State = State.Waiting;

        public EndingGraphics(Game game)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.End;
            m_State = State.Waiting;
        }

        public override void Initialize()
        {
            m_Tome = ((QuadazaGame)Game).Content.Load<Texture2D>("Images/EndingGraphics/Tome");
            m_TomeBG = ((QuadazaGame)Game).Content.Load<Texture2D>("Images/EndingGraphics/TomeBG");
            m_Lych = ((QuadazaGame)Game).Content.Load<Texture2D>("Images/Skeleton/Win/Win");
            m_Darkness = ((QuadazaGame)Game).Content.Load<Texture2D>("Images/EndingGraphics/Darkness");

            // The emitter is configured after its Initialize call, so these values are what it
            // runs with.
            m_Sparkles = new Sparkles((QuadazaGame)Game,"Images/Particles/Sparkle");
            m_WinMessage = ((QuadazaGame)Game).Content.Load<Texture2D>("Images/EndingGraphics/WinMessage");
            m_Sparkles.Initialize();

            m_Sparkles.Active = true;
            // The emitter area starts at WorldEnd, 350 and spans 150×100, just below the tome
            // drawn at WorldEnd, 250.
            m_Sparkles.SetRectangleEmitter = new Rectangle(World_Settings.WorldEnd, 350, 150, 100);
            m_Sparkles.d_LifeMin_Particle = 60;
            m_Sparkles.d_LifeMax_Particle = 150;
            m_Sparkles.d_AccellerationMin_Particle = 10;
            m_Sparkles.d_AccellerationMax_Particle = 15;
            m_Sparkles.d_SpeedMin_Particle = 5;
            m_Sparkles.d_SpeedMax_Particle = 10;
            m_Sparkles.d_ScaleEnd_Particle = 0.35f;
            m_Sparkles.d_Tint = new Color(255, 255, 128);
            m_Sparkles.d_SpawnRate_Emitter = 10;

            base.Initialize();
        }

        /// <summary>
        /// These two fields control the pulse: its direction, and a count of updates since the last
        /// size step.
        /// </summary>
        bool increasing = true;
        int delay = 0;

        public override void Update(GameTime gameTime)
        {
            // A Lych component must be registered, because its XPosition is read without a null
            // check.
            Lych playerObj = ((QuadazaGame)Game).Components.OfType<Lych>().FirstOrDefault();

            m_Sparkles.Update(gameTime);
            // The state is forced to GrowingDark on every update while the player is past
            // WorldEnd. The Final check keeps the fade from being reset, and nothing leads back to
            // Waiting.
            if (playerObj.XPosition > World_Settings.WorldEnd && m_State != State.Final)
            {
                m_State = State.GrowingDark;
                m_Sparkles.d_Lifespan_Emitter = 0;
            }


            switch (m_State)
            {
                case State.Waiting:
                    delay++;
                    // The size steps by one only when delay reaches 3, so one pixel per three
                    // updates. Each block resets delay, so both blocks never run in the same
                    // update.
                    if (increasing && delay > 2)
                    {
                        delay = 0;
                        m_Size++;
                        if (m_Size > 180)
                            increasing = false;
                    }

                    if (!increasing && delay > 2)
                    {
                        delay = 0;
                        m_Size--;
                        if (m_Size < 160)
                            increasing = true;
                    }
                    break;
                case State.GrowingDark:
                    // At 0.01 per update, passing 0.5 takes about fifty updates, after which the
                    // alpha stays fixed in Final.
                    m_Transparency += 0.01f;
                    if (m_Transparency > 0.5f)
                        m_State = State.Final;
                    break;
            }
            

            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            ((QuadazaGame)Game).SpriteBatch.Begin();

            // The world point (WorldEnd, 250) is mapped to screen space and anchors the tome, the
            // skeleton and the message.
            Vector2 pos = ((QuadazaGame)Game).Camera.GetScreenPos(new Vector2(World_Settings.WorldEnd, 250));
            if (m_State == State.Waiting)
            {
                ((QuadazaGame)Game).SpriteBatch.Draw(m_TomeBG,
                                                        new Rectangle((int)pos.X, (int)pos.Y, m_Size, m_Size),
                                                        Color.White);
                ((QuadazaGame)Game).SpriteBatch.Draw(m_Tome,
                                                        new Rectangle((int)pos.X, (int)pos.Y, m_Size, m_Size),
                                                        Color.White);
            }

            if (m_State == State.GrowingDark)
            {
                ((QuadazaGame)Game).SpriteBatch.Draw(m_Darkness,
                                                        new Rectangle(0, 0, 1024, 764),
                                                        new Color(1,1,1,m_Transparency));
                ((QuadazaGame)Game).SpriteBatch.Draw(m_Lych,
                                                        pos,
                                                        Color.White);

            }

            if (m_State == State.Final)
            {
                ((QuadazaGame)Game).SpriteBatch.Draw(m_Darkness,
                                                        new Rectangle(0, 0, 1024, 764),
                                                        new Color(1, 1, 1, m_Transparency));
                ((QuadazaGame)Game).SpriteBatch.Draw(m_Lych,
                                                        pos,
                                                        Color.White);

                ((QuadazaGame)Game).SpriteBatch.Draw(m_WinMessage,
                                                        new Vector2(pos.X - 50, pos.Y + 20),
                                                        Color.White);
            }
            ((QuadazaGame)Game).SpriteBatch.End();

            // Sparkles are drawn after this batch ends, so they appear above everything drawn
            // above.
            m_Sparkles.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
