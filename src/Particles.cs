/*
 * Defines two ParticleSystem presets, Sparkles and Fire, that differ only in the constants they
 * assign; all update and draw behaviour comes from the base class. In each, Initialize sets the
 * constants before handing over to the base Initialize.
 */
using Microsoft.Xna.Framework;
using Quadaza;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza
{
    class Sparkles : ParticleSystem
    {
        public Sparkles(QuadazaGame game, string Tex)
            : base(game, Tex)
        {
        }

        public override void Initialize()
        {
            // Order matters: the constants are assigned before base.Initialize runs.
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            // A wide, thin strip: x 250 to 400 and only y 700 to 710.
            EmitterRectangle = new Rectangle(250, 700, 150, 10);
            InitSize = 25;
            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;
            FrameDelay = 1;
            Direction = new Vector2(0, 5);
            MinInitialSpeed = 10f;
            MaxInitialSpeed = 20f;
            MinParticleLife = 20f;
            MaxParticleLife = 80f;
            // Scale goes from 0.2 at the start to 3.0 at the end, while StartAlpha and EndAlpha
            // both stay 255.
            StartScale = 0.2f;
            EndScale = 3.0f;
            MinAccelleration = 20f;
            MaxAccelleration = 50f;
            MinParticleScale = 0.25f;
            MaxParticleScale = 0.5f;
            StartAlpha = 255;
            EndAlpha = 255;
            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;
            ParticleDirection = new Vector2(0, -5);
            // Sparkles is the only preset here that turns on ExponentialTimeEnabled.
            ExponentialTimeEnabled = true;
            spriteBlendMode = SpriteBlendMode.Additive;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
    class Fire : ParticleSystem
    {
        public Fire(QuadazaGame game, string Tex)
            : base(game, Tex)
        {
        }

        public override void Initialize()
        {
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            EmitterRectangle = new Rectangle(450, 450, 100, 100);
            UsingSphere = false;
            // Unlike Sparkles, Fire sets m_Active to false here and uses four times the InitSize
            // (100 against 25).
            m_Active = false;
            InitSize = 100;
            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;
            FrameDelay = 2;
            Direction = new Vector2(0, 5);
            MinInitialSpeed = 4.0f;
            MaxInitialSpeed = 8.0f;
            // Min and max particle life are both 200, and the start and end scale and alpha are
            // equal, so these ranges have no spread.
            MinParticleLife = 200f;
            MaxParticleLife = 200f;
            StartScale = 1.0f;
            EndScale = 1.0f;
            StartAlpha = 255;
            EndAlpha = 255;
            MinAccelleration = 2f;
            MaxAccelleration = 5f;
            MinParticleScale = 1.0f;
            MaxParticleScale = 1.5f;
            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;
            ParticleDirection = new Vector2(.5f, -3.5f);
            // Additive blending adds each particle's colour onto what is already drawn, so
            // overlapping particles brighten.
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
