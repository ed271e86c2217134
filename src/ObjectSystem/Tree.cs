/*
 * A static tree that reddens under heat, then catches fire, sheds clouds and burns out. AddHeat is
 * called from outside through IPossessesHeat and lowers a tint value that each Update slowly
 * raises again, so only sustained heat pushes it below 0.3 and switches the state to Burning.
 * Update then drives the fire, smoke and sparkle emitters the tree owns and spends Mass as fuel
 * until the state is Burned. Initialize must run before Update or Draw because it creates those
 * emitters.
 */
namespace Quadaza.ObjectSystem
{
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    public class Tree : BaseObject, IPossessesHeat
    {
        /// <summary>
        /// GetTreePosition indexes this table directly, so only indices 0 to 3 are valid.
        /// </summary>
        static readonly Vector2[] Positions = new[]
            {
                new Vector2(800, 500),
                new Vector2(1700, 450),
                new Vector2(3600, 450),
                new Vector2(7200, 400)
            };

        public static Vector2 GetTreePosition(int index)
        {
            return Positions[index];
        }


        public enum TreeState
        {
            Healthy,
            Burning,
            Burned,
            CoolingDown
        }

        Cloud2 m_CloudFromFire;
        /// <summary>
        /// Counted in Update calls: a Burning tree spawns a cloud after 301 updates, passing 1600
        /// as the cloud's lifetime argument.
        /// </summary>
        int TimeToCreateCloud = 300;
        int CloudLifeTime = 1600;
        /// <summary>
        /// Green and blue tint from 0 to 1, shared by AddHeat, Update and Draw; 1 leaves the
        /// texture untinted.
        /// </summary>
        float m_GreenBlueColorValues;
        int m_BurningCount;
        public TreeState m_State;

        Fire m_TreeFire;
        Smoke m_TreeSmoke;
        Sparkles m_Glitter;

        public Tree(QuadazaGame game, string TexturePath, string TextureMapPath, Vector2 Position)
            : base(game, TexturePath, TextureMapPath, Position)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            DrawOrder = (int)ComponentDrawOrder.Tree2;
            m_Body.IsStatic = true;
            m_Geom.CollisionResponseEnabled = false;
            SetMapOffset(new Vector2(0, 15));
            m_GreenBlueColorValues = 1f;

            m_TreeFire = new Fire(game, @"Images/Particles/smFireSprite");
            m_TreeSmoke = new Smoke(game, @"Images/Particles/smSmoke");
            m_Glitter = new Sparkles(game, @"Images/Particles/Sparkle");
            m_TreeFire.Initialize();
            m_TreeSmoke.Initialize();
            m_Glitter.Initialize();

            // Emitter area runs from 40 px left of and above the texture's center to its right and
            // bottom edges.
            var myRectangle = new Rectangle((int) (m_TopLeft.X + m_Texture.Width/2) - 40,
                                            (int) (m_TopLeft.Y + m_Texture.Height/2) - 40,
                                            m_Texture.Width/2 + 40, m_Texture.Height/2 + 40);

            m_TreeFire.SetRectangleEmitter = myRectangle;
            m_TreeSmoke.SetRectangleEmitter = myRectangle;
            m_Glitter.SetRectangleEmitter = myRectangle;

            // Fire and smoke stay idle until Burning; sparkles run from the start and stop once
            // burning sets their lifespan to 0.
            m_TreeFire.Active = false;
            m_TreeSmoke.Active = false;
            m_Glitter.Active = true;

            m_TreeSmoke.d_Physics_Enable_Particle = false;
            m_TreeFire.d_Physics_Enable_Particle = false;

            m_TreeFire.d_AlphaEnd_Particle = 0;
            m_TreeFire.d_SpawnRate_Emitter = 10;
            m_TreeFire.d_ScaleStart_Particle = 1;
            m_TreeFire.d_ScaleEnd_Particle = 2f;

            m_TreeSmoke.d_AlphaStart_Particle = 50;
            m_TreeSmoke.d_AlphaEnd_Particle = 250;
            m_TreeSmoke.d_ScaleEnd_Particle = 2;

            m_Glitter.Active = true;
            m_Glitter.d_Lifespan_Emitter = float.PositiveInfinity;
            m_Glitter.d_SpawnRate_Emitter = 15;
            m_Glitter.d_Exponential_ParticleTime = false;
            m_Glitter.d_SpeedMin_Particle = 5;
            m_Glitter.d_SpeedMax_Particle = 5;
            m_Glitter.d_AccellerationMax_Particle = 0f;
            m_Glitter.d_AccellerationMin_Particle = 0f;
            m_Glitter.d_LifeMin_Particle = 90;
            m_Glitter.d_LifeMax_Particle = 180;
            m_Glitter.d_ScaleStart_Particle = .15f;
            m_Glitter.d_ScaleEnd_Particle = .25f;
            m_Glitter.d_Tint = new Color(200, 255, 200);
            m_Geom.CollisionCategories = CollisionCategory.Cat4; // New Collision Category

            // Mass doubles as fuel, one unit spent per Burning update.
            Mass = 500;
            Temperature = World_Settings.Ambient_Temperature;
        }

