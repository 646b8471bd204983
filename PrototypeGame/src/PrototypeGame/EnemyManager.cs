namespace PrototypeGame
{
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using UnitLibrary;

    /// <summary>
    /// Enemy manager.
    /// </summary>
    public class EnemyManager : DrawableGameComponent
    {
        /// <summary>
        /// EnemyList.
        /// </summary>
        public static LinkedList<Enemy> enemyList;

        /// <summary>
        /// EnemyPool.
        /// </summary>
        public static Pool<Enemy> EnemyPool;

        /// <summary>
        /// temp node.
        /// </summary>
        private static Pool<Enemy>.Node tempEnemyNode;

        /// <summary>
        /// Temp enemy def node.
        /// </summary>
        private static Enemy tempEnemyDef;

        /// <summary>
        /// Enemy def.
        /// </summary>
        private static LinkedList<Enemy> enemyDefList;

        /// <summary>
        /// Texture list.
        /// </summary>
        private LinkedList<Texture2D> texDefList;

        /// <summary>
        /// spritebatch.
        /// </summary>
        private SpriteBatch sb;

        /// <summary>
        /// previous mouse.
        /// </summary>
        private MouseState mousePreviousState;

        /// <summary>
        /// Current mouse.
        /// </summary>
        private MouseState mouseCurrentState;

        /// <summary>
        /// Previous.
        /// </summary>
        private KeyboardState keyPreviousState;

        /// <summary>
        /// Current.
        /// </summary>
        private KeyboardState keyCurrentState;

        /// <summary>
        /// Temp enemy list.
        /// </summary>
        private LinkedList<Enemy> tempEnemyList;

        /// <summary>
        /// mouse.
        /// </summary>
        private Vector2 mouseLocation;

        /// <summary>
        /// Temp rect.
        /// </summary>
        private Rectangle tempDrawRect;

        /// <summary>
        /// Gets node.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <returns>Enemy Node.</returns>
        public static Pool<Enemy>.Node GetNode(int index)
        {
            // Returns the pool node at the given index.
            return EnemyPool.Get(index);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnemyManager" /> class.
        /// </summary>
        /// <param name="game">game.</param>
        public EnemyManager(Game game)
            : base(game)
        {
            // The static list, definition list and pool are recreated on every construction, so
            // all enemies are shared by every instance and a second instance clears them.
            this.sb = new SpriteBatch(game.GraphicsDevice);
            enemyList = new LinkedList<Enemy>();
            enemyDefList = new LinkedList<Enemy>();
            this.texDefList = new LinkedList<Texture2D>();
            this.tempEnemyList = new LinkedList<Enemy>();
            // The pool is created with an argument of 1000.
            EnemyPool = new Pool<Enemy>(1000);
            this.mouseLocation = new Vector2();
            this.tempDrawRect = new Rectangle();
        }

        /// <summary>
        /// Initializes.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Loads Content.
        /// </summary>
        protected override void LoadContent()
        {
            Enemy ogre = new Enemy();
            // The object created on the line above is discarded; the enemy definition comes from
            // the content asset.
            ogre = this.Game.Content.Load<Enemy>("EnemyDef");
            ogre.Texture = this.Game.Content.Load<Texture2D>("enemy");
            enemyDefList.AddLast(ogre);

            base.LoadContent();
        }

        /// <summary>
        /// Updates.
        /// </summary>
        /// <param name="gameTime">GameTime.</param>
        public override void Update(GameTime gameTime)
        {
            this.keyCurrentState = Keyboard.GetState();
            this.mouseCurrentState = Mouse.GetState();
            this.mouseLocation.X = this.mouseCurrentState.X;
            this.mouseLocation.Y = this.mouseCurrentState.Y;

            // Create an enemy
            if (this.keyCurrentState.IsKeyDown(Keys.A) && this.keyPreviousState.IsKeyUp(Keys.A))
            {
                // If no definition named "ogre" exists, the fallback from GetEnemyDefinition is
                // passed to Create.
                Create(GetEnemyDefinition("ogre"), this.mouseLocation);
            }

            // Move Enemies
            foreach (Pool<Enemy>.Node enemyNode in EnemyPool.ActiveNodes)
            {
                // Move writes each node back to the pool after changing its item.
                this.Move(enemyNode);
            }

            this.mousePreviousState = this.mouseCurrentState;
            this.keyPreviousState = this.keyCurrentState;
            base.Update(gameTime);
        }

        /// <summary>
        /// Draws Enemies.
        /// </summary>
        /// <param name="gameTime">GameTime.</param>
        public override void Draw(GameTime gameTime)
        {
            this.sb.Begin();

            foreach (Pool<Enemy>.Node enemynode in EnemyPool.ActiveNodes)
            {
                this.tempDrawRect.X = (int)enemynode.Item.PositionX;
                this.tempDrawRect.Y = (int)enemynode.Item.PositionY;
                // The draw rectangle keeps the texture's own size, so enemies are drawn unscaled.
                this.tempDrawRect.Width = enemynode.Item.Texture.Width;
                this.tempDrawRect.Height = enemynode.Item.Texture.Height;

                this.sb.Draw(
                    enemynode.Item.Texture,
                    this.tempDrawRect,
                    null,
                    Color.White,
                    enemynode.Item.Rotation,
                    enemynode.Item.Origin,
                    SpriteEffects.None,
                    0f);
            }

            this.sb.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Method to create enemy.
        /// </summary>
        /// <param name="enemyType">enemyType.</param>
        /// <param name="startLocation">startLocation.</param>
        public static void Create(Enemy enemyType, Vector2 startLocation)
        {
            // NumberEnemies from the definition sets the wave size; zero or a negative value
            // spawns nothing.
            for (int i = 0; i < enemyType.NumberEnemies; i++)
            {
                tempEnemyNode = EnemyPool.Get();
                // Each enemy is a clone, so moving it never changes the shared definition.
                tempEnemyNode.Item = enemyType.Clone();
                // Each enemy gets its own offset from startLocation, so the wave stays within 150
                // of the mouse.
                tempEnemyNode.Item.PositionX = startLocation.X + Utility.random.Next(-150, 150);
                tempEnemyNode.Item.PositionY = startLocation.Y + Utility.random.Next(-150, 150);
                // The node is written back after its item is assigned; changes to the node alone
                // are not assumed to reach the pool.
                EnemyPool.SetItemValue(tempEnemyNode);
            }
        }

        /// <summary>
        /// Collide.
        /// </summary>
        /// <param name="enemyNode">enemyNode.</param>
        private void Collide(Pool<Enemy>.Node enemyNode)
        {
        }

        /// <summary>
        /// Gets Enemy Definition.
        /// </summary>
        /// <param name="enemyName">enemyName.</param>
        /// <returns>returns enemy def.</returns>
        public static Enemy GetEnemyDefinition(string enemyName)
        {
            try
            {
                foreach (Enemy enemy in enemyDefList)
                {
                    if (enemyName == enemy.Name)
                    {
                        return enemy;
                    }
                }

                // This throw is caught just below, so a name that is not found returns
                // tempEnemyDef instead of raising an error.
                throw new Exception("Enemy definiton not found");
            }
            catch (Exception)
            {
                // Nothing in this class assigns tempEnemyDef, so any failed lookup returns
                // whatever that field holds.
                return tempEnemyDef;
            }
        }

        /// <summary>
        /// Method for moving enemies.
        /// </summary>
        /// <param name="enemyNode">EnemyNode.</param>
        private void Move(Pool<Enemy>.Node enemyNode)
        {
            // Enemies aim at the player's position again every frame, so they follow the player as
            // it moves.
            enemyNode.Item.Rotation = Utility.calculateDirection(enemyNode.Item.Position, PlayerManager.player.Position);
            enemyNode.Item.MoveDirection = enemyNode.Item.Rotation;
            // Each step advances by MoveSpeedCurrent once per update, not scaled by elapsed time,
            // so speed depends on frame rate.
            enemyNode.Item.Position = Utility.calculateNewPosition(enemyNode.Item.Position, enemyNode.Item.MoveSpeedCurrent, enemyNode.Item.MoveDirection);
            EnemyPool.SetItemValue(enemyNode);
        }
    }
}
