/*
 * Sets up a level screen that keeps all of MainGameScreen's behaviour and adds only its own
 * details text.
 */
using Microsoft.Xna.Framework;
using GameScreens;
using FarseerGames.FarseerPhysics.Collisions;

namespace PrototypeGame
{
    public class Level1 : MainGameScreen
    {
        public Level1(Game game) : base(game) { }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        /// <summary>
        /// Hides the base GetDetails with new. Static calls bind at compile time, so
        /// MainGameScreen.HandleInput still shows the base text, and this text appears only where
        /// Level1.GetDetails is named.
        /// </summary>
        public static new string GetDetails()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.AppendLine("Level1");
            sb.AppendLine("Build towers to kill enemies");
            sb.AppendLine("The towers right now are limited");
            sb.AppendLine("Left click to move the player around");
            sb.AppendLine("Right click to summon a tower to defend him!");
            sb.AppendLine("Kill the most enemies in 3 minutes!");
            return sb.ToString();
        }
    }
}
