using System;
using Microsoft.Xna.Framework;
using FarseerGames.FarseerPhysics;

namespace ScreenSystem
{
    /// <summary>
    /// A screen with its own physics world (top-down: no gravity). The world steps only while the
    /// screen has focus and is not covered, so it stands still under a popup.
    /// </summary>
    public abstract class GameScreen
    {
        /// <summary>
        /// How long the screen takes to fade in or out; zero shows and hides it at once.
        /// </summary>
        protected TimeSpan TransitionTime = TimeSpan.Zero;

        protected GameScreen(Game game)
        {
            PhysicsSimulator = new PhysicsSimulator(Vector2.Zero);
            PhysicsSimulatorView = new PhysicsSimulatorView(PhysicsSimulator);
            FirstRun = true;
            ScreenState = ScreenState.TransitionOn;
            TransitionPosition = 1;
        }

        public PhysicsSimulator PhysicsSimulator { get; private set; }
        public PhysicsSimulatorView PhysicsSimulatorView { get; private set; }
        public ScreenManager ScreenManager { get; internal set; }
        public bool FirstRun { get; set; }
        public ScreenState ScreenState { get; protected set; }
        public bool IsPopup { get; protected set; }
        public bool IsExiting { get; protected set; }

        /// <summary>
        /// 0 when fully shown, 1 when hidden.
        /// </summary>
        public float TransitionPosition { get; protected set; }

        public float TransitionAlpha
        {
            get { return 1 - TransitionPosition; }
        }

        public virtual void Initialize() { }

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            if (IsExiting)
            {
                ScreenState = ScreenState.TransitionOff;
                if (!UpdateTransition(gameTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
                ScreenState = UpdateTransition(gameTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            else
                ScreenState = UpdateTransition(gameTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;

            if (!otherScreenHasFocus && !coveredByOtherScreen)
                PhysicsSimulator.Update((float)gameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Fades out, then the screen manager drops the screen.
        /// </summary>
        public void ExitScreen()
        {
            IsExiting = true;
        }

        /// <summary>
        /// Moves the transition toward shown (-1) or hidden (+1); false once it is there.
        /// </summary>
        private bool UpdateTransition(GameTime gameTime, int direction)
        {
            float delta = TransitionTime == TimeSpan.Zero ? 1
                : (float)(gameTime.ElapsedGameTime.TotalMilliseconds / TransitionTime.TotalMilliseconds);
            TransitionPosition = MathHelper.Clamp(TransitionPosition + delta * direction, 0, 1);
            return TransitionPosition > 0 && TransitionPosition < 1;
        }
    }
}
