// Stand-in for XNA's GamerServices (Xbox LIVE sign-in), which no registry serves.
// It only declares the namespace that the game's files import; nothing in the game calls into it.
namespace Microsoft.Xna.Framework.GamerServices
{
}
