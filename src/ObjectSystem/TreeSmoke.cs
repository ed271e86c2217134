/*
 * Configures a smoke particle system by filling the base class's tuning fields: emitter lifetime
 * is infinite, blending is additive, physics is off and gravity is ignored. Initialize assigns
 * these values before calling the base, so base initialization runs with them in place.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza.ObjectSystem
{
    class TreeSmoke : ParticleSystem
    {
        public TreeSmoke(QuadazaGame game, string Tex) : base(game, Tex){ }

        public override void Initialize()
        {
            // The constants must be set before base.Initialize runs, so that it reads these values
            // and not earlier ones.
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            InitSize = 200;

            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;

            FrameDelay = 1;

            Direction = new Vector2(0, 5);

            MinInitialSpeed = 4;
            MaxInitialSpeed = 8;

            MinParticleLife = 400.0f;
            MaxParticleLife = 800.0f;

            StartScale = 1.0f;
            EndScale = 1.0f;

            MinAccelleration = 2f;
            MaxAccelleration = 5f;

            MinParticleScale = 1;
            MaxParticleScale = 1.5f;

            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;

            ParticleDirection = new Vector2(.75f, -4.5f);

            spriteBlendMode = SpriteBlendMode.Additive;
        }
    }
}
