/*
 * Holds a radius, fill colour, border colour and draw depth for a circle, and turns them into a
 * texture through DrawingHelper.CreateCircleTexture when Load is called. Draw then stamps that one
 * texture at any position. Load must run before Draw, and changes to Radius or the colours show
 * only after Load runs again.
 */
#region Using Statements
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace DrawingSystem
{
    /// <summary>
    ///programed to form any sprite from one point
    /// </summary>
    public class CircleBrush
    {
        /*FIELD*/
        private Color _borderColor;
        private Texture2D _circleTexture;
        private Color _color = Color.Black;

        private int _radius = 5;
        private float _layer;


        /*METHODS*/
        public CircleBrush()
        { }

        public CircleBrush(int radius, Color color, Color borderColor)
        {
            _color = color;
            _borderColor = borderColor;
            _radius = radius;
        }

        /*PROPERTIES*/

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public int Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }

        public float Layer
        {
            get { return _layer; }
            set { _layer = value; }
        }

        /*PUBLIC METHODS*/


        public void Load(GraphicsDevice graphicsDevice)
        {
            _circleTexture = DrawingHelper.CreateCircleTexture(graphicsDevice, _radius, _color, _borderColor);
        }


        public void Draw(SpriteBatch spriteBatch, Vector2 position)
        {
            // The origin is about the texture's centre plus one pixel, so position marks the
            // circle's middle. The height half uses integer division, so with an 11 by 11 texture
            // the origin is (6.5, 6).
            spriteBatch.Draw(
                _circleTexture, position,null, Color.White, 0,
                new Vector2(1 + _circleTexture.Width / 2f, 1 + _circleTexture.Height / 2),
                1, SpriteEffects.None, _layer);
        }

    }
}
