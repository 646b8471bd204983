// Stand-in for Farseer Physics 2.x, which no registry serves; a small working replacement with only
// the members the game calls. Update integrates forces and impulses and reports overlapping geoms to
// their OnCollision handlers. There is no contact response: bodies pass through each other, and
// what a collision does is left to the game's handlers. Collision categories are not used as
// filters; pairs are filtered by CollisionEnabled and CollisionGroup only, and two geoms of one
// body never meet.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        private readonly Vector2 _gravity;
        private readonly List<Body> _bodies = new List<Body>();
        private readonly List<Geom> _geoms = new List<Geom>();
        private readonly ContactList _contactList = new ContactList();

        public PhysicsSimulator(Vector2 gravity)
        {
            _gravity = gravity;
        }

        public void Add(Body body)
        {
            if (!_bodies.Contains(body))
                _bodies.Add(body);
        }

        public void Add(Geom geom)
        {
            if (!_geoms.Contains(geom))
                _geoms.Add(geom);
        }

        public void Remove(Body body)
        {
            _bodies.Remove(body);
        }

        public void Remove(Geom geom)
        {
            _geoms.Remove(geom);
        }

        /// <summary>
        /// Steps the world by the given seconds. The lists are copied first, so handlers may add and
        /// remove objects; those changes count from the next Update.
        /// </summary>
        public void Update(float seconds)
        {
            foreach (Body body in _bodies.ToArray())
            {
                if (!body.Enabled || body.IsStatic)
                    continue;
                body.LinearVelocity += (body.Force / body.Mass + _gravity) * seconds;
                body.Position += body.LinearVelocity * seconds;
                body.Force = Vector2.Zero;
            }

            Geom[] geoms = _geoms.ToArray();
            for (int i = 0; i < geoms.Length; i++)
            {
                for (int j = i + 1; j < geoms.Length; j++)
                {
                    Geom a = geoms[i], b = geoms[j];
                    if (!a.CollisionEnabled || !b.CollisionEnabled || !a.Body.Enabled || !b.Body.Enabled)
                        continue;
                    if (a.Body == b.Body || (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup))
                        continue;
                    if (!a.Intersects(b))
                        continue;
                    if (a.OnCollision != null)
                        a.OnCollision(a, b, _contactList);
                    if (b.OnCollision != null)
                        b.OnCollision(b, a, _contactList);
                }
            }
        }
    }
}
