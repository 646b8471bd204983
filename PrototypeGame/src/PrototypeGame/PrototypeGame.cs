using Microsoft.Xna.Framework;
using ScreenSystem;

namespace PrototypeGame
{
    /// <summary>
    /// The game: a 1024x768 window whose first screen is Level1. The screen manager is added after
    /// the managers Level1 adds, so the screens draw on top of them.
    /// </summary>
    public class PrototypeGame : Game
    {
        private GraphicsDeviceManager _graphics;
        private ScreenManager _screenManager;

        public PrototypeGame()
        {
            _graphics = new GraphicsDeviceManager(this);
            _graphics.PreferredBackBufferWidth = 1024;
            _graphics.PreferredBackBufferHeight = 768;
            IsMouseVisible = true;
            // The managers name their assets "content\...", relative to the executable's folder.
            Content.RootDirectory = "";
        }

        protected override void Initialize()
        {
            _screenManager = new ScreenManager(this);
            Level1 level1 = new Level1(this);
            Components.Add(_screenManager);
            _screenManager.AddScreen(level1);
            base.Initialize();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkSeaGreen);
            base.Draw(gameTime);
        }
    }
}
