/*
 * Holds tower definitions loaded from content and the towers placed in play, both in static lists
 * that the constructor replaces. A right mouse click places a clone of the "tower1" definition at
 * the cursor. Each update adds elapsed time to every tower's timer. When a timer passes its
 * interval, the tower tests collision against every active node in EnemyManager's pool and asks
 * BulletManager for one shot per enemy it hits. Draw renders every placed tower centred on its
 * position. LoadContent must run before the first right click, or the definition lookup throws.
 */
namespace PrototypeGame
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using UnitLibrary;

    /// <summary>
    /// Tower Manager Class.
    /// </summary>
    public class TowerManager : DrawableGameComponent
    {
        /// <summary>
        /// List of Towers.
        /// </summary>
        public static LinkedList<Tower> towerList;

        /// <summary>
        /// List of Tower Definitions.
        /// </summary>
        public static LinkedList<Tower> towerDefList;

        /// <summary>
        /// Temp Tower.
        /// </summary>
        private Tower tempTower;

        /// <summary>
        /// Temp Texture.
        /// </summary>
        private Texture2D temptex;

        /// <summary>
        /// MousePrevious.
        /// </summary>
        private MouseState mousePreviousState;

        /// <summary>
        /// MouseCurrent.
        /// </summary>
        private MouseState mouseCurrentState;

        /// <summary>
        /// KeyPrevious.
        /// </summary>
        private KeyboardState keyboardPreviousState;

        /// <summary>
        /// KeyboardState.
        /// </summary>
        private KeyboardState keyboardCurrentState;

        /// <summary>
        /// Mouse.
        /// </summary>
        private Vector2 mouseLocation;

        /// <summary>
        /// Vector3.
        /// </summary>
        private Vector3 vector3;

        /// <summary>
        /// Sprite batch.
        /// </summary>
        private SpriteBatch sb;

        /// <summary>
        /// Initializes a new instance of the <see cref="TowerManager" /> class.
        /// </summary>
        /// <param name="game">Game.</param>
        public TowerManager(Game game)
            : base(game)
        {
            // Building another TowerManager replaces the static lists, so towers already placed
            // and definitions already loaded are dropped.
            this.sb = new SpriteBatch(game.GraphicsDevice);
            towerList = new LinkedList<Tower>();
            this.tempTower = new Tower();
            towerDefList = new LinkedList<Tower>();
            this.mouseLocation = new Vector2();
            this.vector3 = new Vector3();
        }

        /// <summary>
        /// Initializes.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads content.
        /// </summary>
        protected override void LoadContent()
        {
            // Verbatim string, so the backslash is literal and assets load from the Towers folder
            // under the content root.
            string loc = @"Towers\";
            this.tempTower = this.Game.Content.Load<Tower>(loc + "tower1");
            // The texture asset name is read from the definition just loaded, so this load must
            // follow the definition load.
            this.tempTower.Texture = this.Game.Content.Load<Texture2D>(loc + this.tempTower.TextureAsset);
            towerDefList.AddLast(this.tempTower);
            base.LoadContent();
        }

        /// <summary>
        /// Updates.
        /// </summary>
        /// <param name="gameTime">gametime.</param>
        public override void Update(GameTime gameTime)
        {
            // Initialization
            this.mouseCurrentState = Mouse.GetState();
            this.keyboardCurrentState = Keyboard.GetState();
            this.mouseLocation.X = this.mouseCurrentState.X;
            this.mouseLocation.Y = this.mouseCurrentState.Y;

            // Create Towers
            if (this.mouseCurrentState.RightButton == ButtonState.Pressed && this.mousePreviousState.RightButton == ButtonState.Released)
            {
                // Runs only on the frame the button goes from released to pressed, so holding it
                // down places a single tower.
                Tower towerType = GetDefinition("tower1");
                Create(this.mouseLocation, towerType);
            }

            // Update tower properties
            foreach (Tower tower in towerList)
            {
                // Timer counts milliseconds. With a shotIntervalMS of 500 and 16 ms frames, it
                // passes the interval on frame 32 (512 > 500), since 31 frames reach only 496.
                tower.timer += gameTime.ElapsedGameTime.TotalMilliseconds;

                if (tower.timer > tower.shotIntervalMS)
                {
                    foreach (Pool<Enemy>.Node enemyNode in EnemyManager.EnemyPool.ActiveNodes)
                    {
                        // The tower's second collision point is its Center offset by 200, 200 and
                        // 10. It is passed to CollideTwo in the same position as the enemy's
                        // FurthestPoint.
                        this.vector3.X = tower.Center.X + 200;
                        this.vector3.Y = tower.Center.Y + 200;
                        this.vector3.Z = tower.Center.Z + 10;

                        // Every enemy that collides gets its own shot in the same tick, so one
                        // tower can fire several bullets at once.
                        bool collision = Utility.CollideTwo(tower.Center, this.vector3, tower.BoundingType, enemyNode.Item.Center, enemyNode.Item.FurthestPoint, enemyNode.Item.BoundingType);
                        if (collision)
                        {
                            BulletManager.CreateShot(tower.Position, enemyNode.Item.Position, BulletManager.GetBulletDefinition(tower.bulletName.ToString()));
                        }
                    }

                    // Reset happens whether or not any enemy was hit, and time past the interval
                    // is dropped: 512 becomes 0, not 12.
                    tower.timer = 0;
                }
            }

            // Saved so the next update can detect a fresh right-button press.
            this.mousePreviousState = this.mouseCurrentState;
            this.keyboardPreviousState = this.keyboardCurrentState;
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws.
        /// </summary>
        /// <param name="gameTime">GameTime.</param>
        public override void Draw(GameTime gameTime)
        {
            this.sb.Begin();

            foreach (Tower tower in towerList)
            {
                // The destination rectangle matches the texture size and the origin is the texture
                // centre, so the sprite is centred on Position and rotates about it. Integer
                // division rounds down, so a width of 33 gives an origin of 16.
                this.sb.Draw(
                       tower.Texture,
                        new Rectangle((int)tower.PositionX, (int)tower.PositionY, tower.Texture.Width, tower.Texture.Height),
                        null,
                        Color.Wheat,
                        tower.Rotation,
                        new Vector2(tower.Texture.Width / 2, tower.Texture.Height / 2),
                        SpriteEffects.None,
                        0f);
            }

            this.sb.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Create.
        /// </summary>
        /// <param name="location">location.</param>
        /// <param name="towerType">tower type.</param>
        public static void Create(Vector2 location, Tower towerType)
        {
            Tower tower = new Tower();
            tower = towerType.Clone();
            // Position is set on the clone, so the shared definition keeps its own position.
            tower.Position = location;
            // AddFirst puts the newest tower at the head, so it is updated and drawn before older
            // ones.
            towerList.AddFirst(tower);
        }

        /// <summary>
        /// Gets tower definition.
        /// </summary>
        /// <param name="towerName">tower name.</param>
        /// <returns>Tower.</returns>
        public static Tower GetDefinition(string towerName)
        {
            // Linear search by Name that returns the stored definition itself. Create clones it
            // before placing a tower.
            foreach (Tower tower in towerDefList)
            {
                if (tower.Name == towerName)
                {
                    return tower;
                }
            }

            // No match throws, and on the right-click path this escapes out of Update.
            throw new Exception("Tower not found!!!");
        }

        /// <summary>
        /// Tower Shooting.
        /// </summary>
        /// <param name="tower">Tower.</param>
        private void TowerShoot(Tower tower)
        {
        }
    }
}
