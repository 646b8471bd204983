/*
 * Builds a Player from compiled content by reading three strings, two doubles and a 32-bit int, in
 * the order they were written.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class PlayerReader : ContentTypeReader<Player>
    {
        protected override Player Read(ContentReader input, Player player)
        {

            // A fresh Player is created here, so the instance passed in is not reused.
            player = new Player();

            player.BoundingType = input.ReadString();


            player.Name = input.ReadString();
            player.TextureAsset = input.ReadString();
            player.DScale = input.ReadDouble();
            player.DMoveSpeedCurrent = input.ReadDouble();
            player.HealthCurrent = input.ReadInt32();

            return player;

        }
    }

}
