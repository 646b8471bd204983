/*
 * Defines an empty public class with only a parameterless constructor.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class InterfaceSample
    {

        public InterfaceSample()
        {

        }
    }
}
