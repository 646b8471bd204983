/*
 * Builds an Enemy from compiled content by reading its fields in a fixed sequence: two ints, three
 * strings, two doubles, then seven ints.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
#endregion

namespace UnitLibrary
{
    /// <summary>
    /// Reads our monster data from disk into the an Enemy object at
    /// runtime.
    /// </summary>
    public class EnemyReader : ContentTypeReader<Enemy>
    {
        protected override Enemy Read(ContentReader input, Enemy enemy)
        {
            // The enemy passed in is ignored, so every read returns a new instance.
            enemy = new Enemy();
            // Each read consumes the next value in the stream, so this order must match the
            // writing order exactly; one swapped or missing read shifts every later field.
            enemy.WaypointCounter = input.ReadInt32();
            enemy.NumberEnemies = input.ReadInt32();
            enemy.BoundingType = input.ReadString();
            enemy.Name = input.ReadString();
            enemy.TextureAsset = input.ReadString();
            enemy.DScale = input.ReadDouble();
            enemy.DMoveSpeedCurrent = input.ReadDouble();
            enemy.HealthCurrent = input.ReadInt32();
            enemy.AttackDamageCurrent = input.ReadInt32();
            enemy.AttackDamageMax = input.ReadInt32();
            enemy.AttackDamageMin = input.ReadInt32();
            enemy.AttackDamageAvg = input.ReadInt32();
            enemy.AttackRangeCurrent = input.ReadInt32();
            enemy.AttackRangeMax = input.ReadInt32();
            return enemy;
        }
    }
}
