/*
 * Declares two parameterless void methods, Create and Collide, that any implementing type must
 * supply.
 */
using Microsoft.Xna.Framework;

namespace PrototypeGame
{
    public interface IManager
    {
        void Create();
        void Collide();
    }
}
