/*
 * Owns the single player unit. LoadContent loads it as content, gives it a texture and a start
 * pose, and publishes it through a static field that Draw uses and other code can read. Each
 * Update takes fresh mouse and keyboard state and moves the player with the arrow keys. While the
 * left button is held, it also turns the player toward the cursor and steps it that way. Draw
 * renders the player centred on its position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using UnitLibrary;

namespace PrototypeGame
{
     public class PlayerManager : DrawableGameComponent
    {
         MouseState mousePreviousState;
         MouseState mouseCurrentState;
         KeyboardState keyboardPreviousState;
         KeyboardState keyboardCurrentState;

         Player playerDef;
        /// <summary>
        /// Assigned only in LoadContent and null before it runs, so Draw relies on content having
        /// loaded first.
        /// </summary>
        public static Player player;
        SpriteBatch sb;

        public PlayerManager(Game game)
            : base(game)
        {
            playerDef = new Player();
            sb = new SpriteBatch(game.GraphicsDevice);
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            playerDef = Game.Content.Load<Player>( "Player");
            player = playerDef;
            // The player reuses a texture from the Bullets folder and starts at (500, 500) facing
            // rotation 0.
            player.Texture = Game.Content.Load<Texture2D>("Bullets\\bulletblue");
            player.PositionX = 500;
            player.PositionY = 500;
            player.Rotation = 0;
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            mouseCurrentState = Mouse.GetState();
            keyboardCurrentState = Keyboard.GetState();

            movePlayer();

            mousePreviousState = mouseCurrentState;
            keyboardPreviousState = keyboardCurrentState;

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            
            sb.Begin();
            // The source rectangle is the whole texture, wherever the player stands.
            sb.Draw(player.Texture, player.Position, new Rectangle(0, 0, player.Texture.Width, player.Texture.Height), Color.Gray, player.Rotation, new Vector2(player.Texture.Width / 2, player.Texture.Height / 2), player.Scale, SpriteEffects.None, 0f);

            sb.End();
            base.Draw(gameTime);
        }
        private void movePlayer()
        {

            // Each held key moves a fixed MoveSpeedCurrent per frame, not scaled by elapsed time,
            // and keys stack: speed 4 with Left and Up held moves (-4, -4). Up lowers Y because
            // screen Y grows downward.
            if (keyboardCurrentState.IsKeyDown(Keys.Left))
            {
                player.PositionX -= player.MoveSpeedCurrent;
            }
            if (keyboardCurrentState.IsKeyDown(Keys.Right))
            {
                player.PositionX += player.MoveSpeedCurrent;
            }
            if (keyboardCurrentState.IsKeyDown(Keys.Up))
            {
                player.PositionY -= player.MoveSpeedCurrent;
            }
            if (keyboardCurrentState.IsKeyDown(Keys.Down))
            {
                player.PositionY += player.MoveSpeedCurrent;
            }
            // Runs after the arrow keys, so the angle to the cursor is measured from the position
            // they already shifted this frame.
            if (mouseCurrentState.LeftButton == ButtonState.Pressed)
            {
                Vector2 vec = new Vector2(mouseCurrentState.X, mouseCurrentState.Y);
                player.Rotation = Utility.calculateDirection(player.Position, vec);
                player.Position = Utility.calculateNewPosition(player.Position, player.MoveSpeedCurrent, player.Rotation);

            }
        }
    }
}
