/*
 * Declares the members a world object exposes for placing and drawing it: position (as a vector
 * and as X and Y), origin, scale, rotation, name, texture, an ID and a bounding type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

namespace UnitLibrary
{
    internal interface IUWorld
    {
        Vector2 Position { get; set; }
        float PositionX { get; set; }
        float PositionY { get; set; }
        Vector2 Origin { get; set; }
        string Name { get; set; }
        string TextureAsset { get; set; }
        Texture2D Texture { get; set; }
        float Scale { get; set; }
        float Rotation { get; set; }

        int ID { get; set; }
        string BoundingType { get; set; }
    }
}
