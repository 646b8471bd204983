/*
 * Serializes a Tower as its world strings, scale, health, bullet name and shot interval. It writes
 * no speed, no attack values and no timer, and the named reader must match this order and these
 * types.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace UnitLibrary
{
    /// <summary>
    /// Writes a Tower in the order and types TowerReader reads.
    /// </summary>
    [ContentTypeWriter]
    public class TowerWriter : ContentTypeWriter<Tower>
    {
        protected override void Write(ContentWriter output, Tower value)
        {
            output.Write(value.BoundingType);
            output.Write(value.Name);
            output.Write(value.TextureAsset);
            output.Write(value.DScale);
            output.Write(value.HealthCurrent);
            output.Write(value.bulletName);
            // The interval is written as an unsigned 32-bit value, so the reader must read a uint;
            // a negative interval would come out as a large one.
            output.Write((uint)value.shotIntervalMS);
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "UnitLibrary.TowerReader, UnitLibrary";
        }
    }
}
