using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using DrawingSystem;

namespace PhysicsObjects
{
    /// <summary>
    /// A unit's physics object: its own body, its geom (and a sensor geom for sensing units) and how
    /// it is drawn. Loading does not add anything to the simulator; the managers do that.
    /// </summary>
    public class GenPhyObj
    {
        private CircleBrush _circleBrush;
        private Texture2D _texture;
        private float _scale;

        public Body Body { get; private set; }
        public Geom Geom { get; private set; }
        public Geom SensorGeom { get; private set; }
        public bool IsSensing { get; private set; }
        public Vector2 AttackDirection { get; set; }

        public Vector2 Position
        {
            get { return Body.Position; }
        }

        /// <summary>
        /// A circle of radius; when geomData.IsSensor, also a sensor circle of sensorRadius.
        /// </summary>
        public void LoadasBall(GraphicsDevice graphicsDevice, PhysicsSimulator physicsSimulator, Body body, GeomData geomData, Color color, Color borderColor, int radius, int sensorRadius)
        {
            Body = CreateBody(body);
            Geom = CreateGeom(new Geom(Body, radius), geomData);
            if (geomData.IsSensor)
            {
                SensorGeom = CreateGeom(new Geom(Body, sensorRadius), geomData);
                IsSensing = true;
            }
            _circleBrush = new CircleBrush(radius, color, borderColor);
            _circleBrush.Load(graphicsDevice);
        }

        /// <summary>
        /// A box the size of the texture times scale, drawn as the texture.
        /// </summary>
        public void LoadAsTexture(GraphicsDevice graphicsDevice, PhysicsSimulator physicsSimulator, Color color, Color borderColor, Texture2D texture, Body body, GeomData geomData, float scale)
        {
            Body = CreateBody(body);
            Geom = CreateGeom(new Geom(Body, texture.Width * scale, texture.Height * scale), geomData);
            _texture = texture;
            _scale = scale;
        }

        /// <summary>
        /// Centred on the body.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            if (_texture == null)
                _circleBrush.Draw(spriteBatch, Body.Position);
            else
                spriteBatch.Draw(_texture, Body.Position, null, Color.White, 0,
                    new Vector2(_texture.Width / 2f, _texture.Height / 2f), _scale, SpriteEffects.None, 0);
        }

        private static Body CreateBody(Body template)
        {
            Body body = new Body();
            body.IsStatic = template.IsStatic;
            body.Position = template.Position;
            body.Mass = template.Mass;
            return body;
        }

        private static Geom CreateGeom(Geom geom, GeomData geomData)
        {
            geom.CollidesWith = geomData.CollidesWith;
            geom.CollisionCategories = geomData.CollisionCategories;
            geom.CollisionEnabled = geomData.CollisionEnabled;
            geom.CollisionGroup = geomData.CollisionGroup;
            geom.ContainerTID = geomData.ContainerTID;
            geom.FrictionCoefficient = geomData.FrictionCoefficient;
            geom.IsSensor = geomData.IsSensor;
            geom.RestitutionCoefficient = geomData.RestitutionCoefficient;
            return geom;
        }
    }
}
