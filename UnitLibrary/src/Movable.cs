/*
 * Keeps a unit's movement state: an initial speed, the current speed, a direction, and write-only
 * speed limits. The constructor sets the initial and current speed from one value and sets the
 * limits to 0 and 1000. Calling new Movable() with no arguments leaves every field zero. Setting
 * InitMoveSpeed also resets the current speed.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    internal interface IUMovable
    {
        float MoveSpeedCurrent { get; set; }
        float MoveSpeedMax { set; }
        float MoveSpeedMin { set; }
        float MoveDirection { get; set; }
    }

    public struct Movable : IUMovable
    {
        private double _initMoveSpeed;
        private float _moveDirection;
        private float _moveSpeedCurrent;
        private float _moveSpeedMax;
        private float _moveSpeedMin;


        public Movable(float moveSpeedCurrent)
        {
            this._initMoveSpeed = moveSpeedCurrent;
            this._moveSpeedCurrent = moveSpeedCurrent;
            this._moveDirection = 0;
            this._moveSpeedMin = 0;
            this._moveSpeedMax = 1000;
        }

        public double InitMoveSpeed
        {
            get
            {
                return _initMoveSpeed;
            }

            set
            {
                _initMoveSpeed = value;
                // Narrowing the double to a float can lose precision, so MoveSpeedCurrent may
                // differ slightly from InitMoveSpeed after this assignment.
                _moveSpeedCurrent = (float)value;
            }
        }

        [ContentSerializerIgnore]
        public float MoveSpeedCurrent
        {
            get
            {
                return _moveSpeedCurrent;
            }

            set
            {
                _moveSpeedCurrent = value;
            }
        }

        /// <summary>
        /// Only a setter exists, so the stored limit can be written, but no code outside the struct
        /// can read it back.
        /// </summary>
        [ContentSerializerIgnore]
        public float MoveSpeedMax
        {

            set
            {
                _moveSpeedMax = value;
            }
        }

        [ContentSerializerIgnore]
        public float MoveSpeedMin
        {

            set
            {
                _moveSpeedMin = value;
            }
        }

        [ContentSerializerIgnore]
        public float MoveDirection
        {
            get
            {
                return _moveDirection;
            }

            set
            {
                _moveDirection = value;
            }
        }
    }
}
