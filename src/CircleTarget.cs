using System.Collections.Generic;
using System.Linq;

namespace Quadaza
{
    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Collisions;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using Quadaza.ObjectSystem;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    class CircleTarget : DrawableGameComponent
    {
        QuadazaGame game;
        Texture2D m_CircleTarget;
        Body m_TargetBody;
        Geom m_TargetGeom;
        Body m_AimBody;
        Geom m_AimGeom;

        public Geom AimGeom
        {
            get { return m_AimGeom; }
        }

        public CircleTargetState TargetState
        {
            get { return m_TargetState; }
            set { m_TargetState = value; }
        }

        public Vector2 CenterPosition
        {
            get { return m_TargetBody.Position; }
        }

        public float Width { get { return m_CircleTarget.Width; } }

        public void SetVisible(bool isVisible)
        {
            Visible = isVisible;
        }

        float m_XLocation;
        float m_YLocation; // The location of the target.
        int m_Radius; // The radius of the target. Note, this is not the radius of the image file
        // given for the target, since there is no way to reliably tell at draw how
        // focused the target texture is. Instead, we'll create a 100 pixel
        // circle border around the target. The texture you find of hte target is exact.
        Vector2 m_Center;
        CircleTargetState m_TargetState;


        public CircleTarget(QuadazaGame game, int xlocation, int ylocation)
            : base(game)
        {
            this.game = game;
            m_CircleTarget = game.Content.Load<Texture2D>("Images/Target/TargetHeat");
            m_XLocation = xlocation;
            m_YLocation = ylocation;
        }

        public override void Initialize()
        {
            m_Radius = 10; // Change this acccording to weapon, it effects where lightning begins.
            // Since our target won't react to any physics based forces but rather is controlled
            // via position, we'll make the vertices equal the radius. Note that we aren't including
            // the image in the calculation. I've found that we typically don't care about the surounding
            // pixels since they are transparent. I figured that this made the "collision" a little more
            // forgiving since the edges of the image may not be quite as close to the target as we would
            // want, especially if we look at it in AABB terms.
            Vertices vertices = Vertices.CreateCircle(m_Radius, 100);
            m_Center = vertices.GetCentroid();

            // Create our target body and geom.
            m_TargetBody = BodyFactory.Instance.CreateCircleBody(game.PhysicsSimulator, m_Radius, 5);
            m_TargetBody.Position = new Vector2(m_XLocation, m_YLocation);
            m_TargetGeom = GeomFactory.Instance.CreateCircleGeom(game.PhysicsSimulator, m_TargetBody, m_Radius, 60);
            // We shouldn't assume the target is directing hit something initially, so we should turn
            // off the collision response. If we start hitting a target, no reason to bounce it off
            // of the target.
            m_TargetGeom.CollisionCategories = CollisionCategory.Cat2;
            // In Cat2 and colliding with nothing, the target geom acts only as a position marker.
            // Overlap queries go through AimGeom.
            m_TargetGeom.CollidesWith = CollisionCategory.None;
            m_TargetGeom.CollisionResponseEnabled = false;

            // Create our aim body and geom.
            m_AimBody = BodyFactory.Instance.CreateRectangleBody(game.PhysicsSimulator, 20, 700, 5);
            //Arbitrarily long. This is our "direct" line of sight. 20x700 px box.
            m_AimBody.Position = m_TargetBody.Position;
            // This is a 20x700 box rotated 90°. Its offset (0, −Y/4) comes from the start position
            // at Initialize and stays fixed after that.
            m_AimGeom = GeomFactory.Instance.CreateRectangleGeom(game.PhysicsSimulator, m_AimBody, 20, 700,
                                                                 new Vector2(0, -m_AimBody.Position.Y/4),
                                                                 MathHelper.ToRadians(90));
            m_AimGeom.CollisionResponseEnabled = false;

            DrawOrder = (int)ComponentDrawOrder.Target; //Apparently draws below the spells and higher in Z than the game world, text ..etc
            m_TargetState = CircleTargetState.InMotion;
            
            Visible = false; // Don't need to see it yet.
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // First throws if no Lych component is registered. The shoulder point is 50 px above
            // the Lych position.
            var myLych = game.Components.OfType<Lych>().First();
            UpdateTarget(myLych.AimAngle, new Vector2(myLych.XPosition, myLych.YPosition-50));
            base.Update(gameTime);
        }

        ///<summary>
        /// Used in the partial dark to light shot to update the Circle Target
        ///</summary>
        public void UpdateTarget(float theta, Vector2 shoulder)
        {
            // Places the target on a circle of radius 180 around the shoulder at angle theta. a is
            // r·cosθ, and b = sqrt(r² − a²) is |r·sinθ|, so its sign is restored for θ in [π, 2π].
            // Example: θ = π/2 gives (0, 180), and θ = 3π/2 gives (0, −180). Angles outside [0,
            // 2π] always get a positive b.
            float a, b;
            const float radius = 180;
            a = (float) (radius*System.Math.Cos(theta));
            b = (float) System.Math.Sqrt((radius*radius - a*a));
            if (theta >= System.Math.PI && theta <= 2*System.Math.PI)
            {
                b *= -1;
            }
            Vector2 offset = new Vector2(a, b);
            m_TargetBody.Position = shoulder + offset;
            // The aim rectangle follows the target and turns to theta, so its overlap tests run
            // along the current aim direction.
            m_AimBody.Position = m_TargetBody.Position;
            m_AimBody.Rotation = theta;
        }

        public override void Draw(GameTime gameTime)
        {
            game.SpriteBatch.Begin();
            // Shifts the draw 32 px up and left of the body so that a 64 px texture is centred on
            // the target.
            game.SpriteBatch.Draw(m_CircleTarget,
                                  game.Camera.GetScreenPos(m_TargetBody.Position - (new Vector2(32, 32))),
                                  Color.White);
            game.SpriteBatch.End();
            base.Draw(gameTime);
        }

        public void ChangeTargetColor(string spell)
        {
            // The spell name must complete an existing asset name. The starting texture is
            // TargetHeat.
            m_CircleTarget = game.Content.Load<Texture2D>("Images/Target/Target" + spell);
        }

        /// <summary>
        /// The query is lazy, so it is evaluated against the aim geom's position at the time it is
        /// enumerated, not when called.
        /// </summary>
        public IEnumerable<IPossessesHeat> GetTargetedFlammables()
        {
            return game.Components.OfType<IPossessesHeat>().Where(CollidesWith);
        }

        bool CollidesWith(IPossessesHeat hasGeom)
        {
            return AimGeom.Collide(hasGeom.GetGeom());
        }

        public IEnumerable<IWindBlown> GetTargetedWindBlown()
        {
            return game.Components.OfType<IWindBlown>().Where(CollidesWith);
        }

        bool CollidesWith(IWindBlown hasGeom)
        {
            return AimGeom.Collide(hasGeom.GetGeom());
        }
    }
}
