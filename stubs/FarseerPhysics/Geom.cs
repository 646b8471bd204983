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

        /// <summary>
        /// Whether the two overlap, and if so the unit normal from this geom towards the other and
        /// how far they overlap along it.
        /// </summary>
        internal bool Intersects(Geom other, out Vector2 normal, out float depth)
        {
            Vector2 offset = other.Body.Position - Body.Position;
            if (IsCircle && other.IsCircle)
            {
                float distance = offset.Length();
                normal = distance > 0 ? offset / distance : Vector2.UnitX;
                depth = _radius + other._radius - distance;
                return depth > 0;
            }
            if (IsCircle)
            {
                bool overlaps = other.Intersects(this, out normal, out depth);
                normal = -normal;
                return overlaps;
            }
            if (!other.IsCircle)
                return NearestSide(offset, _halfSize + other._halfSize, out normal, out depth);
            // Box against circle: the box's nearest point to the circle's centre.
            Vector2 nearest = Vector2.Clamp(offset, -_halfSize, _halfSize);
            if (nearest == offset)
                return NearestSide(offset, _halfSize + new Vector2(other._radius), out normal, out depth);
            float gap = Vector2.Distance(nearest, offset);
            normal = (offset - nearest) / gap;
            depth = other._radius - gap;
            return depth > 0;
        }

        /// <summary>
        /// Two boxes, or a circle whose centre is in a box, whose centres may be reach apart on each
        /// axis: they part along the axis where they overlap least.
        /// </summary>
        private static bool NearestSide(Vector2 offset, Vector2 reach, out Vector2 normal, out float depth)
        {
            Vector2 overlap = reach - new Vector2(Math.Abs(offset.X), Math.Abs(offset.Y));
            if (overlap.X < overlap.Y)
            {
                normal = new Vector2(offset.X < 0 ? -1 : 1, 0);
                depth = overlap.X;
            }
            else
            {
                normal = new Vector2(0, offset.Y < 0 ? -1 : 1);
                depth = overlap.Y;
            }
            return depth > 0;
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
