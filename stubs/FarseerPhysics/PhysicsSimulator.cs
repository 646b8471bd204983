// Stand-in for Farseer Physics 2.x, which no registry serves; a small working replacement with only
// the members the game calls. Update integrates forces and impulses, in steps short enough that fast
// bodies do not pass through what they meet, and reports overlapping geoms to their OnCollision
// handlers, each pair at most once an Update (at the first step where they overlap). Unless a geom
// of the pair is a sensor or a handler returned false, the two are then pushed apart, in that step
// and in the Update's later steps, and their approach is reversed, scaled by restitution (no
// rotation, no friction).
// Collision categories are not used as filters; pairs are filtered by CollisionEnabled and
// CollisionGroup only, and two geoms of one body never meet.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    public class PhysicsSimulator
    {
        /// <summary>
        /// Less than the smallest reach between two geoms the game uses (an enemy's 6 and a wall's
        /// 12.5 half thickness), so a step cannot carry a body past the middle of what it meets.
        /// </summary>
        private const float MaxStepDistance = 8;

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
        /// Steps the world by the given seconds, in as many equal steps as keep every body within
        /// MaxStepDistance a step, so fast bodies meet what lies in their way. The lists are copied
        /// first, so handlers may add and remove objects; those changes count from the next Update.
        /// </summary>
        public void Update(float seconds)
        {
            Body[] bodies = _bodies.FindAll(body => body.Enabled && !body.IsStatic).ToArray();
            Geom[] geoms = _geoms.ToArray();
            float furthest = 0;
            foreach (Body body in bodies)
                furthest = Math.Max(furthest, (body.LinearVelocity + (body.Force / body.Mass + _gravity) * seconds).Length() * seconds);
            int steps = Math.Max(1, (int)Math.Ceiling(furthest / MaxStepDistance));
            Dictionary<Tuple<Geom, Geom>, bool> reported = new Dictionary<Tuple<Geom, Geom>, bool>();
            for (int step = 0; step < steps; step++)
            {
                foreach (Body body in bodies)
                {
                    body.LinearVelocity += (body.Force / body.Mass + _gravity) * seconds / steps;
                    body.Position += body.LinearVelocity * seconds / steps;
                }
                Collide(geoms, reported);
            }
            foreach (Body body in bodies)
                body.Force = Vector2.Zero;
        }

        /// <summary>
        /// Meets the overlapping pairs. A pair already reported this Update is not reported again;
        /// it is pushed apart, or not, as its report decided.
        /// </summary>
        private void Collide(Geom[] geoms, Dictionary<Tuple<Geom, Geom>, bool> reported)
        {
            for (int i = 0; i < geoms.Length; i++)
            {
                for (int j = i + 1; j < geoms.Length; j++)
                {
                    Geom a = geoms[i], b = geoms[j];
                    if (!a.CollisionEnabled || !b.CollisionEnabled || !a.Body.Enabled || !b.Body.Enabled)
                        continue;
                    if (a.Body == b.Body || (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup))
                        continue;
                    Vector2 normal;
                    float depth;
                    if (!a.Intersects(b, out normal, out depth))
                        continue;
                    Tuple<Geom, Geom> pair = Tuple.Create(a, b);
                    bool respond;
                    if (!reported.TryGetValue(pair, out respond))
                    {
                        respond = !a.IsSensor && !b.IsSensor;
                        if (a.OnCollision != null)
                            respond &= a.OnCollision(a, b, _contactList);
                        if (b.OnCollision != null)
                            respond &= b.OnCollision(b, a, _contactList);
                        reported[pair] = respond;
                    }
                    if (respond)
                        Respond(a.Body, b.Body, normal, depth, Math.Max(a.RestitutionCoefficient, b.RestitutionCoefficient));
                }
            }
        }

        /// <summary>
        /// Parts the bodies along the normal (from a towards b) by the depth, and reverses their
        /// approach along it scaled by restitution; each by its inverse mass, so static bodies stay.
        /// </summary>
        private static void Respond(Body a, Body b, Vector2 normal, float depth, float restitution)
        {
            float inverseA = a.IsStatic ? 0 : 1 / a.Mass;
            float inverseB = b.IsStatic ? 0 : 1 / b.Mass;
            if (inverseA + inverseB == 0)
                return;
            a.Position -= normal * depth * inverseA / (inverseA + inverseB);
            b.Position += normal * depth * inverseB / (inverseA + inverseB);
            float approach = Vector2.Dot(b.LinearVelocity - a.LinearVelocity, normal);
            if (approach >= 0)
                return;
            Vector2 impulse = normal * (-(1 + restitution) * approach / (inverseA + inverseB));
            a.LinearVelocity -= impulse * inverseA;
            b.LinearVelocity += impulse * inverseB;
        }
    }
}
