/*
 * Sets up a particle system with fixed values: a 100 by 100 emitter area at (650, 600), particle
 * speeds and lifetimes, and additive blending, with gravity and physics switched off. The
 * constructor only passes the game and texture name to the base, and Initialize assigns these
 * values before handing over to the base initialization.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza
{
    class Smoke : ParticleSystem
    {
        public Smoke(QuadazaGame game, String Tex) : base(game, Tex) { }
        
        public override void Initialize()
        {
            // The values are assigned first so they are already in place when base.Initialize
            // runs.
            this.InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            EmitterRectangle = new Rectangle(650, 600, 100, 100);
            InitSize = 200;

            // Both bounds are positive infinity, so the range they define holds only that one
            // value.
            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;
            FrameDelay = 6;

            Direction = new Vector2(0, 5);

            MinInitialSpeed = 4;
            MaxInitialSpeed = 8;

            MinParticleLife = 400;
            MaxParticleLife = 800;

            StartScale = 1.0f;
            EndScale = 1.0f;

            MinAccelleration = 2.0f;
            MaxAccelleration = 5.0f;

            MinParticleScale = 1.0f;
            MaxParticleScale = 1.5f;

            // Start and end alpha are equal, as are the start and end scales above, so neither has
            // a range to change across.
            StartAlpha = 255;
            EndAlpha = 255;

            IsStatic = true;
            IgnoreGravity = true;
            PhysicsEnabled = false;
            ParticleDirection = new Vector2(0.75f, -4.5f);
            spriteBlendMode = SpriteBlendMode.Additive;
        }
    }
}
