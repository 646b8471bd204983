/*
 * Gives every unit four component fields and a set of flat properties that read and write members
 * of those components, so writers and game code use one name per stat. Each property is marked
 * ContentSerializerIgnore, so reflective serialization stores the components themselves rather
 * than the flat copies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace UnitLibrary
{
    /// <summary>
    /// What every unit shares: its component structs, stored in content, and flat properties that
    /// pass through to them. The structs are fields, so the properties change the unit's own copy.
    /// </summary>
    public class Unit
    {
        /// <summary>
        /// These are public fields, which the reflective serializer picks up. The writers for
        /// Enemy, Player and Tower instead write chosen flat properties one by one.
        /// </summary>
        public World world;
        public Movable movable;
        public Health health;
        public Attack attack;

        #region World
        [ContentSerializerIgnore]
        public string Name
        {
            get { return world.Name; }
            set { world.Name = value; }
        }

        [ContentSerializerIgnore]
        public string BoundingType
        {
            // BoundingType, Name, TextureAsset and DScale, in that order, open every writer's
            // output after Enemy's two counters.
            get { return world.BoundingType; }
            set { world.BoundingType = value; }
        }

        [ContentSerializerIgnore]
        public string TextureAsset
        {
            get { return world.TextureAsset; }
            set { world.TextureAsset = value; }
        }

        [ContentSerializerIgnore]
        public double DScale
        {
            get { return world.DScale; }
            set { world.DScale = value; }
        }

        [ContentSerializerIgnore]
        public Texture2D Texture
        {
            get { return world.Texture; }
            set { world.Texture = value; }
        }

        /// <summary>
        /// No writer here stores Texture, Position or Rotation.
        /// </summary>
        [ContentSerializerIgnore]
        public Vector2 Position
        {
            get { return world.Position; }
            set { world.Position = value; }
        }

        [ContentSerializerIgnore]
        public float Rotation
        {
            get { return world.Rotation; }
            set { world.Rotation = value; }
        }
        #endregion

        #region Movable
        /// <summary>
        /// Set through Movable.InitMoveSpeed, which also resets the current speed.
        /// </summary>
        [ContentSerializerIgnore]
        public double DMoveSpeedCurrent
        {
            // Get and set reach different members: writers store the current speed read here,
            // while assigning a value goes to InitMoveSpeed.
            get { return movable.MoveSpeedCurrent; }
            set { movable.InitMoveSpeed = value; }
        }

        [ContentSerializerIgnore]
        public float MoveSpeedCurrent
        {
            // Sets MoveSpeedCurrent directly, without going through InitMoveSpeed as
            // DMoveSpeedCurrent does.
            get { return movable.MoveSpeedCurrent; }
            set { movable.MoveSpeedCurrent = value; }
        }

        [ContentSerializerIgnore]
        public float MoveDirection
        {
            get { return movable.MoveDirection; }
            set { movable.MoveDirection = value; }
        }
        #endregion

        #region Health and Attack
        [ContentSerializerIgnore]
        public int HealthCurrent
        {
            // Health is the one stat that all three writers store.
            get { return health.HealthCurrent; }
            set { health.HealthCurrent = value; }
        }

        [ContentSerializerIgnore]
        public int AttackDamageCurrent
        {
            // EnemyWriter is the only writer here that stores the attack values; PlayerWriter and
            // TowerWriter skip all six.
            get { return attack.AttackDamageCurrent; }
            set { attack.AttackDamageCurrent = value; }
        }

        [ContentSerializerIgnore]
        public int AttackDamageMax
        {
            get { return attack.AttackDamageMax; }
            set { attack.AttackDamageMax = value; }
        }

        [ContentSerializerIgnore]
        public int AttackDamageMin
        {
            get { return attack.AttackDamageMin; }
            set { attack.AttackDamageMin = value; }
        }

        [ContentSerializerIgnore]
        public int AttackDamageAvg
        {
            get { return attack.AttackDamageAvg; }
            set { attack.AttackDamageAvg = value; }
        }

        [ContentSerializerIgnore]
        public int AttackRangeCurrent
        {
            get { return attack.AttackRangeCurrent; }
            set { attack.AttackRangeCurrent = value; }
        }

        [ContentSerializerIgnore]
        public int AttackRangeMax
        {
            get { return attack.AttackRangeMax; }
            set { attack.AttackRangeMax = value; }
        }
        #endregion
    }
}
