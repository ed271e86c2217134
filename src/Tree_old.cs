/*
 * Shows a tree sprite that is also a fixed physics obstacle. Initialize loads the tree texture,
 * traces its pixels into a polygon, and builds a static body and geometry from it that collide
 * with every category. Draw then places the sprite using the body position minus the polygon
 * centroid, so Initialize must run before Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace Quadaza
{
    public class Tree_old : DrawableGameComponent
    {
        static readonly Vector2[] Positions = new Vector2[] 
        {
            new Vector2(1500, 550), 
            new Vector2(3700, 0) 
        };

        /// <summary>
        /// Factory method to return a particular tree position
        /// </summary>
        public static Vector2 GetTreePosition(int index)
        {
            // Only indexes 0 and 1 exist; any other value throws IndexOutOfRangeException.
            return Positions[index];
        }
        #region Member Variables
        QuadazaGame game;
        Texture2D m_Texture;
        Geom m_Geom;
        Body m_Body;
        Vector2 m_Center;
        Vector2 m_Position;
        #endregion


        #region Initialization
        /// <summary>
        /// Constructor for Tree Game Object
        /// </summary>
        /// <param name="game"></param>
        /// <param name="position"></param>
        public Tree_old(QuadazaGame game, Vector2 position)
            : base(game)
        {
            m_Position = position;
            this.game = game;
            DrawOrder = (int)ComponentDrawOrder.Tree;
        }

        public override void Initialize()
        {
            m_Texture = game.Content.Load<Texture2D>("Images/Objects/TreeWithShadow");
            
            uint[] data = new uint[m_Texture.Width * m_Texture.Height];
            m_Texture.GetData(data);
            // The traced outline is reused for both the body and its geometry, so the collision
            // shape follows the drawn pixels.
            Vertices vertices = Vertices.CreatePolygon(data, m_Texture.Width, m_Texture.Height, new Vector2(0.0f, 0.0f), 255, 0.05f);
            // The centroid is kept because Draw subtracts it from the body position to find the
            // sprite's top-left corner.
            m_Center = vertices.GetCentroid();
            m_Body = BodyFactory.Instance.CreatePolygonBody(game.PhysicsSimulator, vertices, 5);
            // The body sits at the given world position and is made static below, so it never
            // moves afterwards.
            m_Body.Position = m_Position;
            m_Geom = GeomFactory.Instance.CreatePolygonGeom(game.PhysicsSimulator, m_Body, vertices, 0);
            m_Geom.CollidesWith = FarseerGames.FarseerPhysics.CollisionCategory.All;
            m_Geom.RestitutionCoefficient = 0.0f;
            m_Body.IsStatic = true;
            base.Initialize();
        }

        #endregion


        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            game.SpriteBatch.Begin();
            // For example, a body at (1500, 550) with a centroid of (40, 100) draws the texture
            // from world point (1460, 450), which the camera then converts to screen space.
            game.SpriteBatch.Draw(m_Texture, game.Camera.GetScreenPos(m_Body.Position-m_Center), Color.White);
            game.SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
