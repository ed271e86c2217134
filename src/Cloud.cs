/*
 * Configures a ParticleSystem for cloud particles by setting fixed constants, then running the
 * base initialization.
 */
#region Using Directives

using Microsoft.Xna.Framework;

#endregion

namespace Quadaza
{
    class Cloud : ParticleSystem
    {
        public Cloud(QuadazaGame game, string Tex)
            : base(game, Tex)
        {
        }

        public override void Initialize()
        {
            // Constants are set before base.Initialize runs, so the base class sees this
            // subclass's values.
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            InitSize = 300;

            // Every min/max pair here except particle scale is equal, so only each particle's
            // scale varies, between 1 and 1.5.
            MinLifetime = 0.0f;
            MaxLifetime = 0.0f;

            FrameDelay = 6;

            Direction = new Vector2(0, 5);

            MinInitialSpeed = 0;
            MaxInitialSpeed = 0;

            MinParticleLife = 1500f;
            MaxParticleLife = 1500f;

            StartScale = 1f;
            EndScale = 1f;

            MinAccelleration = 0;
            MaxAccelleration = 0;

            MinParticleScale = 1f;
            MaxParticleScale = 1.5f;

            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;


            ParticleDirection = new Vector2(0, 0);

            spriteBlendMode = Microsoft.Xna.Framework.Graphics.SpriteBlendMode.AlphaBlend;
        }
    }
}
