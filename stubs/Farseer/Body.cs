// Stand-in for Farseer Physics 2 (FarseerGames.FarseerPhysics), written for this project from what
// the game calls; not the library's own code.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>
    /// A point mass with a position and a rotation; its geoms give it a shape.
    /// </summary>
    public class Body
    {
        /// <summary>
        /// Velocity in units per second. A field, so a caller can set one component.
        /// </summary>
        public Vector2 LinearVelocity;

        internal readonly float m_Mass;
        internal Vector2 m_Force;
        internal bool m_Disposed;

        internal Body(float mass)
        {
            m_Mass = mass;
            Enabled = true;
        }

        public Vector2 Position { get; set; }

        /// <summary>
        /// Rotation in radians. The simulator never turns a body by itself.
        /// </summary>
        public float Rotation { get; set; }

        public bool IsStatic { get; set; }

        public bool IgnoreGravity { get; set; }

        /// <summary>
        /// A disabled body is neither moved nor pushed, and its geoms push nothing.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Adds a force; forces are summed until the next step, which clears them.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            m_Force += force;
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse / m_Mass;
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            m_Force = Vector2.Zero;
        }

        /// <summary>
        /// The simulator drops the body at its next step.
        /// </summary>
        public void Dispose()
        {
            m_Disposed = true;
        }

        internal bool IsMoving
        {
            get { return Enabled && !IsStatic; }
        }

        internal void Step(Vector2 gravity, float dt)
        {
            if (IsMoving)
            {
                if (!IgnoreGravity)
                {
                    LinearVelocity += gravity * dt;
                }
                LinearVelocity += m_Force * (dt / m_Mass);
                Position += LinearVelocity * dt;
            }
            m_Force = Vector2.Zero;
        }
    }
}