        public override void Update(GameTime gameTime)
        {
            // Recovery of 0.001 per update, so a fully drained tint takes 1000 updates without
            // heat to return to 1.
            m_GreenBlueColorValues = MathHelper.Clamp(m_GreenBlueColorValues + 0.001f, 0, 1);
            switch (m_State)
            {
                case TreeState.Burning:

                    m_TreeFire.Active = true;
                    m_TreeSmoke.Active = true;
                    m_Glitter.d_Lifespan_Emitter = 0;
                    m_BurningCount += 1;
                    if (m_BurningCount > TimeToCreateCloud)
                    {
                        m_CloudFromFire = new Cloud2(game, (int) m_Body.Position.X+100, 70, CloudLifeTime);
                        m_CloudFromFire.FadeIn();
                        m_BurningCount = 0;
                    }

                    // The post-decrement tests the old value, so from 500 the tree turns Burned on
                    // its 501st Burning update; by then the count has passed 300 once, giving one
                    // cloud per full burn. Finite lifespans let fire and smoke die out.
                    if (Mass-- <= 0)
                    {
                        m_TreeFire.d_Lifespan_Emitter = 100;
                        m_TreeSmoke.d_Lifespan_Emitter = 500;
                        m_State = TreeState.Burned;
                    }
                    break;
                case TreeState.Burned:
                    break;
            }
            m_TreeFire.Update(gameTime);
            m_TreeSmoke.Update(gameTime);
            m_Glitter.d_ParticleDirection = m_Glitter.PickRandomDirection();
            m_Glitter.Update(gameTime);
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            game.SpriteBatch.Begin();
            // Red stays at 1 while green and blue follow the tint, so 0.5 draws at half green and
            // blue.
            game.SpriteBatch.Draw(m_Texture, game.Camera.GetScreenPos(m_TopLeft), new Color(1, m_GreenBlueColorValues, m_GreenBlueColorValues));
            game.SpriteBatch.End();

            m_Glitter.Draw(gameTime);
            m_TreeFire.Draw(gameTime);
            m_TreeSmoke.Draw(gameTime);
        }

        /// <summary>
        /// Each call adds 1 to Temperature and takes 0.01 off the tint; once the tint is below 0.3
        /// the call sets Burning instead. With one call per Update the net loss is 0.009 per
        /// update, so a healthy tree catches fire after about 80 heated updates.
        /// </summary>
        public void AddHeat()
        {
            Temperature += 1;
            if(m_GreenBlueColorValues<0.3)
            {
                m_State = TreeState.Burning;
            }
            else
            {
                m_GreenBlueColorValues = MathHelper.Clamp(m_GreenBlueColorValues-0.01f, 0, 1);
            }
        }

        public void RemoveHeat()
        {
            Temperature -= 1;
        }

        public bool IsBurned()
        {
            return false;
        }

        public bool IsFrozen()
        {
            return false;
        }

        public Geom GetGeom()
        {
            return m_Geom;
        }
    }
}
