/*
 * Holds the data for one world object as a mutable value type. BoundingType, Name, TextureAsset
 * and DScale are left for the content serializer, while the members marked ContentSerializerIgnore
 * are kept out of serialized content. Scale is stored once as a float and reached through either
 * Scale or DScale. Because World is a struct, a copy has its own fields and changes to it are not
 * shared.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace UnitLibrary
{
	public struct World : IUWorld
	{
        private int _ID;
	    private string boundingType;
	    private Vector2 position;
	    private Vector2 origin;
	    private string name;
	    private string textureAsset;
		private Texture2D texture;
		private float scale;
		private float rotation;

        /// <summary>
        /// Left out of serialized content, so a freshly loaded World has an ID of 0 until one is
        /// set.
        /// </summary>
        [ContentSerializerIgnore]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        public String BoundingType
        {
            get { return boundingType; }
            set { boundingType = value; }
        }

		[ContentSerializerIgnore]
		public Vector2 Position
		{
			get { return position; }
			set { position = value; }
		}

        [ContentSerializerIgnore]
        public float PositionX
        {
            get { return position.X; }
            // Setting this on a copy, such as a World returned from a property, changes only that
            // copy's position.
            set { position.X = value; }
        }

        [ContentSerializerIgnore]
        public float PositionY
        {
            get { return position.Y; }
            set { position.Y = value; }
        }

        [ContentSerializerIgnore]
		public Vector2 Origin
		{
			get { return origin; }
			set { origin = value; }
		}

		public String Name
		{
			get { return name; }
			set { name = value; }
		}

		public String TextureAsset
		{
			get { return textureAsset; }
			set { textureAsset = value; }
		}

		[ContentSerializerIgnore]
		public Texture2D Texture
		{
			get { return texture; }
			set { texture = value; }
		}

        [ContentSerializerIgnore]
		public float Scale
		{
			get { return scale; }
			set { scale = value; }
		}
        /// <summary>
        /// Gives the serializer a double view of the same float field that Scale uses.
        /// </summary>
        [ContentSerializer]
        public double DScale
        {
            get { return scale; }
            // The cast narrows to float, so a value such as 0.1 is kept as the nearest float and
            // reads back slightly different.
            set { scale = (float)value; }
        }

        [ContentSerializerIgnore]
		public float Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}
	}
}
