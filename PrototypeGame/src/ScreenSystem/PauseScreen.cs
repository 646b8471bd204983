/*
 * The popup gets its fade from GameScreen: the 0.2-second TransitionTime sets its speed,
 * ExitScreen in HandleInput starts the fade-out, and Draw scales every colour by TransitionAlpha
 * so the dimming and the text fade together.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace ScreenSystem
{
    /// <summary>
    /// A popup over the screen it pauses: dims the game and shows the title with the details under
    /// it. A new press of Escape, Enter or Space closes it.
    /// </summary>
    public class PauseScreen : GameScreen
    {
        /// <summary>
        /// The screen passed in must already have its ScreenManager set, because the base call
        /// reads its Game.
        /// </summary>
        public PauseScreen(string title, string details, GameScreen screen)
            : base(screen.ScreenManager.Game)
        {
            Title = title;
            Details = details;
            IsPopup = true;
            // At 60 frames per second, each frame moves TransitionPosition by 16.7/200 ≈ 0.083, so
            // a fade takes about 12 frames.
            TransitionTime = TimeSpan.FromSeconds(0.2);
        }

        public string Title { get; private set; }
        public string Details { get; private set; }

        public override void HandleInput(InputState input)
        {
            if (input.IsNewKeyPress(Keys.Escape) || input.IsNewKeyPress(Keys.Enter) || input.IsNewKeyPress(Keys.Space))
                ExitScreen();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.SpriteFont;
            Vector2 position = new Vector2(100, 100);

            spriteBatch.Begin();
            // When fully shown, the black overlay has alpha 0.6; halfway through the fade it is
            // 0.3.
            spriteBatch.Draw(ScreenManager.BlankTexture, ScreenManager.GraphicsDevice.Viewport.Bounds, Color.Black * (0.6f * TransitionAlpha));
            spriteBatch.DrawString(font, Title, position, Color.Gold * TransitionAlpha, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0);
            // The details start two line spacings below the title, which leaves room for the title
            // drawn at 1.5 scale.
            position.Y += font.LineSpacing * 2;
            spriteBatch.DrawString(font, Details, position, Color.White * TransitionAlpha);
            spriteBatch.End();
        }
    }
}
