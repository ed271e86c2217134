/*
 * For each Cloud2 component that is not fully opaque, writes the shape of an occluder texture into
 * the stencil buffer at the cloud's screen position while leaving the colour buffer unchanged,
 * then restores standard alpha blending.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace Quadaza
{
    public class Stencil : DrawableGameComponent
    {
        private Texture2D m_OccludeLightRay;

        private QuadazaGame game;

        public Stencil(QuadazaGame game)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.Stencil;

            this.game = game;
            m_OccludeLightRay = Game.Content.Load<Texture2D>("Images/Cloud/TempOccludeLightRay");
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {

            foreach (Cloud2 cloud in game.Components.OfType<Cloud2>())
            {
                // Clouds with Transparency of 1 or more get no stencil mark.
                if (cloud.Transparency >= 1f)
                    continue;

                // Immediate mode with SaveStateMode.None lets the render states set below apply to
                // this sprite and keeps them after End, which is why they are reset by hand
                // afterwards.
                game.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.None);

                game.GraphicsDevice.RenderState.StencilEnable = true;
                // Each pixel drawn writes the reference value 1 into the stencil buffer.
                game.GraphicsDevice.RenderState.StencilPass = StencilOperation.Replace;
                game.GraphicsDevice.RenderState.ReferenceStencil = 1;

                game.GraphicsDevice.RenderState.AlphaBlendEnable = true;
                // The source multiplied by zero plus the destination multiplied by one leaves the
                // colour buffer as it was, so only the stencil changes.
                game.GraphicsDevice.RenderState.SourceBlend = Blend.Zero;
                game.GraphicsDevice.RenderState.DestinationBlend = Blend.One;


                game.SpriteBatch.Draw(m_OccludeLightRay, game.Camera.GetScreenPos(cloud.Position), Color.White);

                game.SpriteBatch.End();

                game.GraphicsDevice.RenderState.StencilEnable = false;

                game.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                game.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;
            }

            base.Draw(gameTime);
        }
    }
}
