/*
 * Checks the help PauseScreen that covers Level1 at the start: it shows MainGameScreen's title and
 * details and holds the world still until Space closes it. Escape opens a pause screen again, but
 * only on a new press.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Dynamics;
using GameScreens;
using Managers;
using ScreenSystem;
using Xunit;

namespace PrototypeGame.Tests
{
    public class ScreenTests
    {
        [Fact]
        public void HelpOpensAtTheStartAndHoldsTheWorldStillUntilClosedAndEscapeOpensItAgain()
        {
            // closeHelp is false, so the screens are still Level1 with the help popup on top.
            using (RunningGame run = new RunningGame(closeHelp: false))
            {
                GameScreen[] screens = run.Screens.GetScreens();
                Assert.IsType<Level1>(screens[0]);
                PauseScreen help = Assert.IsType<PauseScreen>(screens[1]);
                Assert.Equal(MainGameScreen.GetTitle(), help.Title);
                Assert.Equal(MainGameScreen.GetDetails(), help.Details);

                EnemyManager.Create(EnemyManager.GetEnemyDefinition("lvl1enemy"), new Vector2(500, 400));
                // The enemy's body is read through EnemyManager.TempEN right after Create.
                Body enemy = EnemyManager.TempEN.Item.PType.Body;
                Vector2 spawnedAt = enemy.Position;
                run.Frames(10);
                // Ten frames with help open leave the enemy exactly where it spawned.
                Assert.Equal(spawnedAt, enemy.Position);

                help.HandleInput(RunningGame.Pressed(Keys.Space));
                run.Frames(15);
                Assert.Single(run.Screens.GetScreens());
                // Once help closes, the world steps and the enemy moves.
                Assert.NotEqual(spawnedAt, enemy.Position);

                run.Level.HandleInput(RunningGame.Pressed(Keys.Escape));
                Assert.IsType<PauseScreen>(run.Screens.GetScreens().Last());
            }
        }

        [Fact]
        public void PauseTakesANewPressOfEscapeNotAHeldKey()
        {
            InputState held = RunningGame.Pressed(Keys.Escape);
            // Escape held in both the last and the current keyboard state is not a new press.
            held.LastKeyboardState = new KeyboardState(Keys.Escape);
            Assert.False(held.PauseGame);
            Assert.True(RunningGame.Pressed(Keys.Escape).PauseGame);
            Assert.False(RunningGame.Pressed(Keys.A).PauseGame);
        }
    }
}
