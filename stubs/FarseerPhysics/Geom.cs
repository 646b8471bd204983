// Stand-in for Farseer Physics 2.x's Geom (see PhysicsSimulator.cs): a circle or an axis-aligned box
// centred on its body.
using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Geom
    {
        public delegate bool CollisionEventHandler(Geom geom1, Geom geom2, ContactList contactList);

        /// <summary>
        /// Called with this geom first for every geom it overlaps during an Update.
        /// </summary>
        public CollisionEventHandler OnCollision;

        private readonly float _radius;
        private readonly Vector2 _halfSize;

        /// <summary>A circle of the given radius.</summary>
        public Geom(Body body, float radius)
        {
            Body = body;
            _radius = radius;
            CollisionEnabled = true;
        }

        /// <summary>A box of the given width and height.</summary>
        public Geom(Body body, float width, float height)
        {
            Body = body;
            _halfSize = new Vector2(width / 2f, height / 2f);
            CollisionEnabled = true;
        }

        public Body Body { get; private set; }
        public int NodeID { get; set; }
        public ContainerTypeID ContainerTID { get; set; }
        public int CollisionGroup { get; set; }
        public CollisionCategory CollidesWith { get; set; }
        public CollisionCategory CollisionCategories { get; set; }
        public bool CollisionEnabled { get; set; }
        public float FrictionCoefficient { get; set; }
        public bool IsSensor { get; set; }
        public float RestitutionCoefficient { get; set; }

        private bool IsCircle
        {
            get { return _radius > 0; }
        }

        internal bool Intersects(Geom other)
        {
            if (IsCircle && other.IsCircle)
                return Vector2.Distance(Body.Position, other.Body.Position) < _radius + other._radius;
            if (IsCircle)
                return other.Intersects(this);
            Vector2 offset = other.Body.Position - Body.Position;
            if (!other.IsCircle)
                return Math.Abs(offset.X) < _halfSize.X + other._halfSize.X
                    && Math.Abs(offset.Y) < _halfSize.Y + other._halfSize.Y;
            // Box against circle: the box's nearest point to the circle's centre.
            Vector2 nearest = Vector2.Clamp(offset, -_halfSize, _halfSize);
            return Vector2.Distance(nearest, offset) < other._radius;
        }
    }

    /// <summary>
    /// Stand-in: handed to every OnCollision handler; no contact points are computed.
    /// </summary>
    public class ContactList
    {
    }

    /// <summary>
    /// Stand-in: carried by geoms and GeomData, not used as a collision filter.
    /// </summary>
    [Flags]
    public enum CollisionCategory
    {
        None = 0,
        Cat1 = 1,
        enemy = 2
    }
}
