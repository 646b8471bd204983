using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using Managers;

namespace PrototypeGame
{
    public static class Utility
    {
        public static Random random = new Random();

        /// <summary>
        /// The angle in radians from one point to another, as a unit's MoveDirection holds it.
        /// </summary>
        public static float calculateDirection(Vector2 from, Vector2 to)
        {
            return (float)Math.Atan2(to.Y - from.Y, to.X - from.X);
        }

        /// <summary>
        /// The position one step of the given speed further along the direction in radians.
        /// </summary>
        public static Vector2 calculateNewPosition(Vector2 position, float speed, float direction)
        {
            return position + speed * new Vector2((float)Math.Cos(direction), (float)Math.Sin(direction));
        }

        /// <summary>
        /// The handler every pooled geom is given; geom1 is the handler's own geom. A tower meeting an
        /// enemy may fire at it, and a bullet's collisions go to BulletManager.
        /// </summary>
        public static bool GenericOnCollision(Geom geom1, Geom geom2, ContactList contactList)
        {
            switch (geom1.ContainerTID)
            {
                case ContainerTypeID.tower:
                    if (geom2.ContainerTID == ContainerTypeID.enemyTID)
                        TowerManager.FireOnCollision(TowerManager.TowerPool.Get(geom1.NodeID), EnemyManager.EnemyPool.Get(geom2.NodeID));
                    return true;
                case ContainerTypeID.BULLET:
                    return BulletManager.OnCollision(geom1, geom2, contactList);
                default:
                    return true;
            }
        }
    }
}
