/*
 * Runs the real game through RunningGame and checks the enemy, bullet and tower managers through
 * their static pools: waves spawn and head for waypoints, towers fire, bullets deal damage and
 * leave, and a full tower pool recycles its oldest node. Enemies and Bullets copy the pool's
 * active nodes each time they are read, so a list taken earlier keeps its nodes after they are
 * returned. Most tests call HoldEnemies before each frame so targets stay put. Some step
 * MainGameScreen.physicsSimulator directly so that only collisions run, without the rest of a
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using GameScreens;
using Managers;
using PhysicsObjects;
using UnitLibrary;
using Xunit;

namespace PrototypeGame.Tests
{
    /// <summary>
    /// The jobs of the managers as MainGameScreen joins them in the running game.
    /// </summary>
    public class ManagerTests
    {
        /// <summary>
        /// Read afresh on every use; keep the result in a local to compare the same nodes across
        /// frames.
        /// </summary>
        private static List<RPool<GameUnit<Enemy, GenPhyObj>>.Node> Enemies
        {
            get { return EnemyManager.EnemyPool.ActiveNodes.ToList(); }
        }

        private static List<RPool<GameUnit<Bullet, GenPhyObj>>.Node> Bullets
        {
            get { return BulletManager.BulletPool.ActiveNodes.ToList(); }
        }

        /// <summary>
        /// Keeps the enemies where they stand, as targets.
        /// </summary>
        private static void HoldEnemies()
        {
            // ResetDynamics zeroes velocity and pending force, so the next frame moves an enemy
            // only by what that frame adds.
            foreach (var enemy in Enemies)
                enemy.Item.PType.Body.ResetDynamics();
        }

        private static RPool<GameUnit<Enemy, GenPhyObj>>.Node SpawnOneAt(Vector2 position, int health)
        {
            // Create spawns a whole wave of NumberEnemies (3 for lvl1enemy). The last that many
            // active nodes are taken as that wave, one is kept, and the other two are returned.
            Enemy definition = EnemyManager.GetEnemyDefinition("lvl1enemy");
            EnemyManager.Create(definition, position);
            var enemies = Enemies.Skip(Enemies.Count - definition.NumberEnemies).ToList();
            foreach (var extra in enemies.Skip(1))
                EnemyManager.RemoveEnemy(extra.NodeIndex);
            // The wave is not placed exactly at the given point (see the corner wave below), so
            // the kept enemy is stopped and moved there. Its health is set so the caller chooses
            // how many hits kill it.
            enemies[0].Item.PType.Body.ResetDynamics();
            enemies[0].Item.PType.Body.Position = position;
            enemies[0].Item.UType.HealthCurrent = health;
            return enemies[0];
        }

        private static float DistanceToWaypoint(RPool<GameUnit<Enemy, GenPhyObj>>.Node enemy)
        {
            // A smaller distance, or a changed WaypointCounter, shows an enemy making progress
            // along its path.
            return Vector2.Distance(enemy.Item.PType.Body.Position, EnemyManager.GetWaypoint(enemy.Item.UType.WaypointCounter));
        }

        [Fact]
        public void AWaveSpawnsNumberEnemiesThatHeadForTheirWaypoints()
        {
            using (RunningGame run = new RunningGame())
            {
                EnemyManager.Create(EnemyManager.GetEnemyDefinition("lvl2enemy"), new Vector2(200, 200));
                var wave = Enemies;
                Assert.Equal(4, wave.Count);
                // Item1 holds each enemy's counter before the frames and Item2 its distance, both
                // taken before stepping.
                var before = wave.ToDictionary(e => e, e => (e.Item.UType.WaypointCounter, DistanceToWaypoint(e)));
                run.Frames(5);
                Assert.All(wave, e => Assert.True(e.Item.UType.WaypointCounter != before[e].Item1 || DistanceToWaypoint(e) < before[e].Item2));

                // With the pointer in a corner, the wave still spawns 50 inside the screen's edges.
                EnemyManager.Create(EnemyManager.GetEnemyDefinition("lvl2enemy"), new Vector2(1020, 10));
                // The first wave is still active, so the new wave is found by excluding its
                // NodeIndex values.
                var corner = Enemies.Where(e => wave.All(w => w.NodeIndex != e.NodeIndex)).ToList();
                Assert.Equal(4, corner.Count);
                Assert.All(corner, e => Assert.True(e.Item.PType.Body.Position.X >= 50 && e.Item.PType.Body.Position.X <= MainGameScreen.GameScreenWidth - 50
                    && e.Item.PType.Body.Position.Y >= 50 && e.Item.PType.Body.Position.Y <= MainGameScreen.GameScreenHeight - 50));
            }
        }

        [Fact]
        public void APlacedTowerFiresAtEnemiesInRangeAndItsBulletsCutTheirHealth()
        {
            using (RunningGame run = new RunningGame())
            {
                Enemy definition = EnemyManager.GetEnemyDefinition("lvl1enemy");
                EnemyManager.Create(definition, new Vector2(300, 600));
                HoldEnemies();
                // The tower stands 60 to the right of the wave's spawn point, within reach of the
                // held enemies.
                TowerManager.Create(new Vector2(360, 600), TowerManager.GetDefinition("lvl1tower"));

                // The first 20 frames must pass without a shot; lvl1tower's shotIntervalMS is 500.
                run.Frames(20, HoldEnemies);
                Assert.Empty(Bullets);
                int frames = 0, fired = 0;
                // Stops at the first frame where an enemy lost health or left the pool (count
                // below 3), or after 120 frames. fired keeps the most bullets seen at once.
                while (frames++ < 120 && Enemies.All(e => e.Item.UType.HealthCurrent == definition.HealthCurrent) && Enemies.Count == 3)
                {
                    HoldEnemies();
                    run.Game.RunOneFrame();
                    fired = System.Math.Max(fired, Bullets.Count);
                }
                Assert.True(fired > 0);
                Assert.True(Enemies.Count < 3 || Enemies.Any(e => e.Item.UType.HealthCurrent < definition.HealthCurrent));
            }
        }

        [Fact]
        public void ABulletKillsAnEnemyAtZeroHealthWhichLeavesThePoolAndTheWorldTheNextFrame()
        {
            using (RunningGame run = new RunningGame())
            {
                Bullet bullet = BulletManager.GetBulletDefinition("lvl1bullet");
                // With health equal to one bullet's damage, one hit takes the first enemy to
                // exactly 0. The second, with one more, keeps 1.
                var dying = SpawnOneAt(new Vector2(300, 300), bullet.AttackDamageCurrent);
                var surviving = SpawnOneAt(new Vector2(700, 300), bullet.AttackDamageCurrent + 1);
                BulletManager.CreateShot(new Vector2(300, 300), Vector2.Zero, bullet, dying.NodeIndex);
                BulletManager.CreateShot(new Vector2(700, 300), Vector2.Zero, bullet, surviving.NodeIndex);

                // A single short physics Update lets both bullets overlap their targets and apply
                // damage, without the rest of a frame.
                MainGameScreen.physicsSimulator.Update(0.001f);
                Assert.Equal(0, dying.Item.UType.HealthCurrent);
                // At 0 health the enemy is still active: it is taken out only by the next frame.
                Assert.True(EnemyManager.EnemyPool.Active(dying.NodeIndex));
                run.Frames(1, HoldEnemies);

                Assert.False(EnemyManager.EnemyPool.Active(dying.NodeIndex));
                // Moves kicks the body and steps a frame, so false here shows its body has left
                // the physics world.
                Assert.False(run.Moves(dying.Item.PType.Body));
                Assert.Empty(Bullets);
                Assert.True(EnemyManager.EnemyPool.Active(surviving.NodeIndex));
                Assert.Equal(1, surviving.Item.UType.HealthCurrent);
                Assert.True(run.Moves(surviving.Item.PType.Body));
            }
        }

        [Fact]
        public void ABulletIsRemovedOnlyOncePastItsMaxTimeOrItsMaximumMoveDistance()
        {
            using (RunningGame run = new RunningGame())
            {
                var target = SpawnOneAt(new Vector2(200, 200), 100);
                Bullet definition = BulletManager.GetBulletDefinition("lvl1bullet");
                BulletManager.CreateShot(new Vector2(700, 500), Vector2.Zero, definition, target.NodeIndex);
                BulletManager.CreateShot(new Vector2(700, 600), Vector2.Zero, definition, target.NodeIndex);
                var timed = Bullets[0];
                var ranged = Bullets[1];
                // Each bullet has one limit lifted, so only time can remove timed and only
                // distance can remove ranged.
                timed.Item.UType.MaximumMoveDistance = int.MaxValue;
                ranged.Item.UType.MaxTime = double.MaxValue;
                foreach (var shot in new[] { timed, ranged })
                    shot.Item.PType.AttackDirection = Vector2.Zero;

                int frames = 0;
                while (frames++ < 300 && Bullets.Count > 0)
                {
                    run.Frames(1, HoldEnemies);
                    if (BulletManager.BulletPool.Active(timed.NodeIndex))
                        Assert.True(timed.Item.UType.Timer <= definition.MaxTime + 50);
                    if (BulletManager.BulletPool.Active(ranged.NodeIndex))
                        Assert.True(ranged.Item.UType.TotalMoveDistance <= definition.MaximumMoveDistance + 2 * 20);
                }
                Assert.Empty(Bullets);
                // Each bullet has passed its own limit, so each was removed by the limit left in
                // place.
                Assert.True(timed.Item.UType.Timer > definition.MaxTime);
                Assert.True(ranged.Item.UType.TotalMoveDistance > definition.MaximumMoveDistance);
                Assert.False(run.Moves(timed.Item.PType.Body));
            }
        }

        [Fact]
        public void ATrackingBulletClosesOnItsEnemyAndHitsIt()
        {
            using (RunningGame run = new RunningGame())
            {
                // The shot starts 300 to the right of the held target.
                var target = SpawnOneAt(new Vector2(300, 600), 100);
                Bullet definition = BulletManager.GetBulletDefinition("lvl2bullet");
                BulletManager.CreateShot(new Vector2(600, 600), Vector2.Zero, definition, target.NodeIndex);
                var shot = Bullets.Single();
                float start = Vector2.Distance(shot.Item.PType.Position, target.Item.PType.Body.Position);

                run.Frames(3, HoldEnemies);
                Assert.True(Vector2.Distance(shot.Item.PType.Position, target.Item.PType.Body.Position) < start);
                int frames = 0;
                // Waits up to 120 frames for the first hit. The check then shows exactly one hit's
                // damage, 100 - 10 = 90 for lvl2bullet.
                while (frames++ < 120 && target.Item.UType.HealthCurrent == 100)
                    run.Frames(1, HoldEnemies);
                Assert.Equal(100 - definition.AttackDamageCurrent, target.Item.UType.HealthCurrent);
            }
        }

        [Fact]
        public void AFastBulletIntoAnEnemyAgainstTheWallDealsItsDamageOnce()
        {
            using (RunningGame run = new RunningGame())
            {
                // The enemy at x = 30 sits near the left border, and the bullet flies at it from
                // 60 to the right.
                var target = SpawnOneAt(new Vector2(30, 400), 100);
                Bullet definition = BulletManager.GetBulletDefinition("lvl1bullet");
                BulletManager.CreateShot(new Vector2(90, 400), Vector2.Zero, definition, target.NodeIndex);
                // At 800 a second, an Update of 1/60 s carries the bullet about 13.3, more than
                // MaxStepDistance of 8, so the simulator splits each Update into at least two
                // steps.
                Bullets.Single().Item.PType.Body.LinearVelocity = new Vector2(-800, 0);

                int updates = 0;
                // Only the physics world runs, and the loop stops at the first Update that changes
                // health, so the check is on that Update alone.
                while (updates++ < 30 && target.Item.UType.HealthCurrent == 100)
                    MainGameScreen.physicsSimulator.Update(1 / 60f);
                Assert.Equal(100 - definition.AttackDamageCurrent, target.Item.UType.HealthCurrent);
            }
        }

        [Fact]
        public void AStraightBulletThatMissesComesBackOffTheBorderIntoTheField()
        {
            using (RunningGame run = new RunningGame())
            {
                var target = SpawnOneAt(new Vector2(300, 500), 100);
                BulletManager.CreateShot(new Vector2(300, 300), Vector2.Zero, BulletManager.GetBulletDefinition("lvl1bullet"), target.NodeIndex);
                var shot = Bullets.Single();
                Assert.Equal(new Vector2(0, -200), shot.Item.PType.AttackDirection);
                // Moving the target aside makes the straight shot miss and travel on to the
                // border.
                target.Item.PType.Body.Position = new Vector2(700, 300);

                int frames = 0;
                // Runs up to 40 frames, until the shot's AttackDirection no longer points along
                // -Y.
                while (frames++ < 40 && shot.Item.PType.AttackDirection.Y < 0)
                    run.Frames(1, HoldEnemies);
                Assert.Equal(new Vector2(0, 200), shot.Item.PType.AttackDirection);
                // The speed away from the border right after the bounce, compared with the speed
                // 10 frames later.
                float speedOffTheWall = -shot.Item.PType.Body.LinearVelocity.Y;
                run.Frames(10, HoldEnemies);
                Assert.True(BulletManager.BulletPool.Active(shot.NodeIndex));
                // The shot must still be in play and back inside the field, between 200 and 768 -
                // 25 - 12.
                Assert.InRange(shot.Item.PType.Position.Y, 200, 768 - 25 - 12);
                Assert.True(-shot.Item.PType.Body.LinearVelocity.Y > speedOffTheWall);
            }
        }

        [Fact]
        public void TowersPastThePoolsThirtyTakeThePlaceOfTheOldest()
        {
            using (RunningGame run = new RunningGame())
            {
                // 31 towers at x = 100 + 25·i: the first at 100, the last at 100 + 25·30 = 850.
                for (int i = 0; i < 31; i++)
                    TowerManager.Create(new Vector2(100 + 25 * i, 300), TowerManager.GetDefinition("lvl1tower"));
                run.Frames(1);

                var towers = TowerManager.TowerPool.ActiveNodes.Select(t => t.Item.PType.Body.Position).ToList();
                Assert.Equal(30, towers.Count);
                // The 31st tower is present and the first is gone, so the pool of 30 handed back
                // the oldest node.
                Assert.Contains(new Vector2(850, 300), towers);
                Assert.DoesNotContain(new Vector2(100, 300), towers);
            }
        }
    }
}
