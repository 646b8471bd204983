/*
 * Builds a Tower from compiled content, reading its seven values in the order they were written.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class TowerReader : ContentTypeReader<Tower>
    {
        protected override Tower Read(ContentReader input, Tower existingInstance)
        {
            
            Tower tower = new Tower();

            tower.BoundingType = input.ReadString();

            tower.Name = input.ReadString();
            tower.TextureAsset = input.ReadString();
            tower.DScale = input.ReadDouble();

            tower.HealthCurrent = input.ReadInt32();



            tower.bulletName = input.ReadString();

            // In an unchecked context, values above int.MaxValue wrap negative: for example,
            // 3,000,000,000 becomes -1,294,967,296.
            tower.shotIntervalMS = (int)input.ReadUInt32();

            return tower;

        }
    }

}
