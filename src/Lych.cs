/*
 * Drives the player character: a Farseer rectangle body sized from the idle frame, pushed by
 * keyboard forces and aimed with the mouse, casting spells at the first CircleTarget component.
 * Each Update, unless the body is past WorldEnd, regenerates mana, clears the cooldown and steps
 * four particle systems. It then runs input, camera, position, collision, health, flower-field and
 * light-ray steps in that order, and finally loads the texture named by m_CurrentFrame. Frames is
 * the shared clock against which m_SpellCooldown is measured. Draw renders the particles, then the
 * frame centred on the body.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using Quadaza.FlowerField;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quadaza
{
    public class Lych : DrawableGameComponent
    {

        /// <summary>
        /// Counted in Updates: the counter reaches 1 in the Update that kills the Lych and must
        /// exceed this value, so the Lych lies dead for 41 Updates.
        /// </summary>
        private const int DeathDuration = 40;
        private const float HorizontalForce = 5000000;
        /// <summary>
        /// Negative Y pushes upward, since Process_Collision applies gravity as a positive Y force.
        /// </summary>
        private const float VerticalJumpForce = -40000000;
        
        public enum Spell
        {
            Fire,
            Cold,
            Wind
        };
        private QuadazaGame game;
        private PhysicsSimulator m_Simulator;
        private Body m_Body;
        private Geom m_Geom;
        private Vector2 Position;
        private Vector2 Velocity;
        /// <summary>
        /// Half the frame size, set at the end of Initialize. Casting_Sparkles uses it to place the
        /// glow strip at the sprite's left edge and feet.
        /// </summary>
        private Vector2 CenterOffset;


        private float Max_Health;
        private float Cur_Health;

        private float Max_Mana;
        private float Cur_Mana;

        private float Max_Thermal;
        private float Cur_Thermal;

        /// <summary>
        /// Updates spent in State.Dead; reset to zero on revival.
        /// </summary>
        private int m_DeathCount;
        private Spell m_Spell;
        /// <summary>
        /// Value of Frames up to which the cooldown holds; Update puts the cast state back to Ready
        /// once Frames reaches it.
        /// </summary>
        private int m_SpellCooldown;
        private enum State
        {
            Alive,
            Dead,
            Dying
        };
        private State m_Player_State;
        private enum Cast_State
        {
            Ready,
            Initializing,
            Casting,
            Tired
        }
        private Cast_State m_Cast_State;
        private Texture2D m_Frame;
        private string m_CurrentFrame;
        /// <summary>
        /// Walk image index, raised in Walk_Left and Walk_Right and wrapped by % 38 in
        /// Process_Keyboard, so the loaded image names run from 1 to 38.
        /// </summary>
        private int m_WalkCounter;
        /// <summary>
        /// Milliseconds accumulated by Update and wrapped below 100 in Process_Keyboard; walk
        /// images advance only on Updates where it exceeds 50.
        /// </summary>
        private int m_TimeCounter;
        private enum Animation_State
        {
            walkingRight,
            walkingLeft,
            idleRight,
            idleLeft,
            hayFever
        }
        private Animation_State m_Animation_State;

        private Sparkles m_FireSparkles;
        private Fire m_FireParticles;
        private Sparkles m_Glows;
        private Wind m_WindParticles;

        /// <summary>
        /// Spawn point of the body, also the floor height for Process_Position and the Y that
        /// Process_Camera projects to the screen.
        /// </summary>
        public Vector2 StartPos = new Vector2(328, 578);
        private Vector2 m_TargetPosition;
        private CircleTargetState m_TargetState;

        /// <summary>
        /// Radians in [0, 2π), starting at π; Process_Mouse turns it by about one degree per pixel
        /// of horizontal mouse travel.
        /// </summary>
        private float AimingAngle = (float)Math.PI;
        private float LastMouseX;
        /// <summary>
        /// Mouse state from the previous Update, so a right click acts once per press rather than
        /// on every frame it is held.
        /// </summary>
        MouseState LastMouseState;

        /// <summary>
        /// Mana spent per cast. Fire pays on every Update the button is held, against 3 regenerated
        /// per Update.
        /// </summary>
        private float ColdManaCost = 15;
        private float HeatManaCost = 15;
        private float WindManaCost = 100;

        /// <summary>
        /// Count of Updates that reached the world-update branch; the clock for m_SpellCooldown.
        /// </summary>
        private int Frames = 0;

        Random Rand = new Random();

        /// <summary>
        /// Both position setters rebuild the body's position vector, keeping the other coordinate.
        /// </summary>
        public float XPosition
        {
            get { return m_Body.Position.X; }
            set { m_Body.Position = new Vector2(value, m_Body.Position.Y); }
        }
        public float YPosition
        {
            get { return m_Body.Position.Y; }
            set { m_Body.Position = new Vector2(m_Body.Position.X, value); }
        }
        public float Health
        {
            get { return Cur_Health; }
            set { Cur_Health = value; }
        }
        public float Mana
        {
            get { return Cur_Mana; }
            set { Cur_Mana = value; }
        }
        public float Thermal
        {
            get { return Cur_Thermal; }
            set { Cur_Thermal = value; }
        }
        public float AimAngle
        {
            get { return AimingAngle; }
        }
        public Lych(QuadazaGame game)
            : base(game)
        {
            DrawOrder = (int)ComponentDrawOrder.Lych;
            this.game = game;
        }
        /// <summary>
        /// Health, mana and thermal start at 500, 5000 and 0, with Fire selected.
        /// </summary>
        public override void Initialize()
        {
            m_Animation_State = Animation_State.idleRight;
            m_WalkCounter = 1;
            m_TimeCounter = 0;
            m_CurrentFrame = "Images/Skeleton/Idle/IdleRight";
            m_Frame = game.Content.Load<Texture2D>(m_CurrentFrame);
            Position = StartPos;
            m_Player_State = State.Alive;
            Max_Health = 500;
            Cur_Health = Max_Health;

            Max_Mana = 5000;
            Cur_Mana = Max_Mana;

            Max_Thermal = 10000;
            Cur_Thermal = 0;

            m_Spell = Spell.Fire;

            Velocity = new Vector2(0,0);
            m_FireParticles = new Fire(game, "Images/Particles/smFireSprite");
            m_FireSparkles = new Sparkles(game, "Images/Particles/Sparkle");
            m_WindParticles = new Wind(game, "Images/Objects/WindArc");
            m_Glows = new Sparkles(game, "Images/Particles/Glowball");
            m_FireParticles.UsingSphere = true;
            m_FireSparkles.Initialize();
            m_WindParticles.Initialize();
            m_Glows.Initialize();
            m_FireParticles.Initialize();
            m_Glows.d_Lifespan_Emitter = 0;
            m_FireSparkles.d_Lifespan_Emitter = 0;
            m_FireParticles.d_SpawnRate_Emitter = 1;
            // Must follow loading m_Frame, whose width and height size the body and geometry.
            CreateCollision();
            base.Initialize();
            CenterOffset = new Vector2(m_Frame.Width / 2, m_Frame.Height / 2);
        }

        private void CreateCollision()
        {
            m_Simulator = ((QuadazaGame)Game).PhysicsSimulator;
            // A quarter of the frame width, full frame height, mass 1000. Gravity is ignored here
            // and applied by hand in Process_Collision.
            m_Body = BodyFactory.Instance.CreateRectangleBody(m_Simulator, m_Frame.Width / 4, m_Frame.Height, 1000);
            m_Body.Position = StartPos;
            m_Body.Rotation = 0;
            m_Body.IgnoreGravity = true;
            m_Geom = GeomFactory.Instance.CreateRectangleGeom(m_Simulator, m_Body, m_Frame.Width / 4, m_Frame.Height);
            // Collides with category 4 and 5 geometry and belongs to no category itself.
            m_Geom.CollidesWith = CollisionCategory.Cat4 | CollisionCategory.Cat5;
            m_Geom.CollisionCategories = CollisionCategory.None;
            m_Geom.CollisionGroup = 90;
            m_Geom.RestitutionCoefficient = 0;
            m_Geom.FrictionCoefficient = .5f;
        }
        public override void Update(GameTime gameTime)
        {
            // Past the world end nothing is updated, so input, health and mana freeze; Draw skips
            // the sprite in the same case.
            if (XPosition > World_Settings.WorldEnd)
            {
            }
            else
            {
                m_TimeCounter += gameTime.ElapsedGameTime.Milliseconds;
                Frames++;
                // Regeneration is 3 per Update with no clamp, so mana can end up to 2 over
                // Max_Mana, e.g. 4998 becomes 5001.
                if (Cur_Mana < Max_Mana)
                {
                    Cur_Mana += 3;
                }
                // Once the cooldown is reached, a cast in Casting, Initializing or Tired returns
                // to Ready.
                if (m_SpellCooldown - Frames <= 0)
                {
                    m_Cast_State = Cast_State.Ready;
                }
                m_Glows.Update(gameTime);
                m_FireSparkles.Update(gameTime);
                m_FireParticles.Update(gameTime);
                m_WindParticles.Update(gameTime);
                // Order matters: movement sets the walk frame before Check_For_FlowerField decides
                // hay fever, and the texture load below uses whatever frame name these steps left.
                Process_Keyboard();
                Process_Mouse(gameTime);
                Process_Camera();
                Process_Position();
                Process_Collision();
                Process_Health();
                Check_For_FlowerField();
                Check_For_LightRays();
                // ContentManager caches loaded assets, so reloading the same name each Update
                // returns the cached texture.
                m_Frame = game.Content.Load<Texture2D>(m_CurrentFrame);
                base.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            if (XPosition > World_Settings.WorldEnd)
            {

            }
            else
            {
                // The body position is the rectangle's centre, so half the frame is subtracted to
                // get the sprite's top-left corner in world space.
                Vector2 position = new Vector2(m_Body.Position.X - (m_Frame.Width / 2), m_Body.Position.Y - (m_Frame.Height / 2));
                // The particle systems are drawn before the sprite's own Begin/End batch.
                m_Glows.Draw(gameTime);
                m_FireSparkles.Draw(gameTime);
                m_FireParticles.Draw(gameTime);
                m_WindParticles.Draw(gameTime);
                game.SpriteBatch.Begin();
                game.SpriteBatch.Draw(m_Frame, game.Camera.GetScreenPos(position), Color.White);
                game.SpriteBatch.End();
                base.Draw(gameTime);
            }
        }

        private void Check_For_LightRays()
        {
            // Each overlapping ray costs 10 health per Update, so 500 health lasts 50 Updates
            // under one ray. This runs after Process_Health, so health can go below zero before
            // death is handled in the next Update.
            foreach (LightRay i in game.Components.OfType<LightRay>())
            {
                if (i.UnderLight(m_Geom))
                {
                    Cur_Health -= 10;
                }
            }
        }
        private void Check_For_FlowerField()
        {
            foreach (FlowerField.FlowerField i in game.Components.OfType<FlowerField.FlowerField>())
            {
                // The first healthy field the Lych stands in turns hay fever on and ends the
                // search, so a later field cannot turn it off again.
                if (i.IsInField(m_Body.Position.X) && i.GetFlowerState() == "healthy")
                {
                    m_Animation_State = Animation_State.hayFever;
                    break;
                }
                else
                {
                    // A non-matching field visited before a match resets hay fever to idle facing
                    // right; a later match in the same pass sets it again.
                    if (m_Animation_State == Animation_State.hayFever)
                    {
                        m_Animation_State = Animation_State.idleRight;
                    }
                }
            }
        }
        #region Process
        private void Process_Collision()
        {
            // Rotation is forced back to zero every Update so the body stays upright.
            m_Body.Rotation = 0;
            foreach (GroundCollision i in base.Game.Components.OfType<GroundCollision>())
            {
                // With IgnoreGravity set, this downward force is the only gravity. It is added
                // once for each ground component the Lych is not touching.
                if (!i.GroundGeom.Collide(m_Geom))
                {
                    m_Body.ApplyForce(new Vector2(0, 980000));
                }
            }
            // Horizontal speed keeps 70% each Update, e.g. 100 becomes 70, then 49, so the Lych
            // stops soon after the key is released.
            m_Body.LinearVelocity.X = .7f * m_Body.LinearVelocity.X;
        }

        private void Process_Health()
        {
            // Bodies already dead are skipped, so the death frame is set only once.
            if (Cur_Health <= 0 && m_Player_State != State.Dead)
            {
                m_Player_State = Lych.State.Dead;
                m_CurrentFrame = "Images/Skeleton/Dead/Dead";
            }

            switch (m_Player_State)
            {
                case Lych.State.Dead:
                    {
                        m_DeathCount++;
                        if (m_DeathCount > DeathDuration)
                        {
                            // Revives with 100 of 500 health, 200 units left of and 20 above the
                            // place of death.
                            Cur_Health = 100;
                            m_DeathCount = 0;
                            m_Player_State = State.Alive;
                            Reset_Pos(new Vector2(m_Body.Position.X - 200, m_Body.Position.Y - 20));
                            m_CurrentFrame = "Images/Skeleton/Idle/IdleRight";
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }
        private void Process_Keyboard()
        {
            // Movement is blocked while dead; the hay-fever frame is still applied.
            if (m_Player_State != State.Dead)
            {
                Process_Keyboard_Movement();
            }

            if (m_Animation_State == Animation_State.hayFever)
            {
                m_CurrentFrame = "Images/Skeleton/HayFever/HayFever";
            }
            // Wrapping here, after the walk methods ran, lets the walk index reach 38 for one
            // image before dropping to 0.
            m_WalkCounter = m_WalkCounter % 38;
            m_TimeCounter = m_TimeCounter % 100;
        }

        private void Process_Keyboard_Movement()
        {
            KeyboardState keys = Keyboard.GetState();
            // D is ignored during hay fever, but A still pushes left.
            if (keys.IsKeyDown(Keys.D) 
                && m_Animation_State != Animation_State.hayFever)
            {
                m_Body.ApplyForce(new Vector2(HorizontalForce, 0));
                Walk_Right();
            }
            if (keys.IsKeyDown(Keys.A))
            {
                m_Body.ApplyForce(new Vector2(-1*HorizontalForce, 0));
                Walk_Left();
            }
            // Releasing the key of the current walk direction drops to the idle frame facing the
            // same way.
            if (m_Animation_State == Animation_State.walkingRight && !keys.IsKeyDown(Keys.D))
            {
                m_CurrentFrame = "Images/Skeleton/Idle/IdleRight";
                m_Animation_State = Animation_State.idleRight;
            }
            else
            {
                if (m_Animation_State == Animation_State.walkingLeft && !keys.IsKeyDown(Keys.A))
                {
                    m_CurrentFrame = "Images/Skeleton/Idle/IdleLeft";
                    m_Animation_State = Animation_State.idleLeft;
                }
            }
        }

        private void Process_Mouse(GameTime gameTime)
        {
            var mouse = Mouse.GetState();

            // About π/180, so one pixel of travel turns the aim one degree.
            float radiansPerPixel =0.0174532925f;

            // Positive when the mouse moved left since the last Update.
            float MouseChange = LastMouseX - mouse.X;
            LastMouseX = mouse.X;

            // Near either edge the cursor moves 300 pixels toward the middle, and LastMouseX
            // shifts with it. The jump is then not read as travel next Update, so aiming can keep
            // turning.
            if (mouse.X > 600)
            {
                Mouse.SetPosition(mouse.X -300, mouse.Y);
                LastMouseX -= 300;
            }
            if (mouse.X < 200)
            {
                Mouse.SetPosition(mouse.X +300, mouse.Y);
                LastMouseX += 300;
            }
            // Both branches subtract radiansPerPixel × MouseChange: moving right 10 pixels adds
            // about 0.17 rad, and moving left subtracts it.
            if (MouseChange < 0)
                AimingAngle -= radiansPerPixel * (MouseChange);
            if (MouseChange > 0)
                AimingAngle += radiansPerPixel * -(MouseChange);

            // Wraps into [0, 2π): an angle of 0.01 moved 2 pixels left gives about −0.025, raised
            // to about 6.258.
            if (AimingAngle < 0)
                AimingAngle += 2 * (float)Math.PI;
            AimingAngle = AimingAngle % ((float)Math.PI * 2);


            // Pressing starts a cast from Ready. Cast then runs on every Update the button is held
            // while the state is Initializing or Casting, and not while Tired.
            if (mouse.LeftButton == ButtonState.Pressed)
            {
                if (m_Cast_State == Cast_State.Ready)
                {
                    m_Cast_State = Cast_State.Initializing;
                }
                if (m_Cast_State == Cast_State.Casting || m_Cast_State == Cast_State.Initializing)
                {
                    Cast(AimingAngle, m_Spell);
                }
            }
            // Right click is edge-triggered against LastMouseState. Fire and Wind swap, and Cold
            // goes to Fire.
            if (mouse.RightButton == ButtonState.Pressed && LastMouseState.RightButton == ButtonState.Released)
            {
                if (m_Spell == Spell.Cold)
                {
                    m_Spell = Spell.Fire;
                }
                else
                    if (m_Spell == Spell.Fire)
                    {
                        m_Spell = Spell.Wind;
                    }
                    else
                        if (m_Spell == Spell.Wind)
                        {
                            m_Spell = Spell.Fire;
                        }
                // Keeps the target's colour in step with the newly chosen spell.
                ChangeTarget();
            }

            LastMouseState = mouse;
        }

        private void ChangeTarget()
        {
            // Uses the first CircleTarget among the game components.
            CircleTarget circle = game.Components.OfType<CircleTarget>().FirstOrDefault();
            switch (m_Spell)
            {
                case Spell.Cold:
                    {
                        circle.ChangeTargetColor("Cold");
                        break;
                    }
                case Spell.Fire:
                    {
                        circle.ChangeTargetColor("Heat");
                        break;
                    }
                case Spell.Wind:
                    {
                        circle.ChangeTargetColor("Wind");
                        break;
                    }
            }
        }

        private void Process_Camera()
        {
            // Projects the body to the screen at the spawn Y, since only X decides scrolling.
            Vector2 RelPos = game.Camera.GetScreenPos(new Vector2(m_Body.Position.X, StartPos.Y));

            if (RelPos.X > World_Settings.StartScrollRight)
            {
                // Sets Offset to the body X less the threshold, pinning the scroll edge to the
                // body.
                game.Camera.Offset = m_Body.Position.X - World_Settings.StartScrollRight;
            }
            if (RelPos.X < World_Settings.StartScrollLeft)
            {
                game.Camera.Offset = m_Body.Position.X - World_Settings.StartScrollLeft;
            }
        }

        private void Process_Position()
        {
            // Integrates Position and Velocity, adding 0.1 to Y speed each Update, with the spawn
            // height as the floor.
            this.Position += this.Velocity;
            this.Velocity.Y += 0.1f;
            if (this.Position.Y > StartPos.Y)
            {
                this.Position.Y = StartPos.Y;
                this.Velocity.Y = 0;
            }
        }
        #endregion

        #region Actions
        private void Walk_Left()
        {
            // Advances the image only on Updates where more than 50 ms have accumulated, but sets
            // the walk state every time.
            if (m_TimeCounter > 50)
            {
                m_WalkCounter++;
                m_CurrentFrame = "Images/Skeleton/Walk/SkeletonWalkLeft." + m_WalkCounter;
            }
            m_Animation_State = Animation_State.walkingLeft;
        }
        private void Walk_Right()
        {
            if (m_TimeCounter > 50)
            {
                m_WalkCounter++;
                m_CurrentFrame = "Images/Skeleton/Walk/SkeletonWalk." + m_WalkCounter;
            }
            m_Animation_State = Animation_State.walkingRight;
        }

        private void Reset_Pos(Vector2 Position)
        {
            m_Body.Position = Position;
        }



        private void Cast(float Direction, Spell SpellType)
        {
            // Casting needs the target circle to be in motion; otherwise the press does nothing.
            CircleTarget circle = game.Components.OfType<CircleTarget>().FirstOrDefault();
            if (circle.TargetState == CircleTargetState.InMotion)
            {
                switch (SpellType)
                {
                    case Spell.Cold:
                        {
                            // Cold and Wind also wait for Frames to pass m_SpellCooldown; Fire
                            // only checks mana.
                            if (Cur_Mana >= ColdManaCost && Frames > m_SpellCooldown)
                            {
                                Casting_Sparkles();
                                Heat_Absorb(circle, Direction);
                            }
                            break;
                        }
                    case Spell.Fire:
                        {
                            if (Cur_Mana >= HeatManaCost)
                            {
                                Casting_Sparkles();
                                Heat_Inject(Direction);
                                // Pushed 30 Updates ahead on every Update that fires, so the state
                                // stays Casting while the button is held and returns to Ready 30
                                // Updates after the last one.
                                m_SpellCooldown = Frames + 30;
                            }
                            break;
                        }
                    case Spell.Wind:
                        {
                            if (Cur_Mana >= WindManaCost && Frames > m_SpellCooldown)
                            {
                                Casting_Sparkles();
                                Wind_Blast(circle, Direction);
                                // Wind then waits 40 Updates before it can fire again.
                                m_SpellCooldown = Frames + 40;
                            }
                            break;
                        }
                }
            }
        }

        private void Jump(Vector2 JumpHeight)
        {
            m_Body.ApplyForce(JumpHeight);
        }

        private void Heat_Inject(float Direction)
        {
            CircleTarget circle = game.Components.OfType<CircleTarget>().FirstOrDefault();
            // On the first Update of a cast, the fire emitter becomes a radius-50 sphere on the
            // target centre, aimed along the angle. The state then moves to Casting, so the block
            // below also runs this Update.
            if (m_Cast_State == Cast_State.Initializing)
            {
                m_FireParticles.Active = true;
                m_FireParticles.SetCircleEmitter = new BoundingSphere(new Vector3(circle.CenterPosition.X, circle.CenterPosition.Y, 0), 50);
                m_FireParticles.d_ParticleDirection = new Vector2((float)Math.Cos(Direction), (float)Math.Sin(Direction));
                m_FireParticles.d_Lifespan_Emitter = 200;
                m_FireParticles.d_MaxParticles_Emitter = 5;
                m_FireParticles.d_SpeedMin_Particle = 5;
                m_FireParticles.d_SpeedMax_Particle = 10;
                m_FireParticles.d_LifeMax_Particle = 50;
                m_FireParticles.d_LifeMin_Particle = 25;
                m_FireParticles.UsingSphere = true;
                m_Cast_State = Cast_State.Casting;
            }
            // Each held Update adds one to the emitter's particle cap and radius, so the fire
            // grows while held; the first Update already raises the cap from 5 to 6.
            if (m_Cast_State == Cast_State.Casting)
            {
                m_FireParticles.UsingSphere = true;
                m_FireParticles.d_MaxParticles_Emitter +=1 ;
                m_FireParticles.d_Radius_Emitter +=1;
                m_FireParticles.d_Lifespan_Emitter = 200;
            }
            else
            {
                m_SpellCooldown = Frames + 30;
                m_Cast_State = Cast_State.Tired;
            }
            // Every targeted flammable gets one AddHeat per Update the fire is held.
            List<IPossessesHeat> hitFlammables = new List<IPossessesHeat>(circle.GetTargetedFlammables());

            foreach (IPossessesHeat i in hitFlammables)
            {
                i.AddHeat();
            }
            Cur_Mana -= HeatManaCost;
        }
        /// <summary>
        /// Spends Cold's mana and nothing else.
        /// </summary>
        private void Heat_Absorb(CircleTarget Target, float Direction)
        {
            Cur_Mana -= ColdManaCost;
        }

        private void Wind_Blast(CircleTarget Target, float Direction)
        {
            m_WindParticles.Active = true;
            m_WindParticles.SetRectangleEmitter = new Rectangle((int)Target.CenterPosition.X, (int)Target.CenterPosition.Y, 5, 5);
            m_WindParticles.d_ParticleDirection = new Vector2((float)Math.Cos(Direction), (float)Math.Sin(Direction));
            m_WindParticles.d_Lifespan_Emitter = 10;
            m_WindParticles.d_SpeedMin_Particle = 400;
            m_WindParticles.d_SpeedMax_Particle = 500;
            m_WindParticles.d_LifeMax_Particle = 200;
            m_WindParticles.d_LifeMin_Particle = 100;
            m_WindParticles.d_Rotation_Particle = Direction;

            // Between π/3 and 2π/3 the (cos, sin) direction points down, since Y grows downward,
            // so a downward blast pushes the Lych upward.
            if (AimingAngle > (float)Math.PI / 3 && AimingAngle < (2 * (float)Math.PI / 3))
            {
                Jump(new Vector2(0, VerticalJumpForce));
            }
            List<IWindBlown> hitWindBlown = new List<IWindBlown>(Target.GetTargetedWindBlown());
            foreach (IWindBlown i in hitWindBlown)
            {
                // Each wind-blown object is pushed along the vector from the Lych to the target
                // centre, which is longer when the target is farther away.
                i.ApplyWind(Target.CenterPosition - m_Body.Position);
            }

            Cur_Mana -= WindManaCost;
        }

        private void Casting_Sparkles()
        {
            // A strip 200 wide and zero high, starting half a frame left of the body centre and
            // half a frame below it, at the sprite's feet.
            m_Glows.SetRectangleEmitter = new Rectangle((int)(m_Body.Position.X - CenterOffset.X), (int)(m_Body.Position.Y + CenterOffset.Y), 200, 0);
            m_Glows.d_Lifespan_Emitter = 10;
            m_Glows.d_LifeMin_Particle = 10;
            m_Glows.d_LifeMax_Particle = 80;
            m_Glows.d_Exponential_ParticleTime = true;
            // The tint follows the selected spell.
            if (m_Spell == Spell.Cold)
                m_Glows.d_Tint = new Color(128, 128, 255);
            if (m_Spell == Spell.Fire)
                m_Glows.d_Tint = new Color(255, 0, 0);
            if (m_Spell == Spell.Wind)
                m_Glows.d_Tint = new Color(255, 255, 255);
            
        }
        #endregion Actions

        /// <summary>
        /// Each ratio is the current value over its maximum. HP can dip below 0 and MP slightly
        /// above 1 because health and mana are not clamped.
        /// </summary>
        public float PercentHP()
        {
            return (Cur_Health/Max_Health);
        }
        public float PercentMP()
        {
            return Cur_Mana / Max_Mana;
        }
        public float PercentTP()
        {
            return Cur_Thermal / Max_Thermal;
        }
        /// <summary>
        /// Reads health directly, so it is false at zero or below even before Process_Health marks
        /// the Lych dead.
        /// </summary>
        public bool IsAlive()
        {
            return (Cur_Health > 0);
        }
        public Spell CurrentSpell
        {
            get
            {
                return m_Spell;
            }
        }
    }
}
