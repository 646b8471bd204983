using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Collisions
{
/// <summary>
/// This struct contains all the basic collision information needed for a particular
/// instance of a collision geometry in a Space.
/// </summary>
    public struct GeomData
    {

        /// <param name="CollidesWith> (CollisionCategory type: enumeration of integer bit masks) determines which objects
        /// this geom should collide with. </param>
        public CollisionCategory CollidesWith;

        /// <param name="CollisionCategory"> (CollisionCategory type: enumeration of integer bit masks) defines the category
        /// this geom belongs to. </param>
        public CollisionCategory CollisionCategories;

        /// <param name="CollisionEnabled"> (bool) whether collision testing is to be done for this geom. </param>
        public bool CollisionEnabled;

        /// <param name="CollisionGroup"> (int) allows you to assign geoms to explicit
        /// collision groups, which allow/disallow collisions within a group. </param>
        public int CollisionGroup;


        /// <summary>
        /// GeomData is a struct, so reading it from a collection or property gives a copy; setting
        /// ContainerTID or any other field on that copy leaves the stored instance unchanged unless
        /// the whole struct is written back.
        /// </summary>
        public ContainerTypeID ContainerTID;//geom belongs in this container.

        /// <param name="FrictionCoefficient"> How slippery or sticky this geom is: a cloak would have a low friction
        /// coefficient while a terrain feature (e.g. mud or sand) would have a high one.</param>
        public float FrictionCoefficient;


        /// <param name="isSensor"> Whether this geom is just a collision sensor: if true, will track collisions, but
        /// won't change the resulting velocities of bodies. </param>
        public bool IsSensor;

        /// <param name="RestitutionCoefficient"> How "bouncy" the surface of this geom is. Note that this value
        /// is combined in the standard elastic collision equation with the body's bounciness. </param>
        public float RestitutionCoefficient;

    }// end struct
}
