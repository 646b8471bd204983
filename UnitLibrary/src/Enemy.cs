using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class Enemy : Unit
    {
        /// <summary>
        /// The waypoint this enemy heads for.
        /// </summary>
        public int WaypointCounter { get; set; }

        /// <summary>
        /// How many enemies one spawn of this definition makes.
        /// </summary>
        public int NumberEnemies { get; set; }

        /// <summary>
        /// A separate copy, so a spawned enemy never changes its definition.
        /// </summary>
        public Enemy Clone()
        {
            return (Enemy)MemberwiseClone();
        }
    }
}
