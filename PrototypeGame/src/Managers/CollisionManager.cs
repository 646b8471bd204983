/*
 * A game component whose update and draw steps only pass through to the base component. Its one
 * piece of game logic, CollideEnemy, lowers an enemy's current health by a bullet's current attack
 * damage and returns that enemy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using PrototypeGame;
using UnitLibrary;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using PhysicsObjects;

namespace Managers
{
    public class CollisionManager : DrawableGameComponent
    {
        Vector3 center1;
        Vector3 furthestPoint1;

        Vector3 center2;
        Vector3 furthestPoint2;

        float z = 0f;

        public CollisionManager(Game game) : base(game)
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
            
            base.Update(gameTime);
        }
     
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

        /// <summary>
        /// Subtracts with no floor, so health can drop below zero: 10 health hit by 15 damage
        /// leaves -5. The enemy comes back after the change.
        /// </summary>
        Enemy CollideEnemy(Enemy enemy, Bullet bullet)
        {
            enemy.HealthCurrent -= bullet.AttackDamageCurrent;

            return enemy;
        }


    }
}
