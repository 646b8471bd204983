using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Dynamics;
using ScreenSystem;
using Xunit;

// One game window at a time: the managers keep their pools in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrototypeGame.Tests
{
    /// <summary>
    /// The game as Program starts it, stepped a frame at a time in its real window.
    /// </summary>
    internal sealed class RunningGame : IDisposable
    {
        public readonly PrototypeGame Game = new PrototypeGame();

        /// <param name="closeHelp">Close the help popup the first frame opens, so the world steps.</param>
        public RunningGame(bool closeHelp = true)
        {
            // A late RunOneFrame would otherwise run several Updates in one call, and a test's
            // frames would stand for more game time than it counts.
            Game.MaxElapsedTime = Game.TargetElapsedTime;
            Game.RunOneFrame();
            if (!closeHelp)
                return;
            Screens.GetScreens().Last().HandleInput(Pressed(Keys.Enter));
            for (int frame = 0; frame < 60 && Screens.GetScreens().Length > 1; frame++)
                Game.RunOneFrame();
            Assert.Single(Screens.GetScreens());
        }

        public ScreenManager Screens
        {
            get { return Game.Components.OfType<ScreenManager>().Single(); }
        }

        public GameScreen Level
        {
            get { return Screens.GetScreens()[0]; }
        }

        public void Frames(int count, Action beforeEachFrame = null)
        {
            for (int i = 0; i < count; i++)
            {
                if (beforeEachFrame != null)
                    beforeEachFrame();
                Game.RunOneFrame();
            }
        }

        /// <summary>
        /// Input where the given keys are newly pressed.
        /// </summary>
        public static InputState Pressed(params Keys[] keys)
        {
            InputState input = new InputState();
            input.CurrentKeyboardState = new KeyboardState(keys);
            return input;
        }

        /// <summary>
        /// Whether the physics world moves the body: it is kicked, stepped a frame, and put back.
        /// </summary>
        public bool Moves(Body body)
        {
            Vector2 position = body.Position;
            body.ApplyImpulse(new Vector2(600, 0) * body.Mass);
            Game.RunOneFrame();
            bool moved = body.Position != position;
            body.ResetDynamics();
            body.Position = position;
            return moved;
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
