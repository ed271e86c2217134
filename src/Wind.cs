/*
 * Configures a wind particle system that starts inactive, with particles fading from alpha 50 to 0
 * and additive blending. Initialize sets CalcVerts before the base runs but assigns the other
 * constants afterward, and Draw and Update only forward to the base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza
{
    class Wind : ParticleSystem
    {
        public Wind(QuadazaGame game, string Tex) : base(game, Tex){ }

        public override void Initialize()
        {
            CalcVerts = false;
            base.Initialize();
            // This runs after base.Initialize, so anything the base reads from these fields during
            // its own setup sees their earlier values, not the ones set here.
            InitializeConstants();
        }

        protected override void InitializeConstants()
        {
            UsingSphere = false;
            m_Active = false;

            InitSize = 100;

            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;

            FrameDelay = 10;

            Direction = new Vector2(0, 5);

            MinInitialSpeed = 4;
            MaxInitialSpeed = 8;

            MinParticleLife = 200.0f;
            // Equal minimum and maximum give every particle the same life of 200.
            MaxParticleLife = 200.0f;

            StartScale = 1.0f;
            EndScale = 1.0f;

            StartAlpha = 50;
            EndAlpha = 0;

            MinAccelleration = 2f;
            MaxAccelleration = 5f;

            MinParticleScale = 1;
            MaxParticleScale = 1.5f;

            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;

            ParticleDirection = new Vector2(.5f, -3.5f);

            spriteBlendMode = SpriteBlendMode.Additive;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
