/*
 * Loads the player unit and its physics body, turns keyboard and mouse input into forces on that
 * body each frame, and draws it. LoadContent must run before Update or Draw, because it sets the
 * static player and adds its body and geometry to MainGameScreen.physicsSimulator. Update reads
 * the input, moves the player, then saves the states as the previous frame's.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Design;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using GameScreens;
using UnitLibrary;
using PhysicsObjects;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

//Plugin for the game. We want this walking around in the game, so we made it a drawable componant.
//All it really needs to know to do its business is the Game instance and the GraphicsDevice instance.
namespace Managers
{
    public class PlayerManager : DrawableGameComponent
    {
        /// <summary>
        /// These hold the last frame's input and are copied from the current states at the end of
        /// each Update.
        /// </summary>
        private MouseState mousePreviousState;
        private MouseState mouseCurrentState;
        private KeyboardState keyboardPreviousState;
        private KeyboardState keyboardCurrentState;

        private GameUnit<UnitLibrary.Player, GenPhyObj> playerDef;
        /// <summary>
        /// LoadContent points this at the same object as playerDef, so it stays null until content
        /// has loaded.
        /// </summary>
        public static GameUnit<UnitLibrary.Player, GenPhyObj> player;

        private SpriteBatch sb;

        public PlayerManager(Game game)
            : base(game)
        {
            // The unit starts empty; its UType is filled in LoadContent.
            playerDef = new GameUnit<UnitLibrary.Player, GenPhyObj>();
            // The SpriteBatch is built once here and reused in every Draw.
            sb = new SpriteBatch(game.GraphicsDevice);
        }
        
        public override void Initialize()
        {
            base.Initialize();
        }       

        protected override void LoadContent()
        {
            playerDef.UType = Game.Content.Load<Player>("content\\Player");
            player = playerDef;
            player.UType.Texture = Game.Content.Load<Texture2D>("content\\dude");

            Body PhyBody = new Body();
            GeomData PhyGeom = new GeomData();
            PhyBody.IsStatic = false;
            // The body starts at (512,384) with mass 100, no friction or bounce, and collides only
            // with Cat1.
            PhyBody.Position = new Vector2(512, 384);
            PhyBody.Mass = 100;
            PhyGeom.CollidesWith = CollisionCategory.Cat1;
            PhyGeom.CollisionCategories = CollisionCategory.Cat1;
            PhyGeom.CollisionEnabled = true;
            PhyGeom.CollisionGroup = 3;
            PhyGeom.ContainerTID = ContainerTypeID.PLAYER;
            PhyGeom.FrictionCoefficient = 0.0f;
            PhyGeom.IsSensor = false;
            PhyGeom.RestitutionCoefficient = 0.0f;
            player.PType.LoadAsTexture(GraphicsDevice, MainGameScreen.physicsSimulator, Color.Wheat, Color.Turquoise, player.UType.Texture, PhyBody, PhyGeom, 1);
            player.PType.Geom.NodeID = 777744;
            // This is set on the geometry that LoadAsTexture has placed in PType.
            player.PType.Geom.ContainerTID = ContainerTypeID.PLAYER;
            // The body and the geometry are both added, so the simulator both moves the player and
            // collides it.
            MainGameScreen.physicsSimulator.Add(player.PType.Body);
            MainGameScreen.physicsSimulator.Add(player.PType.Geom);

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
            player.PType.Draw(sb);
            sb.End();
            base.Draw(gameTime);
        }

        private void movePlayer()
        {
            // The force is direction times MoveSpeedCurrent times Mass, so the acceleration equals
            // MoveSpeedCurrent whatever the mass. For example, speed 5 and mass 100 give a force
            // of 500. Opposite keys cancel out, and diagonal keys add up.
            if (keyboardCurrentState.IsKeyDown(Keys.Left))
            { player.PType.Body.ApplyForce(new Vector2(-1, 0) * player.UType.MoveSpeedCurrent * player.PType.Body.Mass); }
            if (keyboardCurrentState.IsKeyDown(Keys.Right))
            { player.PType.Body.ApplyForce(new Vector2(1, 0) * player.UType.MoveSpeedCurrent * player.PType.Body.Mass); }
            if (keyboardCurrentState.IsKeyDown(Keys.Up))
            { player.PType.Body.ApplyForce(new Vector2(0, -1) * player.UType.MoveSpeedCurrent * player.PType.Body.Mass); }
            if (keyboardCurrentState.IsKeyDown(Keys.Down))
            { player.PType.Body.ApplyForce(new Vector2(0, 1) * player.UType.MoveSpeedCurrent * player.PType.Body.Mass); }
            // The impulse is (cursor − player) × speed × mass, so it grows with distance. For
            // example, player (512,384), cursor (612,384), speed 2 and mass 100 give (20000,0). It
            // is applied every frame while the button is held.
            if (mouseCurrentState.LeftButton == ButtonState.Pressed)
            {
                Vector2 playerPosition = player.PType.Position;
                Vector2 cursorPosition = new Vector2();
                cursorPosition.X = mouseCurrentState.X;
                cursorPosition.Y = mouseCurrentState.Y;
                player.PType.Body.ApplyImpulse(-((playerPosition - cursorPosition) * player.UType.MoveSpeedCurrent * player.PType.Body.Mass));
            }
            if (mouseCurrentState.MiddleButton == ButtonState.Pressed)
            {
                // The position is saved first and written back after ResetDynamics, so the player
                // stops where it is.
                Vector2 position = player.PType.Position;
                player.PType.Body.ResetDynamics();
                player.PType.Body.Position = position;
            }
            if (keyboardCurrentState.IsKeyDown(Keys.Home))
            {
                // Home stops the player and puts it at the screen centre, at half the width and
                // half the height.
                player.PType.Body.ResetDynamics();
                Vector2 centre = new Vector2();
                centre.X = MainGameScreen.GameScreenWidth / 2f;
                centre.Y = MainGameScreen.GameScreenHeight / 2f;
                player.PType.Body.Position = centre;
            }
        }
    }//EoC PlayerManager
}
