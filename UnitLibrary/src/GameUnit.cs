/*
 * Pairs two values of caller-chosen types U and P with a pool ID and a node ID that are set only
 * by the two-argument constructor; both IDs stay 0 when the parameterless constructor is used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;



namespace UnitLibrary
{
    public class GameUnit<U, P> 
        where U : new() 
        where P : new()
    {
        /// <summary>
        /// For a value type, default(U) is not null, so the field takes that default. For a
        /// reference type it is null, so a new U() is built.
        /// </summary>
        private U _utype = default(U) != null ? default(U) : new U();
        private P _ptype = default(P) != null ? default(P) : new P();
        private int _poolID;
        private int _nodeID;



        #region Constructors
        public GameUnit(int nodeID, int poolID)
        {
            _nodeID =  nodeID;
            _poolID = poolID;
        }

        public GameUnit()
        {

        }
        #endregion       

        #region Getters and Setters
        public U UType
        {
            get { return _utype; }
            set { _utype = value; }
        }

        public P PType
        {
            get { return _ptype; }
            set { _ptype = value; }
        }

        public int PoolID
        {
            get
            {
                return _poolID;
            }
        }
        public int NodeID
        {
            get
            {
                return _nodeID;
            }
        }
        #endregion
    }
}
