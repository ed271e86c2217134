/*
 * Shows water that advances through fifteen animation frames as heat is applied, with sparkle,
 * mist and steam particle effects and physics shapes for collision. The constructor builds the
 * three particle systems and aims them all at one rectangle. Initialize loads the frames, creates
 * a static body carrying a sensor shape and a tall blocking shape, and tunes each effect. AddHeat
 * advances the shared frame counter, and Update reads that counter. Once the last frame is
 * reached, Update keeps steam and mist running, stops new sparkles, turns off the blocker's
 * collision response and later spawns a single cloud. Draw stretches the current frame over the
 * screen and layers the particles on top.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Factories;


namespace Quadaza.ObjectSystem
{
    public class Water : DrawableGameComponent, IPossessesHeat
    {
        private Vector2 m_WaterPos;
        private List<Texture2D> m_Water;// frames of water: holds info about sprite
        private string m_WaterName;
        /// <summary>
        /// Index into m_Water, from 0 to 14. Frame 14 is full flow, and AddHeat stops advancing
        /// there.
        /// </summary>
        private int m_FrameNum;
        /// <summary>
        /// Counts AddHeat calls since the last frame advance.
        /// </summary>
        private int m_FrameHold;
        /// <summary>
        /// Counts Update calls made at full flow. The cloud appears once this passes 400.
        /// </summary>
        private int m_CloudDelay = 0;
        private int CloudLifeTime = 5000;
        /// <summary>
        /// Limits the cloud to a single creation.
        /// </summary>
        private bool m_CloudCreated = false;
        private Geom m_Geom;
        private Body m_Body;
        private Geom m_GeomProgressionBlocker;
        private Vector2 m_CollisionPos;
        private Smoke m_SteamParticles;
        private Sparkles m_WaterSparkles;
        private Smoke m_MistParticles;
        private Random Rand;

        public int FrameNum
        {
            get { return m_FrameNum; }
            set { this.m_FrameNum = value; }
        }        

        public Water(QuadazaGame game, Vector2 position, Vector2 colPosition, string name)
            : base(game)
        {
            base.DrawOrder = (int)ComponentDrawOrder.Water;
            m_WaterPos = position;
            m_WaterName = name;
            m_CollisionPos = colPosition;
            m_SteamParticles = new Smoke(game, "Images/Particles/smSmokeWhite");
            m_WaterSparkles = new Sparkles(game, "Images/Particles/Sparkle");
            m_MistParticles = new Smoke(game, "Images/Particles/Mist");
            m_WaterSparkles.Initialize();
            m_SteamParticles.Initialize();
            m_MistParticles.Initialize();
            // x reduces to colPosition.X - 100. Example: position.X 200 and colPosition.X 500 give
            // x 400 and width 300, a 300 by 100 strip starting at colPosition.Y.
            int x = (int)(position.X + (colPosition.X - position.X)) - 100;
            int y = (int)colPosition.Y;
            int width = (int)(colPosition.X - position.X);
            int height = 100;
            Rectangle rect = new Rectangle(x, y, width, height);
            // All three effects share this rectangle, and assigning it also switches each one to
            // rectangle spawning.
            m_WaterSparkles.SetRectangleEmitter = rect;
            m_SteamParticles.SetRectangleEmitter = rect;
            m_MistParticles.SetRectangleEmitter = rect;
            this.Rand = new Random();
        }

        public override void Initialize()
        {
            PhysicsSimulator physicsSimulator = ((QuadazaGame)Game).PhysicsSimulator;
            //Adds stages of water image
            m_Water = new List<Texture2D>();
            // Loads fifteen textures named m_WaterName followed by 15 through 29. They are stored
            // at indices 0 to 14, so FrameNum indexes them directly.
            for (int i = 15; i < 30; i++)
            {
                m_Water.Add(this.Game.Content.Load<Texture2D>(m_WaterName + i));
            }

            m_Body = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, 600f, 200f, 1f);
            m_Body.IsStatic = true;
            
            // The camera conversion is applied once here, so the body keeps this position
            // afterwards.
            m_Body.Position = ((QuadazaGame)Game).Camera.GetScreenPos( this.m_CollisionPos);
            m_Geom = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, m_Body, 400f, 200f, 0.0f);
            // With collision response off, this shape reports contacts without pushing anything.
            // GetGeom hands out this shape.
            m_Geom.CollisionResponseEnabled = false;
            // A 400 by 1500 shape on the same body. It responds to collisions until Update
            // disables it at full flow.
            m_GeomProgressionBlocker = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, m_Body, 400f, 1500f, 0.0f);
            m_GeomProgressionBlocker.CollisionCategories = (CollisionCategory)Int32.MaxValue; //Doesn't Bubble, maxvalue for int32
            

            m_SteamParticles.d_InitScaleMax_Particle = 3f;
            m_SteamParticles.d_InitScaleMin_Particle = 2f;
            m_SteamParticles.d_ScaleStart_Particle = 1f;
            m_SteamParticles.d_ScaleEnd_Particle = 5f;
            m_SteamParticles.d_AlphaStart_Particle = 30;
            m_SteamParticles.d_AlphaEnd_Particle = 100;
            // The spawn rate sets the frame delay, so steam spawns on every 40th update and mist
            // on every 45th.
            m_SteamParticles.d_SpawnRate_Emitter = 40;
            m_SteamParticles.d_BlendMode_Particle = SpriteBlendMode.AlphaBlend;
            m_SteamParticles.d_Tint = new Color(255, 255, 255);
            // Steam stays hidden until AddHeat first advances a frame.
            m_SteamParticles.Active = false;

            m_WaterSparkles.Active = true;
            m_WaterSparkles.d_Exponential_ParticleTime = true;
            m_WaterSparkles.d_Lifespan_Emitter = Single.PositiveInfinity;
            m_WaterSparkles.d_Tint = new Color(255, 255, 255);
            // Zero speeds and a zero direction keep sparkles where they spawn.
            m_WaterSparkles.d_SpeedMin_Particle = 0f;
            m_WaterSparkles.d_SpeedMax_Particle = 0f;
            m_WaterSparkles.d_ScaleStart_Particle = 0.1f;
            m_WaterSparkles.d_ScaleEnd_Particle = 0.2f;
            m_WaterSparkles.d_ParticleDirection = new Vector2(0f, 0f);

            m_MistParticles.Active = true;
            m_MistParticles.d_Exponential_ParticleTime = false;
            m_MistParticles.d_Lifespan_Emitter = Single.PositiveInfinity;
            m_MistParticles.d_Tint = new Color(255, 255, 255);
            m_MistParticles.d_SpeedMin_Particle = 5.0f;
            m_MistParticles.d_SpeedMax_Particle = 5.0f;
            m_MistParticles.d_ScaleStart_Particle = 1f;
            m_MistParticles.d_ScaleEnd_Particle = 1.5f;
            m_MistParticles.d_ParticleDirection = new Vector2(0f, 0f);
            m_MistParticles.d_AlphaStart_Particle = 40;
            m_MistParticles.d_AlphaEnd_Particle = 0;
            m_MistParticles.d_BlendMode_Particle = SpriteBlendMode.Additive; //We don't need to draw behind the background.
            m_MistParticles.d_SpawnRate_Emitter = 45;
            // The start angle is random in [0, 2π) and the per-update spin is in (-0.01, 0.01]
            // radians, both chosen once for the whole system.
            m_MistParticles.d_Rotation_Particle = MathHelper.TwoPi * this.Rand.NextDouble();
            m_MistParticles.d_RotationDelta_Particle = (0.5f - this.Rand.NextDouble()) / 50f;

            base.Initialize();
            

        }

        public override void Update(GameTime gameTime)
        {
            m_WaterSparkles.Update(gameTime);
            m_SteamParticles.Update(gameTime);
            m_MistParticles.Update(gameTime);
            // Picks a fresh random unit vector each update and zeroes its Y, so mist drifts only
            // sideways, at the cosine of the chosen angle.
            Vector2 mistDirection = m_MistParticles.PickRandomDirection();
            mistDirection.Y = 0f;
            m_MistParticles.d_ParticleDirection = mistDirection;
            if (m_FrameNum >= 14) //Water is at max flow
            {              
                //at this point, the smoke particle system should continuously run
                //and the background sparkles should stop
                m_SteamParticles.d_Lifespan_Emitter = 150f;
                // The particle systems were already updated above. Setting the lifespan back to
                // 150 every frame keeps it from running out, so steam and mist emit continuously.
                // A zero lifespan turns sparkle emission off while existing sparkles live out
                // their time.
                m_MistParticles.d_Lifespan_Emitter = 150f;
                m_WaterSparkles.d_Lifespan_Emitter = 0f;
                m_GeomProgressionBlocker.CollisionResponseEnabled = false; //I want it to disappear?
                m_CloudDelay++; 
                // The cloud is created on the 401st update at full flow, and m_CloudCreated
                // prevents a second one.
                if ( (m_FrameNum >= 14) && !m_CloudCreated && (m_CloudDelay > 400) )
                {
                    // Placed 100 to the right of the body's X, at height 70.
                    Cloud2 cloud = new Cloud2((QuadazaGame)this.Game, (int)this.m_Body.Position.X + 100, 70, CloudLifeTime);
                    cloud.FadeIn();
                    m_CloudCreated = true;
                }
            }
             
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            // The world position is converted to the screen each draw, so the frame scrolls with
            // the view. It is drawn at 1024 by 768 whatever the texture size.
            Vector2 screenPos = ((QuadazaGame)Game).Camera.GetScreenPos(m_WaterPos);

            ((QuadazaGame)this.Game).SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);
            ((QuadazaGame)Game).SpriteBatch.Draw(m_Water[m_FrameNum],
                                                       new Rectangle((int)screenPos.X,
                                                                     (int)screenPos.Y,
                                                                     1024, 768), Color.White);
            ((QuadazaGame)this.Game).SpriteBatch.End();
            
            // Each particle system begins its own batch. Mist goes underneath, sparkles next, and
            // steam on top.
            m_MistParticles.Draw(gameTime);
            m_WaterSparkles.Draw(gameTime);
            m_SteamParticles.Draw(gameTime);
            base.Draw(gameTime);
        }

        #region Heat methods

        public void AddHeat()
        {
            // Every fourth call advances one frame. Calls one to three raise m_FrameHold to 3, and
            // the fourth makes it 4 and advances. From frame 0, reaching 14 takes 56 calls. Each
            // advance restarts steam with a 300-update lifespan.
            m_FrameHold++;
            if (!(m_FrameNum >= 14) && m_FrameHold > 3)
            {
                m_FrameNum++;
                m_FrameHold = 0;
                m_SteamParticles.d_Lifespan_Emitter = 300f;
                m_SteamParticles.Active = true;
            }
        }

        /// <summary>
        /// Removing heat leaves the frame and the effects unchanged.
        /// </summary>
        public void RemoveHeat()
        {
        }
        
        /// <summary>
        /// Water reports neither burned nor frozen.
        /// </summary>
        public bool IsBurned()
        {
            return false;
        }

        public bool IsFrozen()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Returns the sensor shape, not the progression blocker.
        /// </summary>
        public Geom GetGeom()
        {
            return m_Geom;
        }
    }
}
