/*
 * Holds one sprite particle with a physics body that lives for a random number of updates, moves
 * by its own velocity and acceleration integration, and fades and scales as it ages.
 * ParticleSystem drives it. Spawn calls Reset, then SetPosition, then Initialize with speeds and
 * scales, then sets color, alpha and timing flags. Update counts life down and marks the particle
 * Dying when it runs out. ParticleSystem then marks it Dead and pools it for reuse. Draw derives
 * alpha and scale from the fraction of life used and expects the caller's SpriteBatch to be open.
 */
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
namespace Quadaza
{
    public class Particle : BaseObject
    {
        /// <summary>
        /// Counts down once per Update, not per second. Reset sets it.
        /// </summary>
        private float Lifetime;//Particle will age out
        protected float StartScale;
        protected float EndScale;
        /// <summary>
        /// The Lifetime value Reset chose, which Draw uses to get the fraction of life used.
        /// </summary>
        private float InitLife;
        protected byte StartAlpha;
        protected byte EndAlpha;
        protected Color m_Color;
        private bool b_ExpTime;
        private _State MyState;

        public enum _State
        {
            Alive,
            Dying,
            Dead
        }

        /// <summary>
        /// Seconds accumulated from Update's dt while the particle is alive.
        /// </summary>
        private float TimeSinceStart;
        //May not be neccessary
        public Geom Geometery
        {
            get { return this.m_Geom; }
        }

        public _State State
        {
            get { return this.MyState; }
            set { this.MyState = value; }
        }

        public bool Active
        {
            // Compares accumulated seconds with the remaining update count. ParticleSystem draws
            // only particles for which this is true.
            get { return TimeSinceStart < Lifetime; }
        }

        public byte b_StartAlpha
        {
            get { return StartAlpha; }
            set { this.StartAlpha = value;}
        }

        public byte b_EndAlpha
        {
            get { return EndAlpha; }
            set { this.EndAlpha = value; }
        }

        public Color c_Color
        {
            get { return this.m_Color; }
            set { this.m_Color = value; }
        }

        public bool b_ExponentialTime
        {
            get { return b_ExpTime; }
            set { this.b_ExpTime = value; }
        }

        public double b_RotationAngle
        {
            get { return this.Rotation; }
            set { this.Rotation = (float)value; }
        }

        public bool CalcVerticies
        {
            set { this.b_CalcVerts = value; } //Gets calculated outside in EmitterSystem:ParticleSystem.
        }


        public Particle(QuadazaGame game, Texture2D PreloadedTex , bool b_Verts)
            : base(game, PreloadedTex)
        {
            this.MinLifetime = 300;
            this.MaxLifetime = 500;
            this.Accelleration = Vector2.Zero;
            this.b_CalcVerts = b_Verts;
                        
            this.Initialize();
        }
        //Being this way in case you want to change the lifespan on the fly. (Burn Away Effect)
        //Is not applicable for ExponentialTimeEnabled particles.
        protected int MinLifetime;
        protected int MaxLifetime;
        protected Vector2 Accelleration;

        //IsStatic is a physics implication. This sets the object to static.
        //This is for when physics is neccessary but you don't want it to move.
        //IgnoreGravity is the same as below.
        public void Initialize(Vector2 Velocity, Vector2 Accelleration, float RotationSpeed, float Scale, bool IsStatic, bool IgnoreGravity, bool PhysicsEnabled, float StartScale, float EndScale)
        {
            this.InitialVelocity = Velocity;
            this.Accelleration = Accelleration;
            this.RotationSpeed = RotationSpeed;
            this.Scale = Scale;
            this.m_Body.IsStatic = IsStatic;
            this.m_Body.IgnoreGravity = IgnoreGravity;
            this.m_Body.LinearVelocity = InitialVelocity;
            this.m_Body.Enabled = PhysicsEnabled;
            this.StartScale = StartScale;
            this.EndScale = EndScale;
            // Resets the color to opaque white, so Spawn assigns c_Color after this call.
            this.m_Color = new Color(255, 255, 255, 255);
            TimeSinceStart = 0.0f;
            this.m_Geom.CollisionGroup = 90;
        }

        /// <summary>
        /// Lifetime is tested before it drops. Starting at 50, the particle moves on 50 updates and
        /// turns Dying on the 51st.
        /// </summary>
        public void Update(float dt)
        {
            //Getting old...
            if (Lifetime-- <= 0)
            {
                MyState = _State.Dying;

            }
            else
            {
                // Velocity and position are integrated here in seconds, and the draw position then
                // follows the body.
                m_Body.LinearVelocity += Accelleration * dt;
                m_Body.Position += m_Body.LinearVelocity * dt;
                m_TopLeft = m_Body.Position;
                TimeSinceStart += dt;
            }

        }
        public override void  Draw(GameTime gameTime)
        {
 	        // Example: InitLife 50 and Lifetime 20 give percentage 0.6. With StartAlpha 40 and
 	        // EndAlpha 0 the alpha is 0.6 × -40 + 40 = 16, and StartScale 1 with EndScale 1.5
 	        // draws at Scale × 1.9.
 	        if (MyState != _State.Dead)
            {
                //Mark as dead setup.

                float percentage = 1.0f - Lifetime / InitLife;
                // With exponential time, the fraction is elapsed seconds over remaining updates
                // instead.
                if (b_ExpTime)
                    percentage = TimeSinceStart / Lifetime; // Exponential slowdown
                this.m_Color.A = (byte)(percentage * (EndAlpha - StartAlpha) + StartAlpha);
                float newScale = Scale * (StartScale + EndScale * percentage);

                // Converts m_TopLeft to screen space in place. Update rewrites it from the body
                // before the next frame.
                m_TopLeft = game.Camera.GetScreenPos(m_TopLeft);
                game.SpriteBatch.Draw(this.m_Texture, this.m_TopLeft, null, this.m_Color,
                                   Rotation, m_Center, newScale, SpriteEffects.None, 0);

            }

        }
        public void Dispose()
        {
            this.m_Body.Dispose();
            this.m_Geom.Dispose();
            this.m_Texture.Dispose();
            this.m_Collision_Map.Dispose();
        }
        public void SetPosition(Vector2 NewPos)
        {
            m_Body.Position = NewPos;
            m_TopLeft = NewPos;
        }

        /// <summary>
        /// ParticleSystem passes its particle life bounds here. With both at 50, every particle
        /// lives 50 updates.
        /// </summary>
        public void Reset(float Min, float Max)
        {
            //Particles are regenerating, and/or the timer for lifespan
            //Min and Max represent a random life between these two numbers
            Lifetime = QuadazaGame.RandomBetween(Min,Max);
            InitLife = Lifetime;
            MyState = _State.Alive;
            // Clears motion left over from a previous life when a pooled particle is reused.
            // Spawn's later Initialize sets the velocity again.
            m_Body.ResetDynamics();
            m_Body.LinearVelocity = InitialVelocity;

        }


    }//END OF PARTICLE CLASS
}//END OF NAMESPACE
