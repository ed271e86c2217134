using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Quadaza
{
    //I am using DrawableGameComponents to make use of all the base class methods
    public abstract class ParticleSystem : DrawableGameComponent
    {
        public const int AlphaBlendDrawOrder = 100;
        public const int AdditiveDrawOrder = 200;
        
        private Random rand = new Random();
        protected QuadazaGame m_Game;
        protected int MaxParticles = 65535;
        protected int InitSize = 200;
        /// <summary>
        /// This counts live particles only: it rises after each Spawn and falls when a Dying
        /// particle is pooled. MaxParticles caps it.
        /// </summary>
        private int ParticleCount;
        private uint Frames = 0;
        protected int FrameDelay = 6;

        protected float MinLifetime;
        protected float MaxLifetime;
        private float EmitterLifespan; //Particle will not spawn after this (Kind of emitter will age out)
        protected float MinInitialSpeed;
        protected float MaxInitialSpeed;
        protected float MinAccelleration;
        protected float MaxAccelleration;
        protected Vector2 Direction;

        public bool UsingSphere = false; //This value will determine how the particles get spawned.
        protected Rectangle EmitterRectangle; //The area within which the particles will spawn
        protected BoundingSphere EmitterSphere; //The area within which the particles will spawn when UsingSphere is set
        private float m_Radius = 1f;
        protected bool m_Active = true;
        protected bool m_Emitting;
        private bool m_Dying = false;
        private bool m_Dead = false;

        protected bool IsStatic;
        protected bool IgnoreGravity;
        protected Vector2 ParticleDirection;
        protected float MinParticleLife = 50;
        protected float MaxParticleLife = 50;
        protected byte StartAlpha = 255; //Color starts with this alpha, should not be below 50 on start for max effect.
        protected byte EndAlpha = 255; //Color ends with this alpha, can most likely be zero for this fade of alpha.
        protected float MinParticleScale = 1f;
        protected float MaxParticleScale = 1f;
        protected float StartScale = 1f; //Scales outward times MinParticleScale
        protected float EndScale = 1f; //Scales inward times MAxParticleScale
        protected Texture2D ParticleTexture;
        protected SpriteBlendMode spriteBlendMode;
        protected bool PhysicsEnabled = true;
        private Color PreferedColor = new Color(255, 255, 255, 255);
        protected bool ExponentialTimeEnabled = false;
        protected double Rotation = 0.0;
        protected double Rotation_Delta = 0.0;
        protected float MinRotationSpeed;
        protected float MaxRotationSpeed;
        protected bool CalcVerts = false; //Used to tell if the engine needs to draw individual bounding vertices
        /// <summary>
        /// This list holds every particle ever created. Dead ones stay here and also go on DeadList
        /// for reuse, so each particle is added only once, in Spawn.
        /// </summary>
        private List<Particle> ParticleList;
        private Stack<Particle> DeadList;

        public ParticleSystem(QuadazaGame game, string TexturePath) : base(game)
        {
            m_Game = game;
            this.ParticleTexture = game.Content.Load<Texture2D>(TexturePath);
            base.DrawOrder = (int)ComponentDrawOrder.GenericParticles;
        }

        protected abstract void InitializeConstants();

        public override void Initialize()
        {

            ParticleList = new List<Particle>(InitSize);
            DeadList = new Stack<Particle>(InitSize);

            // Positive infinity is kept as is, so the emitter never ages out.
            if (MinLifetime == Single.PositiveInfinity)
                EmitterLifespan = Single.PositiveInfinity;
            else
            {
                EmitterLifespan = QuadazaGame.RandomBetween(MinLifetime, MaxLifetime);
            }
            m_Emitting = (EmitterLifespan > 0 || EmitterLifespan == Single.PositiveInfinity);
            
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            if (m_Active)
            {
                Frames++;
                float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The lifespan counts down once per update, not per second. Infinite or
                // nonpositive values are left unchanged, and infinity stays above zero below, so
                // that emitter stops only when switched off or asked to clear.
                if (EmitterLifespan > 0 && (!Single.IsInfinity(EmitterLifespan)))
                    EmitterLifespan--;

                // Should the Emitter go on forever, or only for a while?
                m_Emitting = (m_Emitting && EmitterLifespan > 0 && !m_Dying);
                //Time for a new particle!
                if (ParticleCount < MaxParticles && Frames % FrameDelay == 0 && m_Emitting)
                {
                    // One particle spawns every FrameDelay updates, so FrameDelay must be at least
                    // 1 or the modulo throws; steam at 40 spawns once per 40 updates. Spawn stays
                    // outside the loop below, because adding to ParticleList during the foreach
                    // would end the enumeration with an exception.
                    Spawn();
                    ParticleCount++;
                }

                foreach (Particle particle in ParticleList)
                {
                    // A particle that turned Dying in its own Update is pooled here one update
                    // later. Rotation still advances on dead particles, but only Alive ones move.
                    if (particle.State == Particle._State.Dying)
                    {
                        particle.State = Particle._State.Dead;
                        DeadList.Push(particle);
                        ParticleCount--;
                    }
                    particle.b_RotationAngle = particle.b_RotationAngle + Rotation_Delta;

                    if (particle.State == Particle._State.Alive)
                        particle.Update(dt);
                }

                base.Update(gameTime);
            }
            if (m_Dying)
            {
                // Clear succeeds only once ParticleCount reaches zero, and that count falls only
                // in the active branch above. A clear request therefore waits for live particles
                // to die out, then switches the emitter off.
                m_Dead = (Clear(false));

                if (m_Dead)
                {
                    m_Dying = false;
                    m_Active = false;
                }

            }

        }

        public override void Draw(GameTime gameTime)
        {
            if (m_Active)
            {
                m_Game.SpriteBatch.Begin(spriteBlendMode);
                foreach (Particle particle in ParticleList)
                {
                    // This skips dying and pooled particles, whose Lifetime is zero or below.
                    if (!particle.Active)
                        continue;

                    particle.Draw(gameTime);

                }
                m_Game.SpriteBatch.End();
            }
        }

        private bool Clear(bool Immediate)
        {
            //Act as if smoke or flames were put out this method, for example
            //Immediate flag causes list to clear particles instantly and unconditionally.

            if (Immediate)
            {
                DeadList.Clear();
                ParticleList.Clear();
                return true;
            }
            else
            {
                if(ParticleCount == 0)
                {
                    DeadList.Clear();
                    ParticleList.Clear();
                    return true;
                }
                else
                {
                    return false; //We aren't done clearing yet.
                }

            }
                


        }


        public void Spawn()
        {
            //Randomly realize new particles
            Particle particle;
            bool isnew = false;

            if (DeadList.Count == 0)
            {
                particle = new Particle(m_Game, this.ParticleTexture, this.CalcVerts);
                isnew = true;
            }
            else
            {
                particle = DeadList.Pop();
            }

            //Create the new Particle as close as possible from constants
            particle.Reset(this.MinParticleLife, this.MaxParticleLife);
            //Choose a position for the particle
            if (!this.UsingSphere)
            {    // a Rectange might work best for fires, waterfalls, and smoke
                // rand.Next excludes the upper bound, so a rectangle at x 600 that is 500 wide
                // gives X from 600 to 1099. Left equal to Right yields Left, and Right below Left
                // throws.
                particle.SetPosition(new Vector2(rand.Next(this.EmitterRectangle.Left, this.EmitterRectangle.Right),
                                                 rand.Next(this.EmitterRectangle.Top, this.EmitterRectangle.Bottom)));
                //The formula above creates a box whose borders are the points EmitterRectangle.Left and EmitterRectangle.Right it spawns inside the rectangle
            }
            else //Work in progress. Most likely for blast particle effect.
            {  // the Spawn Sphere works well for starbursts on hit or firstart effects
                // This samples the square around the sphere in X and Y only. Centre (100, 100)
                // with radius 10 gives each coordinate from 90 to 109, so corners lie outside the
                // radius, and Z is ignored.
                float spawnX = rand.Next((int)(EmitterSphere.Center.X - EmitterSphere.Radius), (int)(EmitterSphere.Center.X + EmitterSphere.Radius));
                float spawnY = rand.Next((int)(EmitterSphere.Center.Y - EmitterSphere.Radius), (int)(EmitterSphere.Center.Y + EmitterSphere.Radius));
                
                particle.SetPosition(new Vector2(spawnX, spawnY));
            }
            //Give the newly initialized particle a push
            particle.Initialize(ParticleDirection * QuadazaGame.RandomBetween(MinInitialSpeed, MaxInitialSpeed),
                                ParticleDirection * QuadazaGame.RandomBetween(MinAccelleration, MaxAccelleration),
                                QuadazaGame.RandomBetween(MinRotationSpeed, MaxRotationSpeed),
                                QuadazaGame.RandomBetween(MinParticleScale, MaxParticleScale),this.IsStatic, this.IgnoreGravity,
                                this.PhysicsEnabled,this.StartScale, this.EndScale); 
            // This must follow Initialize, which resets the color to opaque white.
            particle.c_Color = this.PreferedColor;
            particle.b_StartAlpha = this.StartAlpha;
            particle.b_EndAlpha = this.EndAlpha;
            particle.b_ExponentialTime = this.ExponentialTimeEnabled;
            particle.b_RotationAngle = this.Rotation;
            particle.CalcVerticies = this.CalcVerts;

            // Recycled particles are already in ParticleList. Adding them again would update and
            // draw them twice per frame.
            if (isnew) ParticleList.Add(particle); //Add new particles to the ParticleList. Not dead particles!!!

        }

        #region Properties

        public bool Active
        {
            get { return m_Active; }
            set { this.m_Active = value; }
        }

        public bool Dead
        {
            get { return m_Dead; }
        }
        public bool RequestClear
        {
            get { return m_Dying; }
            set { this.m_Dying = value; }
        }
        public bool Emitting
        {
            get { return m_Emitting; }
            set { this.m_Emitting = value; }
        }

        public float d_Lifespan_Emitter
        {
            get { return EmitterLifespan; }
            set
            {
                this.EmitterLifespan = value;
                // Infinity counts as above zero. Each active Update switches it off once the
                // lifespan runs out or a clear is requested.
                m_Emitting = (value > 0); //Constraint. Is Emitting when EmitterLifespan exceeds value zero (0).
            }
        }

        public Color d_Tint
        {
            get { return this.PreferedColor; } 
            set { this.PreferedColor = value; }
        }

        public Vector2 d_ParticleDirection
        {
            get { return this.ParticleDirection; }
            set { this.ParticleDirection = value; }
        }

        public float d_SpeedMin_Particle
        {
            set { this.MinInitialSpeed = value; }
        }

        public float d_SpeedMax_Particle
        {
            set { this.MaxInitialSpeed = value; }
        }

        public float d_AccellerationMin_Particle
        {
            set { this.MinAccelleration = value; }
        }

        public float d_AccellerationMax_Particle
        {
            set { this.MaxAccelleration = value; }
        }

        public float d_LifeMax_Particle
        {
            set { this.MaxParticleLife = value; }
        }

        public float d_LifeMin_Particle
        {
            set { this.MinParticleLife = value; }
        }

        public float d_InitScaleMin_Particle
        {
            set { this.MinParticleScale = value; }
        }

        public float d_InitScaleMax_Particle
        {
            set { this.MaxParticleScale = value; }
        }

        public float d_ScaleStart_Particle
        {
            set { this.StartScale = value; }
        }

        public float d_ScaleEnd_Particle
        {
            set { this.EndScale = value; }
        }

        public int d_SpawnRate_Emitter
        {
            // This is the number of updates between spawns, so larger values spawn less often; it
            // must be at least 1.
            set { this.FrameDelay = value; }
        }

        public byte d_AlphaStart_Particle
        {
            set { this.StartAlpha = value; }
        }

        public byte d_AlphaEnd_Particle
        {
            set { this.EndAlpha = value; }
        }

        public bool d_Exponential_ParticleTime
        {
            set { this.ExponentialTimeEnabled = value; }
        }

        public double d_Rotation_Particle
        {
            get { return this.Rotation; }
            set { this.Rotation = value; }
        }

        public double d_RotationDelta_Particle
        {
            get { return this.Rotation_Delta; }
            set { this.Rotation_Delta = value; }
        }

        public bool d_CalcVerticies
        {
            set { this.CalcVerts = value; }
        }

        
        public int d_MaxParticles_Emitter
        {
            get { return MaxParticles; }
            set { this.MaxParticles = value;}
        }

        public float d_Radius_Emitter
        {
            get { return m_Radius; }
            set { this.m_Radius = value; }
        }
        public SpriteBlendMode d_BlendMode_Particle
        {
            get { return spriteBlendMode; }
            set { this.spriteBlendMode = value; }
        }

        public BoundingSphere SetCircleEmitter
        {
            set { this.EmitterSphere = value; UsingSphere = true; }
        }

        public Rectangle SetRectangleEmitter
        {
            // Whichever emitter shape was set last decides how Spawn places particles.
            set { this.EmitterRectangle = value; UsingSphere = false; }
        }

        public bool d_Physics_Enable_Particle
        {
            set { this.PhysicsEnabled = value; }
        }

           #endregion

        //Derived classes will override PickRandomDirection.
        public virtual Vector2 PickRandomDirection()
        {
            float angle = QuadazaGame.RandomBetween(0, MathHelper.TwoPi);
            // The cosine and sine of one angle give a vector of length 1.
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }
    }

}
