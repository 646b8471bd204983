/*
 * Manages the towers the player places, as an XNA drawable component backed by a pool of units
 * created with capacity 30, each pairing a Tower record (UType) with a physics object (PType).
 * LoadContent loads four tower definitions, gives every pooled node a sensing ball body and wires
 * its geoms to the shared collision handler. Update places a tower on a new right-click and
 * advances each active tower's shot timer, and Draw renders the active towers. The static Create,
 * RemoveTower and FireOnCollision methods use the static pool, definitions and simulator, so
 * LoadContent must have run before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using PhysicsObjects;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using UnitLibrary;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Collisions;
using PrototypeGame;


namespace Managers
{
    public class TowerManager : Microsoft.Xna.Framework.DrawableGameComponent
    {
        #region Fields

        public static LinkedList<Tower> TowerList;
        /// <summary>
        /// Static so the static methods can reach it; each node holds UType, the tower's game data,
        /// and PType, its physics object.
        /// </summary>
        public static RPool<GameUnit<Tower,GenPhyObj>> TowerPool;
        /// <summary>
        /// Scratch node shared by every Create call; it is overwritten on each placement.
        /// </summary>
        private static RPool<GameUnit<Tower, GenPhyObj>>.Node _tempTPN;
        /// <summary>
        /// Filled once in LoadContent and searched by GetDefinition; Create stores
        /// towerType.Clone(), not the entry itself.
        /// </summary>
        private static LinkedList<Tower> _towerDefList;
        private Tower _tempTower;
        private Texture2D _temptex;
        MouseState _mousePreviousState;
        MouseState _mouseCurrentState;
        KeyboardState _keyboardPreviousState;
        KeyboardState _keyboardCurrentState;
        private Vector2 _mouseLocation;
        private Vector3 _vector3;
        private SpriteBatch sb;        
        private Vector3 _tempVector3_1;
        private Vector3 _tempVector3_2;
        /// <summary>
        /// The geom and body below act as templates passed to LoadasBall for every pooled node.
        /// </summary>
        private static GeomData geom;
        private static Body body;
        private static GraphicsDevice _graphicsDevice;
        private string _currentTower;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game"></param>
        public TowerManager(Game game)
            : base(game)
        {
            sb = new SpriteBatch(game.GraphicsDevice);
            TowerList = new LinkedList<Tower>();
            _tempTower = new Tower();
            _towerDefList = new LinkedList<Tower>();
            _mouseLocation = new Vector2();
            _vector3 = new Vector3();
            _tempVector3_1 = new Vector3();
            _tempVector3_2 = new Vector3();
            _tempVector3_1.Z = 2;
            TowerPool = new RPool<GameUnit<Tower, GenPhyObj>>(30, ContainerTypeID.tower); // For how many towers on map
        }

        /// <summary>
        /// The Initialize method of TowerManager
        /// </summary>
        public override void Initialize()
        {
            
            base.Initialize();
        }
        #endregion

        /// <summary>
        /// The LoadContent Method
        /// </summary>
        protected override void LoadContent()
        {
            StringBuilder sb = new StringBuilder();
            // Runs for i = 1 to 4, loading content\Towers\lvl1tower up to
            // content\Towers\lvl4tower.
            for (int i = 1; i < 5; ++i)
            {
                sb.Append(@"content\Towers\lvl");
                sb.Append(i);
                sb.Append("tower");

                _tempTower = Game.Content.Load<Tower>(sb.ToString());

                sb.Remove(0, sb.Length); //clears sb for next use

                _towerDefList.AddLast(_tempTower);
            }

            _graphicsDevice = GraphicsDevice;

            // Must equal the Name of a loaded definition, or GetDefinition throws on the first
            // right-click.
            _currentTower = "lvl1tower";

            body = new Body();
            geom = new GeomData();

            //The body here will be reused by all the towers
            body.IsStatic = true;
            body.Position = new Vector2(0, 0);
            body.Mass = 1;

            // The template makes the geom a sensor in collision category Cat1 that collides only
            // with Cat1, with zero friction.
            geom.CollidesWith = CollisionCategory.Cat1;
            geom.CollisionCategories = CollisionCategory.Cat1;
            geom.CollisionEnabled = true;
            geom.CollisionGroup = 2;
            geom.ContainerTID = ContainerTypeID.tower;
            geom.FrictionCoefficient = 0;
            geom.IsSensor = true;
            geom.RestitutionCoefficient = 1;


            // Uses AllNodes rather than ActiveNodes, so every pooled tower has its physics set up
            // before Retrieve ever hands it out.
            foreach(RPool<GameUnit<Tower,GenPhyObj>>.Node node in TowerPool.AllNodes)
            {
                //Initially all towers will be of type1
                node.Item.PType.LoadasBall(GraphicsDevice, GameScreens.MainGameScreen.physicsSimulator, body, geom, Color.Yellow, Color.Wheat, 10, 125);

                // Replaces the template's container type and collision group 2 with the pool's own
                // ID, and records the pool index on both geoms.
                node.Item.PType.Geom.ContainerTID = TowerPool.PoolID;
                node.Item.PType.Geom.CollisionGroup = (int)TowerPool.PoolID;
                node.Item.PType.Geom.NodeID = node.NodeIndex;
                node.Item.PType.SensorGeom.NodeID = node.NodeIndex;

                // Mapping collision event to Tower node
                node.Item.PType.SensorGeom.OnCollision += new Geom.CollisionEventHandler(Utility.GenericOnCollision);
                node.Item.PType.Geom.OnCollision += new Geom.CollisionEventHandler(Utility.GenericOnCollision);

            }

            base.LoadContent();
        }


        /// <summary>
        /// The Update Method
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            _mouseCurrentState = Mouse.GetState();
            _keyboardCurrentState = Keyboard.GetState();

            _mouseLocation.X = _mouseCurrentState.X;
            _mouseLocation.Y = _mouseCurrentState.Y;

            // Reacts only to the Released-to-Pressed change, so holding the button down places one
            // tower, not one per frame.
            if ((_mouseCurrentState.RightButton == ButtonState.Pressed) && (_mousePreviousState.RightButton == ButtonState.Released))
            {
                Create(_mouseLocation, GetDefinition(_currentTower));
            }

            // For incrementing time spent since last shot
            foreach(RPool<GameUnit<Tower,GenPhyObj>>.Node node in TowerPool.ActiveNodes)
            {
                // Adds the frame's elapsed milliseconds; FireOnCollision compares this total with
                // shotIntervalMS and resets it after a shot.
                node.Item.UType.timer = node.Item.UType.timer + gameTime.ElapsedGameTime.TotalMilliseconds;
            }

            // Saved so the next frame can detect a fresh button press.
            _mousePreviousState = _mouseCurrentState;
            _keyboardPreviousState = _keyboardCurrentState;

            base.Update(gameTime);
        }

        /// <summary>
        /// The Draw Method
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            sb.Begin();
            // Only retrieved towers are drawn; idle pool nodes stay hidden.
            foreach(RPool<GameUnit<Tower,GenPhyObj>>.Node node in TowerPool.ActiveNodes)
            {
                node.Item.PType.Draw(sb);
            }
            sb.End();

            base.Draw(gameTime);
        }

        #region Public Methods
        // Creates a tower on screen at the clicked location
        /// <summary>
        /// Creates a Tower on screen based on its location and type (as a parameter).
        /// </summary>
        /// <param name="location"></param>
        /// <param name="towerType"></param>
        public static void Create(Vector2 location, Tower towerType)
        {
            // Takes a node from the pool; what happens when all the nodes are in use depends on
            // RPool.Retrieve.
            _tempTPN = TowerPool.Retrieve();
            _tempTPN.Item.UType = towerType.Clone();
            _tempTPN.Item.PType.Body.Position = location;

            // The body and its geom enter the simulation, and the sensor geom joins them only when
            // the physics object reports IsSensing.
            GameScreens.MainGameScreen.physicsSimulator.Add(_tempTPN.Item.PType.Body);
            GameScreens.MainGameScreen.physicsSimulator.Add(_tempTPN.Item.PType.Geom);

            if (_tempTPN.Item.PType.IsSensing == true)
                GameScreens.MainGameScreen.physicsSimulator.Add(_tempTPN.Item.PType.SensorGeom);
        }

        /// <summary>
        /// Linear search by Name in load order; the first match wins, and an unknown name throws.
        /// </summary>
        public static Tower GetDefinition(string towerName)
        {
            foreach(Tower twr in _towerDefList)
            {
                if (twr.Name == towerName)
                    return twr;
            }
            throw new Exception("Tower not found!!!");
        }

        /// <summary>
        /// Remove tower from the game
        /// </summary>
        /// <param name="nodeID"></param>
        public static void RemoveTower(int nodeID)
        {
            // The node goes back to the pool first, and Get then reaches it again by index to pull
            // its body and geoms out of the simulator.
            TowerPool.Return(nodeID);
            GameScreens.MainGameScreen.physicsSimulator.Remove(TowerPool.Get(nodeID).Item.PType.Geom);
            GameScreens.MainGameScreen.physicsSimulator.Remove(TowerPool.Get(nodeID).Item.PType.Body);
            GameScreens.MainGameScreen.physicsSimulator.Remove(TowerPool.Get(nodeID).Item.PType.SensorGeom);
        }

        /// <summary>
        /// Starts the process of fire within the TowerManager - Used by Utility.cs's event-handling function
        /// </summary>
        /// <param name="towerNode"></param>
        /// <param name="enemyNode"></param>
        public static void FireOnCollision(RPool<GameUnit<Tower, GenPhyObj>>.Node towerNode, RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode)
        {
            // A strict comparison: with shotIntervalMS 500 and frames of 16.7 ms, the timer
            // reaches 484.3 after 29 frames and 501 after 30, so the shot fires on the 30th frame.
            if (towerNode.Item.UType.timer > towerNode.Item.UType.shotIntervalMS)
            {
                // The shot starts at the tower's body position and aims at the enemy's. Its bullet
                // definition comes from the tower's bulletName, and the enemy's pool index is
                // passed along.
                BulletManager.CreateShot(towerNode.Item.PType.Body.Position, enemyNode.Item.PType.Body.Position, BulletManager.GetBulletDefinition(TowerPool.Get(towerNode.NodeIndex).Item.UType.bulletName.ToString()), enemyNode.NodeIndex);
                towerNode.Item.UType.timer = 0; // Tower Reset after Shot
            }
        }

        #endregion

    }
}
