/*
 * Holds a unit's attack figures (current, maximum, minimum and average damage, and current,
 * maximum and minimum range) as a mutable struct. Its properties pass values straight to and from
 * private fields with no checks or clamping between them. IUAttack lists the same members for use
 * inside the library, and AttackReader in UnitReader.cs fills the six settable properties from
 * compiled content.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    internal interface IUAttack
    {
        int AttackDamageCurrent { get; set; }
        int AttackDamageMax { get; set; }
        int AttackDamageMin { get; set; }
        int AttackDamageAvg { get; set; }

        int AttackRangeCurrent { get; set; }
        int AttackRangeMax { get; set; }
        int AttackRangeMin { get; }
    }

    /// <summary>
    /// Because Attack is a struct, it is copied on assignment, so setting a property on a copy
    /// leaves the original unchanged.
    /// </summary>
    public struct Attack : IUAttack
    {
        private int _attackDamageCurrent;
        private int _attackDamageMax;
        private int _attackDamageMin;
        private int _attackDamageAvg;

        private int _attackRangeCurrent;
        private int _attackRangeMax;
        private int _attackRangeMin;

        #region Getters/Setters
        public int AttackDamageCurrent
        {
            get
            {
                return _attackDamageCurrent;
            }

            set
            {
                _attackDamageCurrent = value;
            }
        }

        public int AttackDamageMax
        {
            get
            {
                return _attackDamageMax;
            }
            set
            {
                _attackDamageMax = value;
            }
        }

        public int AttackDamageMin
        {
            get
            {
                return _attackDamageMin;
            }
            set
            {
                _attackDamageMin = value;
            }
        }

        public int AttackDamageAvg
        {
            get
            {
                return _attackDamageAvg;
            }
            set
            {
                _attackDamageAvg = value;
            }
        }

        public int AttackRangeCurrent
        {
            get
            {
                return _attackRangeCurrent;
            }

            set
            {
                _attackRangeCurrent = value;
            }
        }

        public int AttackRangeMax
        {
            get
            {
                return _attackRangeMax;
            }
            set
            {
                _attackRangeMax = value;
            }
        }

        /// <summary>
        /// ContentSerializerIgnore keeps the content serializer from writing or reading this
        /// member. With no setter, it keeps its field's starting value, which is zero for an Attack
        /// made by new Attack().
        /// </summary>
        [ContentSerializerIgnore]
        public int AttackRangeMin
        {
            get
            {
                return _attackRangeMin;
            }
        }
        #endregion
    }
}
