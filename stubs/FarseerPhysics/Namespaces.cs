// Stand-in for Farseer Physics 2.x (see PhysicsSimulator.cs): the game imports these two namespaces
// and calls nothing in them.
namespace FarseerGames.FarseerPhysics.Mathematics
{
    internal static class Calculator
    {
    }
}

namespace FarseerGames.FarseerPhysics.Factories
{
    internal static class GeomFactory
    {
    }
}
