/*
 * Configures a fire-style particle emitter by filling the ParticleSystem base's tunable fields
 * with fixed values; the base class does the actual updating and drawing. Initialize assigns the
 * constants first and then calls the base Initialize.
 */
using Microsoft.Xna.Framework;
using Quadaza;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza.ObjectSystem
{
    class TreeFire : ParticleSystem
    {
        public TreeFire(QuadazaGame game, string Tex)
            : base(game, Tex)
        {
        }

        public override void Initialize()
        {
            // This must run before base.Initialize so the fields already hold these values when
            // the base initialization runs.
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            // XNA Rectangle takes (x, y, width, height), so the emitter area spans x 650 to 750
            // and y 500 to 600.
            EmitterRectangle = new Rectangle(650, 500, 100, 100);
            InitSize = 25;
            MinLifetime = float.PositiveInfinity;
            MaxLifetime = float.PositiveInfinity;
            FrameDelay = 2;
            Direction = new Vector2(0, 5);
            MinInitialSpeed = 4.0f;
            MaxInitialSpeed = 8.0f;
            MinParticleLife = 50f;
            MaxParticleLife = 100f;
            StartScale = 0.8f;
            EndScale = 1.2f;
            StartAlpha = 255;
            EndAlpha = 10;
            MinAccelleration = 2f;
            MaxAccelleration = 5f;
            MinParticleScale = 0.5f;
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
