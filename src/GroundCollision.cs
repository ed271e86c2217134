/*
 * Turns a fixed terrain outline into one static polygon in the game's Farseer physics simulator,
 * so other bodies can rest on and slide along it. Initialize reads the simulator from QuadazaGame,
 * so that simulator must exist before this component initialises. GroundGeom exposes the resulting
 * geom to other code. Update and Draw only defer to the base class, so nothing of the ground is
 * rendered here.
 */
#region Using Statements

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    using FarseerGames.FarseerPhysics;
    using FarseerGames.FarseerPhysics.Dynamics;
    using FarseerGames.FarseerPhysics.Factories;
    using FarseerGames.FarseerPhysics.Collisions;

#endregion
namespace Quadaza
{
public class GroundCollision : Microsoft.Xna.Framework.DrawableGameComponent
{
    /// <summary>
    /// Set in Initialize; the accessor returns null before then.
    /// </summary>
    Geom m_Geom;
    Body m_Body;
    Vector2 m_Center;

    /// <summary>
	/// To select a particular Geom for the player avatar to jump on, if need be
	/// </summary>
    public Geom GroundGeom
    {
        get { return m_Geom; }
    }


    PhysicsSimulator m_Simulator;

    public GroundCollision(QuadazaGame game)
        : base(game)
    {
        
    }

    public override void Initialize()
    {
        // The cast matches the constructor's QuadazaGame. The simulator must already exist when
        // this component initialises.
        m_Simulator = ((QuadazaGame)Game).PhysicsSimulator;

        // Points run left to right along the top edge in screen coordinates, where y grows
        // downward. The outline starts and ends at y = 768, so it closes along the bottom. Pairs
        // where x steps slightly back while y jumps, such as 4250,720 to 4245,400, form
        // near-vertical walls of raised ledges.
        Vector2[] array = new Vector2[] {
            new Vector2(0, 768),
            new Vector2(0, 720),
            new Vector2(800, 720),
            new Vector2(1400, 600),
            new Vector2(1700, 680),
            new Vector2(1800, 700),
            new Vector2(1900, 720),
            new Vector2(1925, 730),
            new Vector2(1950, 740),
            new Vector2(1975, 747),
            new Vector2(2000, 753),
            new Vector2(2048, 760),
            new Vector2(2100, 760),
            new Vector2(2150, 760),
            new Vector2(2200, 760),
            new Vector2(2250, 760),
            new Vector2(2300, 760),
            new Vector2(2350, 760),
            new Vector2(2400, 760),
            new Vector2(2450, 755),
            new Vector2(2500, 750),
            new Vector2(2525, 742),
            new Vector2(2550, 735),
            new Vector2(2575, 727),
            new Vector2(2600, 720),
            new Vector2(2700, 710),
            new Vector2(2750, 705),
            new Vector2(2800, 700),
            new Vector2(3200, 600),
            new Vector2(3600, 650),
            new Vector2(4250, 720),
            new Vector2(4245, 400),
            new Vector2(4400, 410),
            new Vector2(4700, 425),
            new Vector2(5000,450),
            new Vector2(4990,650),
            new Vector2(5650, 650),
            new Vector2(5850, 720),
            new Vector2(6200, 720),
            new Vector2(6300, 700),
            new Vector2(6700, 690),
            new Vector2(6900, 680),
            new Vector2(7200, 650),
            new Vector2(7300, 650),
            new Vector2(7500, 650),
            new Vector2(7700, 650),
            new Vector2(7690, 330),
            new Vector2(8020, 330),
            new Vector2(8000, 670),
            new Vector2(8250, 670),
            new Vector2(8900, 500),
            new Vector2(9300, 450),
            new Vector2(9300, 768)};

        Vertices vert = new Vertices(array);
        // The body is placed at the outline's centroid, the same offset Rock subtracts from its
        // body position when drawing.
        m_Center = vert.GetCentroid();
        m_Body = BodyFactory.Instance.CreatePolygonBody(m_Simulator, vert, 1);
        m_Body.Position = m_Center;
        // Static, so gravity and contacts never move the ground; the mass passed above has no
        // effect on its motion.
        m_Body.IsStatic = true;

        m_Geom = GeomFactory.Instance.CreatePolygonGeom(m_Simulator, m_Body, vert, 0);
        m_Geom.CollisionCategories = CollisionCategory.Cat1;          // Put this geom into category 1
        // Cat5 keeps contact with geoms such as Rock that exclude Cat1: their mask of All minus
        // Cat1 still shares the Cat5 bit.
        m_Geom.CollisionCategories |= CollisionCategory.Cat5;
        m_Geom.CollisionGroup = 100;
        // Zero restitution stops objects bouncing on landing; the friction lets them slide only
        // partly.
        m_Geom.RestitutionCoefficient = 0f;
        m_Geom.FrictionCoefficient = 0.5f;
        
        base.Initialize();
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
}
