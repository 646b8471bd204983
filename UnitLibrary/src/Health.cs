/*
 * Stores a unit's maximum, current and minimum health as a struct with pass-through properties and
 * no clamping. HealthCurrent is the only member without ContentSerializerIgnore, so it alone takes
 * part in content serialization. HealthMin has no setter and keeps its field's starting value.
 */
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    internal interface IUHealth
    {
        int HealthMax { get; set; }
        int HealthCurrent { get; set; }
        int HealthMin { get; }
    }

    public struct Health : IUHealth
    {
        private int _healthMax;
        private int _healthCurrent;
        private int _healthMin;

        #region getters/setters
        [ContentSerializerIgnore]
        public int HealthMax
        {
            get
            {
                return _healthMax;
            }

            set
            {
                _healthMax = value;
            }
        }

        public int HealthCurrent
        {
            get
            {
                return _healthCurrent;
            }

            set
            {
                _healthCurrent = value;
            }
        }

        [ContentSerializerIgnore]
        public int HealthMin
        {
            get
            {
                return _healthMin;
            }
        }
        #endregion
    }
}
