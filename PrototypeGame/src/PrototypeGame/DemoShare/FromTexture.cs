/*
 * A class with no state and no behavior; its one constructor takes no arguments and does nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PrototypeGame.DemoShare
{
    public class FromTexture
    {

            public FromTexture()
            {
            }
    }
}
