/*
 * Builds the main play screen. The constructor records the viewport size, copies the base screen's
 * physics simulator and view into static fields, and registers five manager components with the
 * game, so the game loop updates them. Other code asks for bullets, enemies and towers to be
 * removed through the static Dispose methods, which queue IDs on static stacks and skip
 * duplicates. Update empties those stacks into the managers' static Remove methods before calling
 * the base update. The stacks exist only after a screen has been constructed. HandleInput opens a
 * pause screen on first run and on each pause request.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

using ScreenSystem;

using FarseerGames.FarseerPhysics;


namespace GameScreens
{
    public class MainGameScreen : GameScreen
    {

        /// <summary>
        /// Each read adds one to the shared counter and then returns it, so the first read gives 0,
        /// the next 1, and so on. The counter is static, and constructing a new screen does not
        /// reset it.
        /// </summary>
        public static int ID //static int ID for bullets n stuff...
        {
            get
            {
                _ID++;
                return _ID;
            }
        }
        static int _ID = -1;

        /*MANAGERERS*/
        internal Managers.BulletManager shotManager;
        internal Managers.TowerManager towerManager;
        internal Managers.PlayerManager playerManager;
        internal Managers.EnemyManager enemyManager;
        internal Managers.CollisionManager collisionManager;

        /*FIELDS*/
        private static int _gameScreenWidth; //width of the game screen
        private static int _gameScreenHeight; //height of the game screen
        private static Stack<int> _removeBulletIDStack; //IDstack of bullets to remove
        private static Stack<int> _removeEnemyIDStack;
        private static Stack<int> _removeTowerIDStack;

        /*PROPERTIES*/

        public static int GameScreenWidth
        {
            get { return _gameScreenWidth; }
        }

        public static int GameScreenHeight
        {
            get { return _gameScreenHeight; }
        }

        /*STATIC METHODS*/

        public static bool DisposeBulletB(int bulletNodeID) //disposes a bullet by node_id
        {
            // Contains scans the whole stack, so an ID already queued is ignored. The result tells
            // the caller whether this call queued it.
            if (!_removeBulletIDStack.Contains(bulletNodeID))
            {
                _removeBulletIDStack.Push(bulletNodeID);
                return true;
            }
            else return false;
        }

        public static void DisposeBullet(int bulletID)
        {
            // Same queueing as DisposeBulletB, without reporting whether the ID was new.
            if (!_removeBulletIDStack.Contains(bulletID))
            {
                _removeBulletIDStack.Push(bulletID);
            }
        }

        public static void DisposeEnemy(int enemyID)
        {
            if (!_removeEnemyIDStack.Contains(enemyID))
            {
                _removeEnemyIDStack.Push(enemyID);
            }
        }

        public static bool DisposeEnemyB(int enemyNodeID)
        {
            // Returns true only when this call queued the enemy ID, and false if it was already
            // waiting.
            if (!_removeEnemyIDStack.Contains(enemyNodeID))
            {
                _removeEnemyIDStack.Push(enemyNodeID);
                return true;
            }
            else return false;
        }

        public static void DisposeTower(int towerNodeID)
        {
            if (!_removeTowerIDStack.Contains(towerNodeID))
            {
                _removeTowerIDStack.Push(towerNodeID);
            }
        }



        /// <summary>
        /// Each construction replaces the static stacks, dropping any IDs still queued from an
        /// earlier screen. It also overwrites the static screen size.
        /// </summary>
        public MainGameScreen(Game game)
            : base(game)
        {

            _removeBulletIDStack = new Stack<int>();
            _removeEnemyIDStack = new Stack<int>();
            _removeTowerIDStack = new Stack<int>();

            _gameScreenHeight = game.GraphicsDevice.Viewport.Height;
            _gameScreenWidth = game.GraphicsDevice.Viewport.Width;


            // PhysicsSimulator and PhysicsSimulatorView come from the base screen. Storing them in
            // static fields lets code without a screen reference reach them.
            physicsSimulator = PhysicsSimulator;
            physicsSimulatorView = PhysicsSimulatorView;

            shotManager = new Managers.BulletManager(game);
            towerManager = new Managers.TowerManager(game);
            playerManager = new Managers.PlayerManager(game);
            enemyManager = new Managers.EnemyManager(game);
            collisionManager = new Managers.CollisionManager(game);

            // As game components, these managers are updated by the game's component loop, not by
            // this screen. UnloadContent takes them out again when the screen is removed.
            game.Components.Add(shotManager);
            game.Components.Add(towerManager);
            game.Components.Add(playerManager);
            game.Components.Add(enemyManager);
            game.Components.Add(collisionManager);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void UnloadContent()
        {
            ScreenManager.Game.Components.Remove(shotManager);
            ScreenManager.Game.Components.Remove(towerManager);
            ScreenManager.Game.Components.Remove(playerManager);
            ScreenManager.Game.Components.Remove(enemyManager);
            ScreenManager.Game.Components.Remove(collisionManager);
            base.UnloadContent();
        }



        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Stacks pop in reverse order, so the ID queued last is removed first. All bullets are
            // handled before enemies, and enemies before towers.
            while (_removeBulletIDStack.Count != 0) //remove the bullets in Stack
            {
                Managers.BulletManager.RemoveBullet(_removeBulletIDStack.Pop());
            }

            while (_removeEnemyIDStack.Count != 0) //remove the enemies in Stack
            {
                Managers.EnemyManager.RemoveEnemy(_removeEnemyIDStack.Pop());
            }

            while (_removeTowerIDStack.Count != 0)//remove towers
            {
                Managers.TowerManager.RemoveTower(_removeTowerIDStack.Pop());
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {

            base.Draw(gameTime);
        }

        #region input
        public override void HandleInput(InputState input)
        {
            // FirstRun comes from the base class. Clearing it after the first pause screen is
            // added stops that screen from being added again on every input pass.
            if (FirstRun)
            {
                ScreenManager.AddScreen(new PauseScreen(GetTitle(), GetDetails(), this));
                FirstRun = false;
            }

            if (input.PauseGame)
            {

                ScreenManager.AddScreen(new PauseScreen(GetTitle(), GetDetails(), this));
            }

            // When a gamepad is connected, the keyboard and mouse handlers are not called at all.
            if (input.CurrentGamePadState.IsConnected) //when the gamepad is connected
            {
                HandleGamePadInput(input);
            }
            else
            {
                HandleKeyboardInput(input);
                HandleMouseInput(input);
            }

            base.HandleInput(input);
        }

        private void HandleGamePadInput(InputState input)
        {
        }

       
        private void HandleKeyboardInput(InputState input)
        {
        }

        private void HandleMouseInput(InputState input)
        {
        }

        #endregion


        public static string GetTitle()
        {
            return "Saeculum Game";
        }



        /// <summary>
        /// Builds the multi-line help text passed to the pause screen. Each AppendLine with an
        /// empty string adds a blank line between sections.
        /// </summary>
        public static string GetDetails()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
            sb.AppendLine("This is a Dynamic Tower Defense Game");
            sb.AppendLine("" );
            sb.AppendLine("Use the mouse to move the player around by holding down the left mouse button");
            sb.AppendLine("Press A to spawn enemies");
            sb.AppendLine("Press right mouse button to summon a tower");
            sb.AppendLine("" );
            sb.AppendLine("");

            sb.AppendLine("Keyboard:");
            sb.AppendLine("  -Move : Arrow Keys");
            sb.AppendLine("");

            sb.AppendLine("Mouse");
            sb.AppendLine("  -Hold down left button to move");
            sb.AppendLine("  -Right click to make tower");


            return sb.ToString();
        }

        /// <summary>
        /// Static, so every screen shares the one simulator reference. It is assigned in the
        /// constructor.
        /// </summary>
        public static FarseerGames.FarseerPhysics.PhysicsSimulator physicsSimulator;
        public static PhysicsSimulatorView physicsSimulatorView;
    }
}
