/*
 * Serializes a Player as six values: three strings from its world part, then scale and move speed
 * as doubles, then health as an int. The named runtime reader must take them in the same order and
 * with the same types.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace UnitLibrary
{
    /// <summary>
    /// Writes a Player in the order and types PlayerReader reads.
    /// </summary>
    [ContentTypeWriter]
    public class PlayerWriter : ContentTypeWriter<Player>
    {
        protected override void Write(ContentWriter output, Player value)
        {
            output.Write(value.BoundingType);
            output.Write(value.Name);
            output.Write(value.TextureAsset);
            output.Write(value.DScale);
            output.Write(value.DMoveSpeedCurrent);
            output.Write(value.HealthCurrent);
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "UnitLibrary.PlayerReader, UnitLibrary";
        }
    }
}
