/*
 * Models a field of red flowers that heat can set alight. AddHeat and RemoveHeat raise or lower
 * the alpha of a red-flower overlay, and once that alpha reaches the threshold the next heat call
 * spawns four fire particle systems and starts a timed burn. Update then moves the state from
 * Healthy through Burning and Burned to BurnedOut, driving the overlay alpha, a frame counter
 * shared by the two timed states, and a glitter emitter. Draw puts the empty-field image, once it
 * is loaded, under the red overlay at the same world position. A static 200 by 200 physics body
 * and geometry give the field a collision shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace Quadaza.FlowerField
{
    public class FlowerField : DrawableGameComponent, IPossessesHeat
    {
        /// <summary>
        /// World position where both field images are drawn; it is converted to screen space on
        /// each Draw.
        /// </summary>
        readonly Vector2 FieldImagePos = new Vector2(6144, 0);

        /// <summary>
        /// IsInField treats any x strictly greater than this as inside the field.
        /// </summary>
        private const float Boundary = 6450.0f; // 6.3rd image

        //Collision
        readonly Vector2 CollisionPos = new Vector2(6750, 600);

        private Texture2D m_RedFlowers;
        private Texture2D m_EmptyField;
        /// <summary>
        /// Alpha of the red-flower overlay, from 0 to 1; while the field is Healthy it is also the
        /// heat gauge that AddHeat and RemoveHeat act on.
        /// </summary>
        private float m_Transparency;

        /// <summary>
        /// Alpha at which the next AddHeat ignites the field; while Burning it is also the lowest
        /// alpha allowed.
        /// </summary>
        private const float BurningThreshold = .10f;
        /// <summary>
        /// Burning lasts until the counter passes 200, which takes 201 updates; Burned then waits
        /// until the counter passes 100 before it clears the fires.
        /// </summary>
        private const int BurningDuration = 200;
        private const int BurnoutDuration = 100;

        private List<FlowerFieldFire> m_FieldFire;
        /// <summary>
        /// Frames spent in the current timed state; reset to zero when Burning changes to Burned.
        /// </summary>
        private int m_FireCounter;
        private Sparkles m_Glitter;

        private Random rn;

        public enum FlowerState { Healthy, Burning, Burned, BurnedOut }

        private Geom m_Geom;
        private Body m_Body;
        private PhysicsSimulator m_Simulator;

        private QuadazaGame game;

        /// <summary>
        /// Public and writable, so outside code can force a state without AddHeat; m_FieldFire
        /// then holds no fires.
        /// </summary>
        public FlowerState m_State;

        public FlowerField(QuadazaGame game) : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.FlowerField;

            this.game = game;
        }

        public override void Initialize()
        {
            m_Simulator = game.PhysicsSimulator;
            rn = new Random();

            m_RedFlowers = Game.Content.Load<Texture2D>("Images/Objects/FlowerFieldRed");

            m_Transparency = 0;
            m_State = FlowerState.Healthy;
            m_FieldFire = new List<FlowerFieldFire>();

            // Collision
            m_Body = FarseerGames.FarseerPhysics.Factories.BodyFactory.Instance.CreateRectangleBody(m_Simulator, 200, 200, 1);
            m_Body.IsStatic = true;
            // The body is static, so this position is set once here, from the camera mapping at
            // initialization.
            m_Body.Position = game.Camera.GetScreenPos(CollisionPos);


            #region Initialize Sparkle
            m_Glitter = new Sparkles(game, "Images/Particles/Sparkle");
            m_Glitter.Initialize();
            m_Glitter.SetRectangleEmitter = new Rectangle(6550, 400, 650, BurningDuration);

            m_Glitter.d_SpeedMin_Particle = 10;
            m_Glitter.d_SpeedMax_Particle = 10;
            m_Glitter.d_AccellerationMax_Particle = 0;
            m_Glitter.d_AccellerationMin_Particle = 0;
            m_Glitter.d_LifeMin_Particle = 90;
            m_Glitter.d_LifeMax_Particle = 180;
            m_Glitter.d_ScaleStart_Particle = 0.15f;
            m_Glitter.d_ScaleEnd_Particle = 0.5f;
            m_Glitter.d_SpawnRate_Emitter = 6;
            m_Glitter.d_Tint = new Color(255, 255, 0);
            #endregion

            //geom
            m_Geom = FarseerGames.FarseerPhysics.Factories.GeomFactory.Instance.CreateRectangleGeom(m_Simulator, m_Body, 200, 200, 0);
            m_Geom.CollisionCategories = CollisionCategory.Cat14;
            
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            m_Glitter.Update(gameTime);

            m_Glitter.d_ParticleDirection = m_Glitter.PickRandomDirection();

            // Green is RNBetween(1f, 1f), which is always 1; blue is random in [0, 1) and changes
            // every frame.
            m_Glitter.d_Tint = new Color(1f, RNBetween(1f, 1f), RNBetween(0f, 1f), 0f);

            switch (m_State)
            {
                case FlowerState.Healthy:
                    // While Healthy and with no heat arriving, the overlay fades by 0.008 per
                    // frame, so heat must come faster than this decay to reach the threshold.
                    if (m_Transparency > 0)
                    {
                        m_Transparency -= 0.008f;
                    }
                    break;

                case FlowerState.Burning:
                    // Alpha rises 0.015 per frame but never drops below the threshold; starting
                    // from 0.10 it reaches 1 after 60 frames.
                    m_Transparency = MathHelper.Clamp(m_Transparency + 0.015f, BurningThreshold, 1.0f);

                    m_FireCounter++;

                    if (m_FireCounter > BurningDuration)
                    {
                        m_State = FlowerState.Burned;
                        // The empty-field image is loaded only at this point, so before this Draw
                        // shows the red overlay alone.
                        m_FireCounter = 0; m_EmptyField = Game.Content.Load<Texture2D>("Images/Objects/EmptyField");
                    }

                    m_Glitter.d_Lifespan_Emitter = 200f;

                    break;

                case FlowerState.Burned:
                    // The overlay fades by 0.015 per frame down to 0 and reveals the empty field;
                    // starting from 1 this takes about 67 frames.
                    m_Transparency = Math.Max(m_Transparency - 0.015f, 0);

                    m_FireCounter++;

                    if (m_FireCounter > BurnoutDuration)
                    {
                        // Every fire is asked to clear. Fires already Dead are removed from
                        // Components and from the list.
                        foreach (FlowerFieldFire field_Fire in m_FieldFire)
                        {
                            field_Fire.RequestClear = true;

                            if (field_Fire.Dead)
                                game.Components.Remove(field_Fire);
                        }
                        m_FieldFire.RemoveAll(field_Fire => field_Fire.Dead);

                        // The state changes to BurnedOut once every fire is gone, so this block
                        // runs on each frame until the last fire has died.
                        if (m_FieldFire.Count == 0)
                        {
                            // In BurnedOut no branch of Update or AddHeat reads the list.
                            m_FieldFire = null;
                            m_State = FlowerState.BurnedOut;
                        }
                    }

                    m_Glitter.RequestClear = true;

                    break;
            }


            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Glitter is drawn outside this batch, before the field images.
            m_Glitter.Draw(gameTime);

            game.SpriteBatch.Begin(SpriteBlendMode.AlphaBlend);

            if (m_EmptyField != null)
            {
                game.SpriteBatch.Draw(m_EmptyField,
                                        game.Camera.GetScreenPos(FieldImagePos), Color.White);
            }
            if (m_RedFlowers != null)
            {
                // The overlay is tinted white with alpha m_Transparency, so at 0 it is invisible.
                game.SpriteBatch.Draw(m_RedFlowers, game.Camera.GetScreenPos(FieldImagePos),
                                        new Color(1, 1, 1, m_Transparency));
            }

            game.SpriteBatch.End();

            base.Draw(gameTime);
        }

        public void AddHeat()
        {
            // Heat has no effect once the field has started to burn.
            if (m_State != FlowerState.Healthy)
                return;


            // Once alpha reaches the threshold a heat call ignites the field. Below it, heat
            // raises alpha by 0.015.
            if (m_Transparency >= BurningThreshold)
            {
                // Four fires are placed at fixed world points across the field and registered as
                // game components, so they update and draw on their own.
                m_FieldFire = new List<FlowerFieldFire>();
                m_FieldFire.Add(new FlowerFieldFire(game, "Images/Particles/VerySmFireSprite", 6545, 605));
                m_FieldFire.Add(new FlowerFieldFire(game, "Images/Particles/VerySmFireSprite", 6900, 610));
                m_FieldFire.Add(new FlowerFieldFire(game, "Images/Particles/VerySmFireSprite", 6740, 605));
                m_FieldFire.Add(new FlowerFieldFire(game, "Images/Particles/VerySmFireSprite", 6950, 570));

                foreach (FlowerFieldFire field_Fire in m_FieldFire)
                {
                    game.Components.Add(field_Fire);
                }
                m_State = FlowerState.Burning;
                
            }
            else
            {
                // Example starting from 0: seven calls bring alpha to 0.105, so the eighth call
                // ignites, if Update's decay is left aside.
                m_Transparency += 0.015f;
            }
        }

        public void RemoveHeat()
        {
            if (m_State != FlowerState.Healthy)
                return;


            // Cooling lowers alpha only while it is below the threshold; at or above it RemoveHeat
            // does nothing, so the next AddHeat still ignites.
            if (m_Transparency < BurningThreshold)
            {
                m_Transparency -= 0.015f;
            }
        }

        public bool IsBurned()
        {
            // Burning counts as not burned here, while GetFlowerState already reports it as
            // "burned".
            return m_State == FlowerState.BurnedOut ||
                   m_State == FlowerState.Burned;
        }

        public bool IsFrozen()
        {
            return false;
        }

        public string GetFlowerState()
        {
            if (m_State == FlowerState.Healthy)
            {
                return "healthy";
            }
            else
            {
                // Burning, Burned and BurnedOut all give "burned".
                return "burned";
            }
        }

        public bool IsInField(float xPos)
        {
            return xPos > Boundary;
        }

        public Geom GetGeom()
        {
            return m_Geom;
        }

        private float RNBetween(float min, float max)
        {
            // Maps NextDouble's [0, 1) into [min, max); for example min 0.2, max 0.6 and a draw of
            // 0.5 give 0.4.
            return min + (((float)rn.NextDouble()) * (max - min));
        }
    }//End Class
}//End Namespace
