using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    public class Tower : Unit
    {
        /// <summary>
        /// Name of the bullet definition this tower fires.
        /// </summary>
        public string bulletName;
        public int shotIntervalMS;

        /// <summary>
        /// Milliseconds since the last shot; run time only.
        /// </summary>
        [ContentSerializerIgnore]
        public double timer;

        /// <summary>
        /// A separate copy, so a placed tower never changes its definition.
        /// </summary>
        public Tower Clone()
        {
            return (Tower)MemberwiseClone();
        }
    }
}
