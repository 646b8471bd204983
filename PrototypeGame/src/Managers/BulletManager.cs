/*
 * Manages a pool of physics-driven bullets kept in static members, so the static shot and
 * collision methods share it with the instance's Update and Draw. LoadContent loads four bullet
 * definitions, creates the pool and builds a disabled ball body for every node. CreateShot takes
 * nodes from the pool, copies a definition into each, aims it at an enemy and adds it to
 * MainGameScreen's physics simulator. Each Update checks every active bullet against the screen
 * edges, moves it and ages it, handing finished bullets to MainGameScreen for disposal.
 * LoadContent must run before any static method, because it creates BulletPool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using PhysicsObjects;
using UnitLibrary;
using GameScreens;
using PrototypeGame;

namespace Managers
{
    public class BulletManager : DrawableGameComponent
    {
        #region Constants

        /// <summary>
        /// Node count passed to the RPool constructor in LoadContent.
        /// </summary>
        private const Int32 _initNumBullets = 1000;
        #endregion
        #region Fields

        private static LinkedList<GameUnit<Bullet, GenPhyObj>> _bulletList;

        private Random _rnd;
        //a temporary bullet for storing the definition of a bullet with the name
        private static Bullet _tempB;
        /// <summary>
        /// Scratch node shared by the static methods; each use overwrites it, so it holds nothing
        /// between calls.
        /// </summary>
        private static RPool<GameUnit<Bullet, GenPhyObj>>.Node _tempBN;
        /// <summary>
        /// Definitions loaded in LoadContent, in load order, and searched by name in
        /// GetBulletDefinition.
        /// </summary>
        public static LinkedList<Bullet> _bulletDefList;
        /// <summary>
        /// Stays null until LoadContent runs, so CreateShot, OnCollision and RemoveBullet cannot be
        /// used before then.
        /// </summary>
        public static RPool<GameUnit<Bullet, GenPhyObj>> BulletPool;
        private static LinkedList<Texture2D> _texDefList;
        //spritebatch for drawing the bullets
        private SpriteBatch _sb;
        private MouseState _mousePreviousState;
        private MouseState _mouseCurrentState;
        //contentmanager for loading b4 the game starts
        private ContentManager _contentManager;
        /// <summary>
        /// The list the SetDirection overloads walk, rewriting each entry's Rotation or
        /// AttackDirection in place.
        /// </summary>
        private static LinkedList<Bullet> _tempShotList;
        private GenPhyObjType _objectType;
        private Stack<int> _tempStack;
        /// <summary>
        /// Scratch vectors for the Vector2 SetDirection overload: _dirDiff is the step, _dirTemp
        /// the running offset.
        /// </summary>
        private static Vector2 _dirTemp;
        private static Vector2 _dirDiff;
        #endregion

        #region Constructor

        /// <summary>
        /// Only allocates collections and the SpriteBatch, so game.GraphicsDevice must already
        /// exist; content and the pool are created later in LoadContent.
        /// </summary>
        public BulletManager(Game game)
            : base(game)
        {
            _bulletList = new LinkedList<GameUnit<Bullet, GenPhyObj>>();
            _tempShotList = new LinkedList<Bullet>();
            _sb = new SpriteBatch(game.GraphicsDevice);
            _rnd = new Random();
            _tempB = new Bullet();
            _bulletDefList = new LinkedList<Bullet>();
            _texDefList = new LinkedList<Texture2D>();
            _dirTemp = new Vector2();
            _dirDiff = new Vector2();
            _contentManager = new ContentManager(game.Services);
        }
        #endregion

        #region Initialization
        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void LoadContent()
        {
            // Builds each asset name, so i = 1 gives "content\\Bullets\\lvl1bullet"; the loop
            // loads levels 1 to 4.
            StringBuilder sb = new StringBuilder();
            for (Int32 i = 1; i < 5; i++)
            {
                sb.Append("content\\Bullets\\lvl");
                sb.Append(i);
                sb.Append("bullet");
                _tempB = Game.Content.Load<Bullet>(sb.ToString());
                // Clears the builder so the next level's name is not appended to this one.
                sb.Remove(0, sb.Length);
                _bulletDefList.AddLast(_tempB);
            }
            // Created after the definitions; every pooled bullet is built below from one shared
            // Body and GeomData setup.
            BulletPool = new RPool<GameUnit<Bullet, GenPhyObj>>(_initNumBullets, ContainerTypeID.BULLET);
            Body body1 = new Body();
            GeomData geomdata1 = new GeomData();
            body1.IsStatic = false;
            body1.Position = new Vector2(0f, 0f);
            body1.Mass = 15.0f;

            // Bullets belong to and collide with Cat1 only, so contacts with other categories
            // never reach OnCollision.
            geomdata1.CollidesWith = CollisionCategory.Cat1;
            geomdata1.CollisionCategories = CollisionCategory.Cat1;
            geomdata1.CollisionEnabled = true;
            geomdata1.CollisionGroup = 0;
            geomdata1.ContainerTID = ContainerTypeID.BULLET;
            geomdata1.FrictionCoefficient = 0.5f;
            geomdata1.IsSensor = false;
            // A restitution of 1.0 makes bounces lose no speed in the Farseer solver.
            geomdata1.RestitutionCoefficient = 1.0f;

            // AllNodes includes inactive nodes, so every node gets its physics shape once, here,
            // and is reused afterwards.
            foreach (RPool<GameUnit<Bullet, GenPhyObj>>.Node bulletNode in BulletPool.AllNodes)
            {
                bulletNode.Item.PType.LoadasBall(GraphicsDevice, GameScreens.MainGameScreen.physicsSimulator, body1, geomdata1, Color.Black, Color.Wheat, 12, 15);
                // Tagging the geom with the pool ID and its node index is what lets OnCollision
                // map geom1 back to its bullet via BulletPool.Get(geom1.NodeID).
                bulletNode.Item.PType.Geom.ContainerTID = BulletPool.PoolID;
                bulletNode.Item.PType.Geom.NodeID = bulletNode.NodeIndex;
                bulletNode.Item.PType.Geom.OnCollision += new Geom.CollisionEventHandler(Utility.GenericOnCollision);
                // Left disabled until CreateShot enables the body and adds it to the simulator.
                bulletNode.Item.PType.Geom.Body.Enabled = false;
            }
            base.LoadContent();
        }
        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            _mouseCurrentState = Mouse.GetState();
            // DeleteOffScreen runs before Move, so a bullet outside the screen is handed for
            // disposal before its movement for this frame.
            foreach (RPool<GameUnit<Bullet, GenPhyObj>>.Node bulletNode in BulletPool.ActiveNodes)
            {
                DeleteOffScreen(bulletNode);
                Move(bulletNode);
                // A tracking bullet ages only after it has lost its target; one that is not of
                // tracking type ages every frame.
                if (bulletNode.Item.UType.TrackType)
                {
                    if (!bulletNode.Item.UType.CurrentlyTracking)
                    {
                        bulletNode.Item.UType.Timer += gameTime.ElapsedGameTime.TotalMilliseconds;
                        // The comparison is strict: with MaxTime 100 and 20 ms frames, Timer
                        // reaches 100 after five frames and the bullet is disposed on the sixth.
                        if (bulletNode.Item.UType.Timer > bulletNode.Item.UType.MaxTime)
                            GameScreens.MainGameScreen.DisposeBullet(bulletNode.NodeIndex); }
                }else
                {
                    bulletNode.Item.UType.Timer += gameTime.ElapsedGameTime.TotalMilliseconds;
                    if (bulletNode.Item.UType.Timer > bulletNode.Item.UType.MaxTime)
                        GameScreens.MainGameScreen.DisposeBullet(bulletNode.NodeIndex);
                }
            }
            _mousePreviousState = _mouseCurrentState;
            //setting its mouseprevious state

            base.Update(gameTime);
        }

        /// <summary>
        /// Treats geom1 as the bullet and branches on what geom2 belongs to; the returned bool
        /// tells the Farseer simulator whether to keep the contact.
        /// </summary>
        internal static bool OnCollision(Geom geom1, Geom geom2, ContactList contactList)
        {
            switch (geom2.ContainerTID)
            {
                case ContainerTypeID.PLACEMENT:
                    _tempBN = BulletPool.Get(geom1.NodeID);
                    // Flipping the sign reverses the push Move applies along -AttackDirection, so
                    // the bullet heads back the way it came; SetItemValue stores the changed node.
                    _tempBN.Item.PType.AttackDirection = -_tempBN.Item.PType.AttackDirection;
                    BulletPool.SetItemValue(_tempBN);
                    return true;
                // Bullets, tower projectiles and ground pass through: returning false drops the
                // contact.
                case ContainerTypeID.BULLET:
                    return false;
                case ContainerTypeID.ENEMY:
                    EnemyManager.TempEN = EnemyManager.EnemyPool.Get(geom2.NodeID);
                    // The damage is read before the next line disposes the bullet; for example,
                    // health 10 and damage 4 leave 6, then 2, and the third hit reaches -2 and
                    // disposes the enemy.
                    EnemyManager.TempEN.Item.UType.HealthCurrent -= BulletPool.Get(geom1.NodeID).Item.UType.AttackDamageCurrent;
                    GameScreens.MainGameScreen.DisposeBulletB(geom1.NodeID);
                    if (EnemyManager.TempEN.Item.UType.HealthCurrent <= 0)
                    {
                        GameScreens.MainGameScreen.DisposeEnemy(geom2.NodeID);
                        return false;
                    }
                    // Scaling by 0f makes this force zero, so the hit does not change the enemy's
                    // motion.
                    EnemyManager.TempEN.Item.PType.Body.ApplyForce((EnemyManager.GetWaypoint(
                        EnemyManager.TempEN.Item.UType.WaypointCounter) - 
                        EnemyManager.TempEN.Item.PType.Body.Position ) * 0f);
                    // Writes the enemy node back so the lowered health is kept in the pool.
                    EnemyManager.EnemyPool.SetItemValue(EnemyManager.TempEN);
                    return true;
                case ContainerTypeID.TOWERPROJ:
                    return false;
                case ContainerTypeID.GROUND:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Body, geom and any sensor geom are taken out of the simulator before the node is
        /// returned, because the pool may hand that node index straight to a new shot.
        /// </summary>
        public static void RemoveBullet(Int32 nodeID)
        {

            GameScreens.MainGameScreen.physicsSimulator.Remove(BulletPool.Get(nodeID).Item.PType.Body);
            GameScreens.MainGameScreen.physicsSimulator.Remove(BulletPool.Get(nodeID).Item.PType.Geom);
            // The sensor geom is removed only when IsSensing, matching CreateShot, which adds it
            // only then.
            if (BulletPool.Get(nodeID).Item.PType.IsSensing)
                GameScreens.MainGameScreen.physicsSimulator.Remove(BulletPool.Get(nodeID).Item.PType.SensorGeom);

            BulletPool.Return(nodeID);
        }

        #endregion

        #region Draw

        ///<summary>
        ///draws everything associated with the bullets
        ///</summary>
        public override void Draw(GameTime gameTime)
        {
            //beginning the spritebatch
            _sb.Begin();
            //loop for drawing the bullets
                foreach (RPool<GameUnit<Bullet, GenPhyObj>>.Node bulletNode in BulletPool.ActiveNodes)
                {
                    // Only active nodes are drawn, each into the shared batch between Begin and
                    // End.
                    bulletNode.Item.PType.Draw(_sb);
                }
            //ends the spritebatch
            _sb.End();

            base.Draw(gameTime);
        }
        #endregion

        #region TowerShot Methods

        /// <summary>
        /// Fires bulletType.NumBullets bullets, none when it is zero; enemyIndex must name a node
        /// in EnemyManager.EnemyPool, since its position is read for every bullet.
        /// </summary>
        public static void CreateShot(Vector2 startLocation, Vector2 endLocation, Bullet bulletType, int enemyIndex)
        {
            for (int i = 0; i < bulletType.NumBullets; i++)
            {
                _tempBN = BulletPool.Retrieve();

                // Copies the definition into the node's existing unit so each pooled bullet
                // carries the chosen type's stats.
                _tempBN.Item.UType =  bulletType.Clone( _tempBN.Item.UType);
                // Clears velocity and forces left over from the node's previous use before it is
                // placed.
                _tempBN.Item.PType.Body.ResetDynamics();
                _tempBN.Item.PType.Body.Position = startLocation;
                if (_tempBN.Item.UType.TrackType)
                {
                    _tempBN.Item.UType.EnemyIndex = enemyIndex;
                    _tempBN.Item.UType.CurrentlyTracking = true;
                }

                _tempBN.Item.PType.Geom.Body.Enabled = true;
                _tempBN.Item.PType.Geom.NodeID = _tempBN.NodeIndex;
                // Points from the enemy to the start, because Move pushes along the negative:
                // start (100,100) and enemy (160,180) give (-60,-80), and the push becomes (60,80)
                // times speed and mass. The vector is not normalised, so distance scales the
                // force, and every bullet in the loop gets the same direction.
                _tempBN.Item.PType.AttackDirection = (_tempBN.Item.PType.Body.Position - EnemyManager.EnemyPool.Get(enemyIndex).Item.PType.Body.Position);
                // Geom, body and any sensor geom are added here and taken out again in
                // RemoveBullet.
                GameScreens.MainGameScreen.physicsSimulator.Add(_tempBN.Item.PType.Geom);
                GameScreens.MainGameScreen.physicsSimulator.Add(_tempBN.Item.PType.Body);
                if (_tempBN.Item.PType.IsSensing)
                    GameScreens.MainGameScreen.physicsSimulator.Add(_tempBN.Item.PType.SensorGeom);
                
            }

        }
        /// <summary>
        /// Fans the rotations in _tempShotList around attackDirection in steps of fdirectionDiff,
        /// writing each result back to its entry.
        /// </summary>
        private static void SetDirection(Single attackDirection, Bullet bullet)
        {
            Int32 numBullets = bullet.NumBullets;
            Single directionDiff = bullet.fdirectionDiff, temp = directionDiff;
            Boolean gtzero = true, parity = true, firstTime = true;
            Int32 halfMark = numBullets / 2, multiple = 0;
            if (numBullets % 2 > 0)
                parity = false;

            foreach (Bullet spreadBullet in _tempShotList)
            {
                _tempB.Rotation = spreadBullet.Rotation;

                // Even counts: with 4 bullets and a step of 10, the first two get
                // attackDirection+5 and +15. At halfMark the offset restarts at half a step, and
                // each later bullet sits one step lower than the one before.
                if (parity)
                {
                    if (gtzero)
                    {
                        if (firstTime)
                        {
                            temp = directionDiff / 2;
                            _tempB.Rotation = attackDirection + temp;
                            temp += directionDiff;
                            multiple++;
                            firstTime = false;
                        }
                        else
                        {
                            _tempB.Rotation = attackDirection + temp;
                            temp += directionDiff;
                            multiple++;
                        }
                        if (multiple == halfMark)
                        {
                            gtzero = false;
                            firstTime = true;
                            temp = directionDiff;
                        }
                    }
                    else
                    {
                        if (firstTime)
                        {
                            temp = directionDiff / 2;
                            _tempB.Rotation = attackDirection + temp;
                            temp -= directionDiff;
                            firstTime = false;
                        }
                        else
                        {
                            _tempB.Rotation = attackDirection + temp;
                            temp -= directionDiff;
                        }
                    }
                }
                else
                {
                    // Odd counts start one full step out and climb by a step until halfMark
                    // bullets are placed, then restart at one step and decrease. firstTime is
                    // never cleared in this branch, and its value is always overwritten by the
                    // lines below.
                    if (firstTime)
                    {
                        _tempB.Rotation = attackDirection;
                    }
                    if (gtzero)
                    {
                        _tempB.Rotation = attackDirection + temp;
                        temp += directionDiff;
                        multiple++;
                        if (multiple == halfMark)
                        {
                            gtzero = false;
                            temp = directionDiff;
                        }
                    }
                    else
                    {
                        _tempB.Rotation = attackDirection + temp;
                        temp -= directionDiff;
                    }
                }
                spreadBullet.Rotation = _tempB.Rotation;
            }
        }
        /// <summary>
        /// Same stepping as the float overload, but the step is the unit vector at angle
        /// ddirectionDiff added to the direction vector; a ddirectionDiff of 0 gives a step of
        /// (1,0).
        /// </summary>
        private static void SetDirection(Vector2 attackDirection, Bullet bullet)
        {
            _dirDiff.X = (Single)Math.Cos(bullet.ddirectionDiff);
            _dirDiff.Y = (Single)Math.Sin(bullet.ddirectionDiff);
            Int32 numBullets = bullet.NumBullets;
            // Sets the starting offset for odd counts to one full step; even counts replace it
            // with half a step on their first pass.
            _dirTemp = _dirDiff;
            Boolean gtzero = true, parity = true, firstTime = true;
            Int32 halfMark = numBullets / 2, multiple = 0;
            if (numBullets % 2 > 0)
                parity = false;

            foreach (Bullet spreadBullet in _tempShotList)
            {
                _tempB.AttackDirection = spreadBullet.AttackDirection;

                if (parity)
                {
                    if (gtzero)
                    {
                        if (firstTime)
                        {
                            _dirTemp = _dirDiff / 2;
                            _tempB.AttackDirection = attackDirection + _dirTemp;
                            _dirTemp += _dirDiff;
                            multiple++;
                            firstTime = false;
                        }
                        else
                        {
                            _tempB.AttackDirection = attackDirection + _dirTemp;
                            _dirTemp += _dirDiff;
                            multiple++;
                        }
                        if (multiple == halfMark)
                        {
                            gtzero = false;
                            firstTime = true;
                            _dirTemp = _dirDiff;
                        }
                    }
                    else
                    {
                        if (firstTime)
                        {
                            _dirTemp = _dirDiff / 2;
                            _tempB.AttackDirection = attackDirection + _dirTemp;
                            _dirTemp -= _dirDiff;
                            firstTime = false;
                        }
                        else
                        {
                            _tempB.AttackDirection = attackDirection + _dirTemp;
                            _dirTemp -= _dirDiff;
                        }
                    }
                }
                else
                {
                    if (firstTime)
                    {
                        _tempB.AttackDirection = attackDirection;
                    }
                    if (gtzero)
                    {
                        _tempB.AttackDirection = attackDirection + _dirTemp;
                        _dirTemp += _dirDiff;
                        multiple++;
                        if (multiple == halfMark)
                        {
                            gtzero = false;
                            _dirTemp = _dirDiff;
                        }
                    }
                    else
                    {
                        _tempB.AttackDirection = attackDirection + _dirTemp;
                        _dirTemp -= _dirDiff;
                    }
                }
                spreadBullet.AttackDirection = _tempB.AttackDirection;
            }
        }


        private void Move(RPool<GameUnit<Bullet, GenPhyObj>>.Node bulletNode)
        {
            if (bulletNode.Item.UType.TrackType)
            {
                if (bulletNode.Item.UType.CurrentlyTracking)
                {
                    // Only while the target node is still active; otherwise the bullet drops
                    // tracking below and starts ageing in Update.
                    if (EnemyManager.EnemyPool.Active(bulletNode.Item.UType.EnemyIndex))
                    {
                        // Farther than 75 units the bullet is pushed with a force proportional to
                        // the distance; closer, its position is set directly each frame.
                        if (Vector2.Distance(bulletNode.Item.PType.Body.Position, EnemyManager.EnemyPool.Get(bulletNode.Item.UType.EnemyIndex).Item.PType.Body.Position) > 75f)
                        {
                            bulletNode.Item.PType.Body.ApplyForce(
                                ((EnemyManager.EnemyPool.Get(bulletNode.Item.UType.EnemyIndex).Item.PType.Body.Position -
                                bulletNode.Item.PType.Body.Position) * bulletNode.Item.UType.MoveSpeedCurrent *
                                bulletNode.Item.PType.Body.Mass));
                        }
                        else
                        {
                            bulletNode.Item.PType.Body.Position = Utility.calculateNewPosition(bulletNode.Item.PType.Body.Position,
                                bulletNode.Item.UType.MoveSpeedCurrent,
                                Utility.calculateDirection(bulletNode.Item.PType.Body.Position,
                                EnemyManager.EnemyPool.Get(bulletNode.Item.UType.EnemyIndex).Item.PType.Body.Position));
                        }
                    }
                    else
                    {
                        // Flags the bullet for retargeting; until CurrentlyTracking is set again
                        // it gets no force here and only accumulates distance.
                        bulletNode.Item.UType.FindNextTarget = true;
                        bulletNode.Item.UType.CurrentlyTracking = false;
                    }
                }
                else
                {
                    bulletNode.Item.UType.TotalMoveDistance += (Int32)bulletNode.Item.UType.MoveSpeedCurrent;
                }
            }
            else
            {
                bulletNode.Item.PType.Body.ApplyForce( - bulletNode.Item.PType.AttackDirection * bulletNode.Item.UType.MoveSpeedCurrent * bulletNode.Item.PType.Body.Mass);
                // Speed is truncated before adding, so a speed of 2.7 adds 2 per frame.
                bulletNode.Item.UType.TotalMoveDistance += (Int32)bulletNode.Item.UType.MoveSpeedCurrent;
            }
            // Applies in every branch, but a bullet that is currently tracking adds no distance.
            // With a maximum of 100 and 2 per frame, the total is 100 after 50 frames and the
            // bullet goes on frame 51.
            if (bulletNode.Item.UType.MaximumMoveDistance < bulletNode.Item.UType.TotalMoveDistance)
                GameScreens.MainGameScreen.DisposeBulletB(bulletNode.NodeIndex);
        }
        private void DeleteOffScreen(RPool<GameUnit<Bullet, GenPhyObj>>.Node bulletNode)
        {
            // The bounds are the device's display-mode size; comparisons are strict, so a bullet
            // exactly on an edge such as X = 0 is kept.
            if (bulletNode.Item.PType.Position.X < 0 || 
                bulletNode.Item.PType.Position.Y < 0 || 
                bulletNode.Item.PType.Position.X > Game.GraphicsDevice.DisplayMode.Width || 
                bulletNode.Item.PType.Position.Y > Game.GraphicsDevice.DisplayMode.Height)
            {
                GameScreens.MainGameScreen.DisposeBullet(bulletNode.NodeIndex);
            }
        }
        #endregion

        #region Small Helper Methods
        /// <summary>
        /// Linear, ordinal and case-sensitive search that returns the first stored definition with
        /// that name. It returns the stored instance itself, not a copy, and throws when no name
        /// matches.
        /// </summary>
        public static Bullet GetBulletDefinition(String bulletName)
        {
            foreach (Bullet spreadBullet in _bulletDefList)
            {
                if (bulletName == spreadBullet.Name)
                {
                    return spreadBullet;
                }
            }
            throw new Exception("Bullet definition not found");
        }


        #endregion

    }

}
