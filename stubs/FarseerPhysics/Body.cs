// Stand-in for Farseer Physics 2.x's Body (see PhysicsSimulator.cs): a point mass without rotation.
using Microsoft.Xna.Framework;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        public Body()
        {
            Mass = 1;
            Enabled = true;
        }

        public bool IsStatic { get; set; }
        public Vector2 Position { get; set; }
        public float Mass { get; set; }
        public bool Enabled { get; set; }
        public Vector2 LinearVelocity { get; set; }
        public Vector2 Force { get; set; }

        /// <summary>
        /// Accumulates until the next PhysicsSimulator.Update, which applies and clears it.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            Force += force;
        }

        public void ApplyImpulse(Vector2 impulse)
        {
            LinearVelocity += impulse / Mass;
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            Force = Vector2.Zero;
        }
    }
}
