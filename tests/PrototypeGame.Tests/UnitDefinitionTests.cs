/*
 * Loads the game's unit definitions through its content and checks the values they take from their
 * XML. It also checks that spawned, placed and fired units are copies that leave their definitions
 * unchanged. Finally it checks which elements IntermediateSerializer writes for a default Enemy.
 */
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate;
using Managers;
using UnitLibrary;
using Xunit;

namespace PrototypeGame.Tests
{
    public class UnitDefinitionTests
    {
        [Fact]
        public void DefinitionsLoadThroughTheGamesContentWithTheValuesInTheirXml()
        {
            // closeHelp is false because the definitions are loaded once the first frame has run,
            // and the world need not step.
            using (RunningGame run = new RunningGame(closeHelp: false))
            {
                Enemy enemy = EnemyManager.GetEnemyDefinition("lvl1enemy");
                // The values are compared as boxed objects, so each type must match as well as
                // each value. For example, DScale must be the double 1.0, while the bullet's
                // MoveSpeedCurrent must be the float 20f.
                Assert.Equal(new object[] { 0, 3, "Circle", "lvl1enemy", "lvl1enemy", 1.0, 1.0, 30, 5, 5, 5, 5, 12, 12 },
                    new object[] { enemy.WaypointCounter, enemy.NumberEnemies, enemy.BoundingType, enemy.Name, enemy.TextureAsset,
                        enemy.DScale, enemy.DMoveSpeedCurrent, enemy.HealthCurrent, enemy.AttackDamageCurrent, enemy.AttackDamageMax,
                        enemy.AttackDamageMin, enemy.AttackDamageAvg, enemy.AttackRangeCurrent, enemy.AttackRangeMax });
                // No enemy is called "ogre" (what A asks for): the last one loaded comes back.
                Assert.Equal("lvl4enemy", EnemyManager.GetEnemyDefinition("ogre").Name);

                Tower tower = TowerManager.GetDefinition("lvl1tower");
                Assert.Equal(new object[] { "Circle", "lvl1tower", 1.0, 100, "lvl1bullet", 500 },
                    new object[] { tower.BoundingType, tower.Name, tower.DScale, tower.HealthCurrent, tower.bulletName, tower.shotIntervalMS });

                Bullet bullet = BulletManager.GetBulletDefinition("lvl2bullet");
                Assert.Equal(new object[] { "lvl2bullet", 20f, 10, 125, 1, 0.2, true, 1000.0, 1200 },
                    new object[] { bullet.Name, bullet.MoveSpeedCurrent, bullet.AttackDamageCurrent, bullet.AttackRangeMax,
                        bullet.NumBullets, bullet.ddirectionDiff, bullet.TrackType, bullet.MaxTime, bullet.MaximumMoveDistance });

                Player player = PlayerManager.player.UType;
                Assert.Equal(new object[] { "Box", "Player", "dude", 10f, 100 },
                    new object[] { player.BoundingType, player.Name, player.TextureAsset, player.MoveSpeedCurrent, player.HealthCurrent });
                // The player's texture is actually loaded, at 32 pixels wide.
                Assert.Equal(32, player.Texture.Width);
            }
        }

        [Fact]
        public void SpawnedPlacedAndFiredUnitsAreCopiesThatLeaveTheirDefinitionAlone()
        {
            using (RunningGame run = new RunningGame())
            {
                Enemy enemyDefinition = EnemyManager.GetEnemyDefinition("lvl1enemy");
                EnemyManager.Create(enemyDefinition, new Vector2(400, 300));
                // The instances are changed after spawning, placing and firing, and the
                // definitions' values are checked afterwards.
                EnemyManager.TempEN.Item.UType.HealthCurrent -= 7;
                EnemyManager.TempEN.Item.UType.WaypointCounter = 3;

                Tower towerDefinition = TowerManager.GetDefinition("lvl1tower");
                TowerManager.Create(new Vector2(600, 300), towerDefinition);
                TowerManager.TowerPool.ActiveNodes.Single().Item.UType.timer = 300;

                Bullet bulletDefinition = BulletManager.GetBulletDefinition("lvl2bullet");
                BulletManager.CreateShot(new Vector2(700, 300), Vector2.Zero, bulletDefinition, EnemyManager.TempEN.NodeIndex);
                Bullet shot = BulletManager.BulletPool.ActiveNodes.Single().Item.UType;
                shot.Timer = 50;
                shot.TotalMoveDistance = 40;
                shot.HealthCurrent = 0;

                // The fired shot must be a separate object from the bullet definition passed to
                // CreateShot.
                Assert.NotSame(bulletDefinition, shot);
                // These are the definitions' own values, unchanged: enemy health 30 and waypoint
                // 0, tower timer 0, bullet Timer 0, TotalMoveDistance 0 and HealthCurrent 1.
                Assert.Equal(new object[] { 30, 0, 0.0, 0.0, 0, 1 },
                    new object[] { enemyDefinition.HealthCurrent, enemyDefinition.WaypointCounter, towerDefinition.timer,
                        bulletDefinition.Timer, bulletDefinition.TotalMoveDistance, bulletDefinition.HealthCurrent });
            }
        }

        [Fact]
        public void TheDefaultEnemyProgramWritesHoldsOnlyWhatIsStored()
        {
            StringBuilder xml = new StringBuilder();
            // Serializes a default Enemy with the content pipeline's IntermediateSerializer into a
            // string, with no content file on disk.
            using (XmlWriter writer = XmlWriter.Create(xml))
                IntermediateSerializer.Serialize<Enemy>(writer, new Enemy(), null);

            XElement asset = XDocument.Parse(xml.ToString()).Root.Element("Asset");
            // The sequences are compared in order, so the element order of the written XML is
            // checked too.
            Assert.Equal(new[] { "world", "movable", "health", "attack", "WaypointCounter", "NumberEnemies" },
                asset.Elements().Select(e => e.Name.LocalName));
            Assert.Equal(new[] { "BoundingType", "Name", "TextureAsset", "DScale" },
                asset.Element("world").Elements().Select(e => e.Name.LocalName));
            // The movable group writes only InitMoveSpeed.
            Assert.Equal(new[] { "InitMoveSpeed" }, asset.Element("movable").Elements().Select(e => e.Name.LocalName));
        }
    }
}
