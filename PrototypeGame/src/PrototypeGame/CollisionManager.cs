/*
 * Applies bullet damage to enemies each Update by testing every bullet in BulletManager's static
 * list against every enemy in EnemyManager's static list. A hit only lowers the enemy's health by
 * the bullet's damage; nothing is removed from either list here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Linq;

using UnitLibrary;

namespace PrototypeGame
{
    public class CollisionManager : DrawableGameComponent
    {
        Vector3 center1;
        Vector3 furthestPoint1;
        Vector3 center2;
        Vector3 furthestPoint2;
        /// <summary>
        /// Depth given to every point passed to CollideTwo.
        /// </summary>
        float z = 0;

        public CollisionManager(Game game)
            : base(game)
        {
            center1 = new Vector3();
            furthestPoint1 = new Vector3();
            center2 = new Vector3();
            furthestPoint2 = new Vector3();

        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            CollideTwoTypes("bulletenemy");

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        private void CollideTwoTypes(string type)
        {
            if (type == "bulletenemy")
            {
                // ElementAt walks the linked list from its head on each call, because a LinkedList
                // has no index.
                for (int i = 0; i < BulletManager.bulletList.Count; i++)
                {
                    Bullet bullet = new Bullet();
                    bullet = BulletManager.bulletList.ElementAt(i);
                    for (int j = 0; j < EnemyManager.enemyList.Count; j++)
                    {
                        Enemy enemy = new Enemy();
                        enemy = EnemyManager.enemyList.ElementAt(j);
                        // Each unit passes Position + Origin as its centre and Position itself as
                        // its furthest point.
                        if (Utility.CollideTwo(new Vector3(bullet.Position + bullet.Origin, z), new Vector3(bullet.Position, z), bullet.BoundingType, new Vector3(enemy.Position + enemy.Origin, z), new Vector3(enemy.Position, z), enemy.BoundingType))
                        {
                            // The damaged enemy is written back in its own place, so j moves on
                            // to the next enemy and none is tested twice against this bullet.
                            LinkedListNode<Enemy> enemyNode = EnemyManager.enemyList.Find(EnemyManager.enemyList.ElementAt(j));
                            // CollideEnemy subtracts the bullet's damage with no lower bound, so
                            // health can go negative.
                            enemy = CollideEnemy(enemy, bullet);

                            enemyNode.Value = enemy;
                        }
                    }
                }
            }

            foreach (Tower tower in TowerManager.towerList)
            { }
        }
        private Enemy CollideEnemy(Enemy enemy, Bullet bullet)
        {
            enemy.HealthCurrent -= bullet.AttackDamageCurrent;

            return enemy;
        }

    }
}
