/*
 * Runs the game's screens as one drawable component that holds them in a list, last-added on top.
 * Update refreshes input once per frame, then walks the list from the top, passing each screen two
 * flags built up from the screens above it. Draw walks from the bottom and skips hidden screens. A
 * screen gets its manager, Initialize and LoadContent before it joins the list, and is unloaded
 * after it leaves.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using DrawingSystem;

namespace ScreenSystem
{
    /// <summary>
    /// Keeps the stack of screens: updates them from the top down, gives input to the topmost
    /// active screen only, and draws them bottom-up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        private readonly List<GameScreen> _screens = new List<GameScreen>();
        private readonly InputState _input = new InputState();

        public ScreenManager(Game game)
            : base(game)
        {
        }

        public SpriteBatch SpriteBatch { get; private set; }
        public SpriteFont SpriteFont { get; private set; }
        public Texture2D BlankTexture { get; private set; }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            SpriteFont = Game.Content.Load<SpriteFont>("content\\font");
            BlankTexture = DrawingHelper.CreateRectangleTexture(GraphicsDevice, 1, 1, Color.White);
            base.LoadContent();
        }

        public void AddScreen(GameScreen screen)
        {
            screen.ScreenManager = this;
            screen.Initialize();
            screen.LoadContent();
            _screens.Add(screen);
        }

        public void RemoveScreen(GameScreen screen)
        {
            _screens.Remove(screen);
            screen.UnloadContent();
        }

        public GameScreen[] GetScreens()
        {
            return _screens.ToArray();
        }

        public override void Update(GameTime gameTime)
        {
            _input.Update();
            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;
            // Walking a copy means a screen that removes itself during its Update, as an exiting
            // GameScreen does, cannot disturb the loop.
            GameScreen[] screens = _screens.ToArray();
            for (int i = screens.Length - 1; i >= 0; i--)
            {
                GameScreen screen = screens[i];
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
                // Only a screen that is showing or coming on counts. The first such screen gets
                // the input and takes focus from every screen below it. A non-popup one also
                // covers them, which stops their physics. Under a popup, a screen keeps drawing
                // and stays Active but loses focus, so its world stands still.
                if (screen.ScreenState == ScreenState.TransitionOn || screen.ScreenState == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(_input);
                        otherScreenHasFocus = true;
                    }
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in _screens.ToArray())
            {
                if (screen.ScreenState != ScreenState.Hidden)
                    screen.Draw(gameTime);
            }
            base.Draw(gameTime);
        }
    }
}
