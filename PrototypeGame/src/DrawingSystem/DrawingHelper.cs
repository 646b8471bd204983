/*
 * Builds textures in memory by filling a Color array pixel by pixel and uploading it with SetData.
 * One method makes a bordered circle and the other a flat rectangle.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace DrawingSystem
{
    public static class DrawingHelper
    {
        /// <summary>
        /// A filled circle with a border ring, 2 * radius + 1 pixels across; transparent outside.
        /// </summary>
        public static Texture2D CreateCircleTexture(GraphicsDevice graphicsDevice, int radius, Color color, Color borderColor)
        {
            // The size is always odd so there is a centre pixel at (radius, radius); radius 5
            // gives 11 x 11 pixels centred on (5,5).
            int diameter = 2 * radius + 1;
            Color[] data = new Color[diameter * diameter];
            Vector2 center = new Vector2(radius, radius);
            for (int y = 0; y < diameter; y++)
            {
                for (int x = 0; x < diameter; x++)
                {
                    float distance = Vector2.Distance(new Vector2(x, y), center);
                    // Distance from the centre picks the band: beyond radius is clear, within two
                    // pixels of the edge is border, and the rest is fill. With radius 5, pixel
                    // (5,1) at distance 4 is border and (5,3) at distance 2 is fill.
                    data[y * diameter + x] = distance > radius ? Color.Transparent
                        : distance > radius - 2 ? borderColor : color;
                }
            }
            Texture2D texture = new Texture2D(graphicsDevice, diameter, diameter);
            // The array is row-major, index y * width + x, which is the order SetData fills the
            // texture in.
            texture.SetData(data);
            return texture;
        }

        /// <summary>
        /// A rectangle of one colour.
        /// </summary>
        public static Texture2D CreateRectangleTexture(GraphicsDevice graphicsDevice, int width, int height, Color color)
        {
            Color[] data = new Color[width * height];
            for (int i = 0; i < data.Length; i++)
                data[i] = color;
            Texture2D texture = new Texture2D(graphicsDevice, width, height);
            texture.SetData(data);
            return texture;
        }
    }
}
