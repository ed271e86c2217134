/*
 * Sets up one fire particle system at a fixed world point for the flower field. The constructor
 * stores the location, and Initialize applies the emitter settings before base initialization
 * runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Quadaza.FlowerField
{
    class FlowerFieldFire : ParticleSystem
    {
        private int m_XLoc;
        private int m_YLoc;

        public FlowerFieldFire(QuadazaGame game, string Tex, int xLoc, int yLoc)
            : base(game, Tex)
        {
            m_XLoc = xLoc;
            m_YLoc = yLoc;
        }

        public override void Initialize()
        {
            InitializeConstants();
            base.Initialize();
        }

        protected override void InitializeConstants()
        {
            // The emitter area is a 60 by 65 rectangle whose top-left corner is the given
            // location.
            SetRectangleEmitter = new Rectangle(m_XLoc, m_YLoc, 60, 65);

            InitSize = 100;

            MinLifetime = 40;
            MaxLifetime = 60;

            StartAlpha = 255;
            EndAlpha = 255;

            FrameDelay = 2;

            Direction = new Vector2(0.0f, 5.0f);

            MinInitialSpeed = 8.0f;
            MaxInitialSpeed = 10.0f;

            // Particles live a fixed 200 while the emitter spawns for between 40 and 60.
            MinParticleLife = 200f;
            MaxParticleLife = 200f;

            StartScale = 1f;
            EndScale = 1f;

            MinAccelleration = 2.0f;
            MaxAccelleration = 5.0f;

            MinParticleScale = 1.0f;
            MaxParticleScale = 1.5f;

            IsStatic = false;
            IgnoreGravity = true;
            PhysicsEnabled = false;

            ParticleDirection = new Vector2(0.5f, -3.5f);
            // Additive blending brightens whatever lies beneath, and with physics and gravity off
            // the particles move only by the values set above.
            spriteBlendMode = SpriteBlendMode.Additive;
        }
    } //End Class
} //End Namespace
