/*
 * Lays out four wall rectangles from the field size and centre. On Load, each wall gets a static
 * physics body and a box geom matching its rectangle. Each wall is drawn as a one-pixel white
 * texture stretched over its rectangle and tinted dark slate grey. Load must run before Draw,
 * since the texture is created only there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using DrawingSystem;

namespace GameObjects
{
    /// <summary>
    /// Four static walls of borderWidth along the inside edges of a width x height field centred on
    /// center. Their geoms are PLACEMENTs, which bullets bounce off.
    /// </summary>
    public class Border
    {
        private readonly Rectangle[] _walls;
        private Texture2D _texture;

        public Border(int width, int height, int borderWidth, Vector2 center)
        {
            // Integer division: a field 1024 wide centred at X 512 starts at left 0, and an odd
            // width puts its extra pixel on the right.
            int left = (int)center.X - width / 2;
            int top = (int)center.Y - height / 2;
            // The top and bottom walls span the full width, so they overlap the side walls at the
            // corners.
            _walls = new Rectangle[]
            {
                new Rectangle(left, top, width, borderWidth),
                new Rectangle(left, top + height - borderWidth, width, borderWidth),
                new Rectangle(left, top, borderWidth, height),
                new Rectangle(left + width - borderWidth, top, borderWidth, height)
            };
        }

        public void Load(GraphicsDevice graphicsDevice, PhysicsSimulator physicsSimulator)
        {
            _texture = DrawingHelper.CreateRectangleTexture(graphicsDevice, 1, 1, Color.White);
            foreach (Rectangle wall in _walls)
            {
                Body body = new Body();
                body.IsStatic = true;
                body.Position = wall.Center.ToVector2();
                Geom geom = new Geom(body, wall.Width, wall.Height);
                geom.ContainerTID = ContainerTypeID.PLACEMENT;
                physicsSimulator.Add(body);
                physicsSimulator.Add(geom);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Rectangle wall in _walls)
                spriteBatch.Draw(_texture, wall, Color.DarkSlateGray);
        }
    }
}
