using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace UnitLibrary
{
    /// <summary>
    /// Stored by the pipeline's reflective writer and read back by the reflective reader.
    /// </summary>
    public class Bullet : Unit
    {
        public int NumBullets { get; set; }

        /// <summary>
        /// Angle between the bullets of one spread shot, in radians.
        /// </summary>
        public double ddirectionDiff { get; set; }

        [ContentSerializerIgnore]
        public float fdirectionDiff
        {
            get { return (float)ddirectionDiff; }
        }

        /// <summary>
        /// True for a bullet that tracks its enemy.
        /// </summary>
        public bool TrackType { get; set; }

        /// <summary>
        /// Milliseconds a bullet lives once it is not tracking.
        /// </summary>
        public double MaxTime { get; set; }

        public int MaximumMoveDistance { get; set; }

        #region Run time
        [ContentSerializerIgnore]
        public int TotalMoveDistance { get; set; }

        [ContentSerializerIgnore]
        public double Timer { get; set; }

        [ContentSerializerIgnore]
        public int EnemyIndex { get; set; }

        [ContentSerializerIgnore]
        public bool CurrentlyTracking { get; set; }

        [ContentSerializerIgnore]
        public bool FindNextTarget { get; set; }

        [ContentSerializerIgnore]
        public Vector2 AttackDirection { get; set; }
        #endregion

        /// <summary>
        /// A separate copy of this definition, which replaces the pooled bullet passed in.
        /// </summary>
        public Bullet Clone(Bullet bullet)
        {
            bullet = (Bullet)MemberwiseClone();
            return bullet;
        }
    }
}
