using Xunit;
public class Smoke
{
    [Fact]
    public void TwoGames()
    {
        for (int i = 0; i < 2; i++)
        {
            using (var game = new PrototypeGame.PrototypeGame())
            {
                game.RunOneFrame();
                game.RunOneFrame();
                Assert.Equal(1024, game.GraphicsDevice.Viewport.Width);
                Assert.Equal(2, ((ScreenSystem.ScreenManager)game.Components[4]).GetScreens().Length);
            }
        }
    }
}
