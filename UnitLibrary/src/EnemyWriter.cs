/*
 * Serializes an Enemy for the content pipeline as fourteen values in a fixed order. It also names
 * the runtime reader type, which must read them back in that same order and with the same types.
 */
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace UnitLibrary
{
    /// <summary>
    /// Writes an Enemy in the order and types EnemyReader reads.
    /// </summary>
    [ContentTypeWriter]
    public class EnemyWriter : ContentTypeWriter<Enemy>
    {
        protected override void Write(ContentWriter output, Enemy value)
        {
            // Adding, removing or reordering a value here needs the same change in the reader, or
            // every value after it is read out of place.
            output.Write(value.WaypointCounter);
            output.Write(value.NumberEnemies);
            output.Write(value.BoundingType);
            output.Write(value.Name);
            output.Write(value.TextureAsset);
            output.Write(value.DScale);
            // This is written from the float current speed, widened to double.
            output.Write(value.DMoveSpeedCurrent);
            output.Write(value.HealthCurrent);
            output.Write(value.AttackDamageCurrent);
            output.Write(value.AttackDamageMax);
            output.Write(value.AttackDamageMin);
            output.Write(value.AttackDamageAvg);
            output.Write(value.AttackRangeCurrent);
            output.Write(value.AttackRangeMax);
        }

        /// <summary>
        /// An assembly-qualified name, "type, assembly", that the content loader uses to find the
        /// reader.
        /// </summary>
        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "UnitLibrary.EnemyReader, UnitLibrary";
        }
    }
}
