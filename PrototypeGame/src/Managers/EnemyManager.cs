/*
 * Runs a fixed pool of up to 1000 enemy units, each pairing an Enemy definition with a ball-shaped
 * physics object, and steers them through five random waypoints. LoadContent loads four enemy
 * definitions, picks the waypoints, builds a physics ball for every pool node and loads a screen
 * border. It must run before Update, Draw or Create, which all read the pool and waypoints. Each
 * Update spawns a group at the mouse on a fresh press of A. It then pushes every active enemy
 * toward its waypoint, disposes any enemy near the viewport edge, and re-aims an enemy once it
 * gets close to its waypoint. The pool, waypoints and definitions are static, so Create,
 * GetEnemyDefinition and RemoveEnemy can be called without an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using UnitLibrary;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics;
using PrototypeGame;
using PhysicsObjects;
using GameObjects;
using System.Text;

namespace Managers
{
    public class EnemyManager : DrawableGameComponent
    {
        public static RPool<GameUnit<Enemy, GenPhyObj>> EnemyPool;
        /// <summary>
        /// Holds the node most recently taken by Create.
        /// </summary>
        public static RPool<GameUnit<Enemy, GenPhyObj>>.Node TempEN;
        /// <summary>
        /// After LoadContent this holds the last definition loaded (the lvl4enemy asset), and
        /// GetEnemyDefinition falls back to it.
        /// </summary>
        static Enemy _tempEnemyDef;

        const int _maxEnemies = 1000;
        const int _maxWaypoints = 5;

        static LinkedList<Enemy> _enemyDefList;
        LinkedList<Texture2D> _texDefList;

        SpriteBatch _sb;
        MouseState _mousePreviousState;
        MouseState _mouseCurrentState;

        KeyboardState _keyPreviousState;
        KeyboardState _keyCurrentState;

        LinkedList<Enemy> _tempEnemyList;

        Vector2 _mouseLocation;
        /// <summary>
        /// Filled in LoadContent, so it is null until then. Each X is in 50..799 and each Y in
        /// 50..599, because Random.Next excludes its upper bound.
        /// </summary>
        static Vector2 [] _waypoints;

        Rectangle _tempDrawRect;
        /// <summary>
        /// Shared scratch vector, written by both Create and Update.
        /// </summary>
        static Vector2 _tempVector2;
        /// <summary>
        /// Refilled from the viewport on every DeleteOffScreen call, so a resized viewport takes
        /// effect at once.
        /// </summary>
        static Vector2 _viewportSize;

        double _timer;

        Border _border;

        string _currentEnemy;

        public static int MaxEnemies
        {
            get { return _maxEnemies; }
        }

        /// <summary>
        /// Ids 0 to 4 return a waypoint and 5 or more throw. A negative id fails on the array index
        /// instead.
        /// </summary>
        public static Vector2 GetWaypoint(int waypointID)
        {
            if (waypointID < _maxWaypoints)
                return _waypoints[waypointID];
            else
                throw new Exception("Incorrect waypoint");

        }

        /// <summary>
        /// The SpriteBatch is built from the game's graphics device here, so the device must
        /// already exist when the component is constructed.
        /// </summary>
        public EnemyManager(Game game)
            : base(game)
        {
            _sb = new SpriteBatch(game.GraphicsDevice);

            _enemyDefList = new LinkedList<Enemy>();
            _texDefList = new LinkedList<Texture2D>();

            _tempEnemyList = new LinkedList<Enemy>();

            _mouseLocation = new Vector2();
            _tempDrawRect = new Rectangle();

            _tempVector2 = new Vector2();
          
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        protected override void LoadContent()
        {
            Random r = new Random();

            StringBuilder temp = new StringBuilder();
            // i runs 1 to 4 and loads lvl1enemy through lvl4enemy. They go into _enemyDefList in
            // that order.
            for (int i = 1; i < 5; i++)
            {
                temp.Append(@"content\Enemies\lvl");
                temp.Append(i);
                temp.Append("enemy");
                _tempEnemyDef = Game.Content.Load<Enemy>(temp.ToString());
                // Empties the builder so the next pass starts a fresh asset name instead of
                // appending to this one.
                temp.Remove(0, temp.Length);


                _enemyDefList.AddLast(_tempEnemyDef);
            }
            

                _waypoints = new Vector2[_maxWaypoints];
            for (int i = 0; i < _maxWaypoints; i++)
            {

                int xTemp = r.Next(50, 800);
                int yTemp = r.Next(50, 600);

                _waypoints[i] = new Vector2(xTemp, yTemp);
            }

            // create pool
            EnemyPool = new RPool<GameUnit<Enemy, GenPhyObj>>(_maxEnemies, ContainerTypeID.enemyTID);

            // set current eneny
            _currentEnemy = "lvl1enemy";

            //create physics objects
            Body enemyBody = new Body();

            // Shared template handed to LoadasBall for every pool node.
            GeomData enemyGeomData = new GeomData();
            enemyBody.IsStatic = false;
            enemyBody.Position = new Vector2(0f, 0f);

            enemyGeomData.CollidesWith = CollisionCategory.enemy;
            enemyGeomData.CollisionCategories = CollisionCategory.enemy;
            enemyGeomData.CollisionEnabled = true;
            enemyGeomData.CollisionGroup = 1;
            enemyGeomData.ContainerTID = ContainerTypeID.enemyTID;
            enemyGeomData.FrictionCoefficient = 0.5f;
            enemyGeomData.IsSensor = false;
            enemyGeomData.RestitutionCoefficient = 1f;

            // Every node gets its physics ball now, active or not, so Create only has to
            // reposition a node and add it to the simulator.
            foreach (RPool<GameUnit<Enemy, GenPhyObj>>.Node n in EnemyPool.AllNodes)
            {
                n.Item.PType.LoadasBall(
                    GraphicsDevice,
                    GameScreens.MainGameScreen.physicsSimulator,
                    enemyBody,
                    enemyGeomData,
                    Color.Blue,
                    Color.Black,
                    6,
                    12);

                // Replaces the group of 1 from the template. Create sets it again, to the pool ID,
                // when the node spawns.
                n.Item.PType.Geom.CollisionGroup = 2;
                // Stores on the geom which pool and which node own it, so code that is given only
                // the geom can find the node.
                n.Item.PType.Geom.ContainerTID = EnemyPool.PoolID;
                n.Item.PType.Geom.NodeID = n.NodeIndex;
                n.Item.PType.Geom.OnCollision += new Geom.CollisionEventHandler(Utility.GenericOnCollision);
            }

            // The centre (512, 384) is half the 1024 by 768 size.
            _border = new Border(1024, 768, 25, new Vector2(512, 384));
            _border.Load(GraphicsDevice, GameScreens.MainGameScreen.physicsSimulator);

            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            _keyCurrentState = Keyboard.GetState();
            _mouseCurrentState = Mouse.GetState();

            _mouseLocation.X = _mouseCurrentState.X;
            _mouseLocation.Y = _mouseCurrentState.Y;

            // Edge trigger: A must be down now and up last frame, so holding the key spawns only
            // once.
            if (_keyCurrentState.IsKeyDown(Keys.A) && _keyPreviousState.IsKeyUp(Keys.A))
            {
                 // If no definition is named "ogre", GetEnemyDefinition falls back to the last
                 // loaded one.
                 Create(GetEnemyDefinition("ogre"), _mouseLocation);
            }

            foreach (RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode in EnemyPool.ActiveNodes)
            {
                Move(enemyNode);

                DeleteOffScreen(enemyNode);

                // Counters 0 to 4 point at a real waypoint.
                if (enemyNode.Item.UType.WaypointCounter < _maxWaypoints)
                {
                    // Arrival means within 100 units on both axes, a 200 by 200 box. With the
                    // waypoint at (300,200), a body at (380,150) counts as arrived.
                    if (enemyNode.Item.PType.Body.Position.X <= _waypoints[enemyNode.Item.UType.WaypointCounter].X + 100 &&
                        enemyNode.Item.PType.Body.Position.X >= _waypoints[enemyNode.Item.UType.WaypointCounter].X - 100)
                        if (enemyNode.Item.PType.Body.Position.Y <= _waypoints[enemyNode.Item.UType.WaypointCounter].Y + 100 &&
                        enemyNode.Item.PType.Body.Position.Y >= _waypoints[enemyNode.Item.UType.WaypointCounter].Y - 100)
                        {
                            enemyNode.Item.UType.WaypointCounter += 1;

                            // Below 5 there is a next waypoint to aim at; otherwise the else
                            // branch wraps back to the first one.
                            if (enemyNode.Item.UType.WaypointCounter < _maxWaypoints)
                            {
                                // The position is saved and written back around ResetDynamics so
                                // the enemy keeps its place while its motion is cleared.
                                _tempVector2 = enemyNode.Item.PType.Body.Position;
                                enemyNode.Item.PType.Body.ResetDynamics();
                                enemyNode.Item.PType.Body.Position = _tempVector2;
                                // The impulse is the whole vector to the next waypoint, so farther
                                // targets get stronger kicks. Moving from (380,150) toward
                                // (600,400) applies (220,250).
                                enemyNode.Item.PType.Body.ApplyImpulse(Vector2.Subtract(_waypoints[enemyNode.Item.UType.WaypointCounter], enemyNode.Item.PType.Body.Position));
                                EnemyPool.SetItemValue(enemyNode);
                            }else
                            { enemyNode.Item.UType.WaypointCounter = 0;
                            _tempVector2 = enemyNode.Item.PType.Body.Position;
                            enemyNode.Item.PType.Body.ResetDynamics();
                            enemyNode.Item.PType.Body.Position = _tempVector2;
                            enemyNode.Item.PType.Body.ApplyImpulse(Vector2.Subtract(_waypoints[enemyNode.Item.UType.WaypointCounter], enemyNode.Item.PType.Body.Position));
                            EnemyPool.SetItemValue(enemyNode);
                            }
                        }

                }
               
            }
            // Saved only after all checks, so next frame's edge test compares against this frame.
            _mousePreviousState = _mouseCurrentState;
            _keyPreviousState = _keyCurrentState;

            base.Update(gameTime);
        }

        /// <summary>
        /// Overwrites all five waypoints in place with the same ranges as LoadContent, so every
        /// enemy's target changes at once.
        /// </summary>
        void ReassignWayPoints()
        {
            for (int i = 0; i < _maxWaypoints; i++)
            {
                _waypoints[i].X = Utility.random.Next(50, 800);
                _waypoints[i].Y = Utility.random.Next(50, 600);
            }
        }

        public override void Draw(GameTime gameTime)
        {

            // One Begin/End pair covers all enemies and the border. The border is drawn last, over
            // the enemies.
            _sb.Begin();

            foreach (RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode in EnemyPool.ActiveNodes)
            {
                enemyNode.Item.PType.Draw(_sb);
            }

           _border.Draw(_sb);
 
            _sb.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Spawns NumberEnemies units, each within about 50 units of startLocation and at least 50
        /// units inside the screen, and starts each one toward its current waypoint.
        /// </summary>
        public static void Create(Enemy enemyType, Vector2 startLocation)
        {
            for (int i = 0; i < enemyType.NumberEnemies; i++)
            {

               // Each loop pass takes one node, so a group of NumberEnemies uses that many pool
               // nodes.
               TempEN = EnemyPool.Retrieve();
               TempEN.Item.PType.Body.ResetDynamics();
                // Each unit gets its own clone of the definition, so its health and waypoint
                // counter don't touch the shared definition.
                TempEN.Item.UType = enemyType.Clone();
                // The offset is -50..49. Clamping then pulls stray points inside: a start X of 20
                // with offset -30 gives -10, which becomes 50.
                _tempVector2.X = (startLocation.X + Utility.random.Next(-50, 50));
                _tempVector2.Y = (startLocation.Y + Utility.random.Next(-50, 50));

                if (_tempVector2.X > GameScreens.MainGameScreen.GameScreenWidth - 50 ||
                    _tempVector2.X < 50)
                    _tempVector2.X = MathHelper.Clamp(_tempVector2.X, 50, GameScreens.MainGameScreen.GameScreenWidth - 50);

                if (_tempVector2.Y < 50 ||
                    _tempVector2.Y > GameScreens.MainGameScreen.GameScreenHeight - 50)
                    _tempVector2.Y = MathHelper.Clamp(_tempVector2.Y, 50, GameScreens.MainGameScreen.GameScreenHeight - 50);

                TempEN.Item.PType.Body.Position = _tempVector2;
                TempEN.Item.PType.Geom.Body.Enabled = true;
                TempEN.Item.PType.Geom.CollisionGroup = (int)EnemyPool.PoolID;
                // Both the body and its geom join the simulator; RemoveEnemy takes both out again.
                GameScreens.MainGameScreen.physicsSimulator.Add(TempEN.Item.PType.Body);
                GameScreens.MainGameScreen.physicsSimulator.Add(TempEN.Item.PType.Geom);
                // Aims at the waypoint indexed by the clone's own counter.
                TempEN.Item.PType.Body.ApplyImpulse(Vector2.Subtract(_waypoints[TempEN.Item.UType.WaypointCounter], TempEN.Item.PType.Body.Position));
                EnemyPool.SetItemValue(TempEN);
            }
        }

        void OnCollide(RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode)
        {

        }
        /// <summary>
        /// Linear search by Name. A miss throws and is caught at once, so it returns the fallback
        /// definition. Any other error in the loop returns the same fallback, which is null before
        /// LoadContent.
        /// </summary>
        public static Enemy GetEnemyDefinition(string enemyName)
        {
            try
            {

                foreach (Enemy enemy in _enemyDefList)
                {
                    if (enemyName == enemy.Name)
                        return enemy;
                }


                throw new Exception("Enemy definiton not found");
            }
            catch (Exception)
            {
                return _tempEnemyDef;
            }
        }

        /// <summary>
        /// The physics body and geom leave the simulator before the node goes back to the pool.
        /// </summary>
        public static void RemoveEnemy(int nodeID)
        {
            GameScreens.MainGameScreen.physicsSimulator.Remove(EnemyPool.Get(nodeID).Item.PType.Body);
            GameScreens.MainGameScreen.physicsSimulator.Remove(EnemyPool.Get(nodeID).Item.PType.Geom);
            EnemyPool.Return(nodeID);
        }

        /// <summary>
        /// A counter above 4, the last waypoint index, moves the unit's own Position without
        /// physics. Otherwise the force is the vector to the waypoint times MoveSpeedCurrent, so it
        /// grows with distance: 200 units away at speed 0.5 gives a force of 100.
        /// </summary>
        void Move(RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode)
        {
            if (enemyNode.Item.UType.WaypointCounter > 4)
            {
                enemyNode.Item.UType.Position = Utility.calculateNewPosition(
                    enemyNode.Item.UType.Position,
                    enemyNode.Item.UType.MoveSpeedCurrent,
                    enemyNode.Item.UType.MoveDirection);
            }
            else {
                enemyNode.Item.PType.Body.ApplyForce(Vector2.Multiply(Vector2.Subtract(_waypoints[enemyNode.Item.UType.WaypointCounter], enemyNode.Item.PType.Body.Position),enemyNode.Item.UType.MoveSpeedCurrent));

            }
        }

        /// <summary>
        /// With an 800-wide viewport, a body at X 780 is past 775 and is disposed.
        /// </summary>
        void DeleteOffScreen(RPool<GameUnit<Enemy, GenPhyObj>>.Node enemyNode)
        {
            _viewportSize.X = Game.GraphicsDevice.Viewport.Width;
            _viewportSize.Y = Game.GraphicsDevice.Viewport.Height;
            
            // Any body within 25 units of an edge of the viewport is disposed.
            if((enemyNode.Item.PType.Body.Position.X < 25 || enemyNode.Item.PType.Body.Position.Y < 25)
                ||
                (enemyNode.Item.PType.Body.Position.X > _viewportSize.X - 25
                ||  enemyNode.Item.PType.Body.Position.Y > _viewportSize.Y - 25))
            {
                // Disposal goes through the main screen with the node's index rather than touching
                // the pool here.
                GameScreens.MainGameScreen.DisposeEnemy(enemyNode.NodeIndex);
               
            }
             
        }
    }
}
