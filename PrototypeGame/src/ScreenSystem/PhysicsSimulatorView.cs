using FarseerGames.FarseerPhysics;

namespace ScreenSystem
{
    /// <summary>
    /// The debug view a screen holds for its simulator; nothing in the game draws it.
    /// </summary>
    public class PhysicsSimulatorView
    {
        public PhysicsSimulatorView(PhysicsSimulator physicsSimulator)
        {
            PhysicsSimulator = physicsSimulator;
        }

        public PhysicsSimulator PhysicsSimulator { get; private set; }
    }
}
