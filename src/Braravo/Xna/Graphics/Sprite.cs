using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Braravo.Xna.Graphics
{    
    // Summary

    /// <summary>
    /// Encapsulates information about a sprite, including position, rotation, scale, origin, texture, source rectangle and z.
    /// </summary>

    public class Sprite
    {
        // Fields

        /// <summary>
        /// The sprite's texture.
        /// </summary>

        private Texture2D texture;

        /// <summary>
        /// The sprite's source rect in the texture.
        /// </summary>

        private Rectangle source;

        /// <summary>
        /// The sprite's position.
        /// </summary>

        private Vector2 position;

        /// <summary>
        /// The sprite's colour to mod the texture by.
        /// </summary>

        private Color color;

        /// <summary>
        /// The rotation of the sprite.
        /// </summary>

        private float rotation;

        /// <summary>
        /// The sprite's origin.
        /// </summary>

        private Vector2 origin;

        /// <summary>
        /// The sprite's scale.
        /// </summary>

        private Vector2 scale;

        /// <summary>
        /// The z which to draw the sprite at.
        /// </summary>

        private float z;

        /// <summary>
        /// If the sprite should be draw or not.
        /// </summary>

        private bool visible; 

        // Properties

        /// <summary>
        /// The sprite's texture.
        /// </summary>
        
        public virtual Texture2D Texture
        {
            // Position is the top-left corner, while Origin defaults to the centre of Source so
            // that rotation and scale pivot around the middle.
            get { return texture; }
            set 
            {
                texture = value;
                // Setting Texture resets Source to the whole texture and Origin to its centre,
                // discarding earlier values. Set Texture before either of them. A null value
                // throws here.
                source = new Rectangle(0, 0, texture.Width, texture.Height);
                origin = new Vector2((float)texture.Width / 2, (float)texture.Height / 2);
            }
        }

        /// <summary>
        /// The sprite's source rect in the texture.
        /// </summary>
        
        public virtual Rectangle Source
        {
            get { return source; }
            set 
            {
                source = value;
                // Setting Source recentres Origin: a 32x32 source gives (16, 16). A custom Origin
                // has to be set after Source.
                origin = new Vector2((float)value.Width / 2, (float)value.Height / 2);
            }
        }

        /// <summary>
        /// The width of the sprite.
        /// </summary>

        public virtual int Width
        {
            get { return source.Width; }
        }

        /// <summary>
        /// The height of the sprite.
        /// </summary>

        public virtual int Height
        {
            get { return source.Height; }
        }

        /// <summary>
        /// The sprite's position.
        /// </summary>
        
        public virtual Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// The sprite's position on the X axis.
        /// </summary>

        public virtual float X
        {
            get { return position.X; }
            set { position.X = value; }
        }

        /// <summary>
        /// The sprite's position on the Y axis.
        /// </summary>

        public virtual float Y
        {
            get { return position.Y; }
            set { position.Y = value; }
        }

        /// <summary>
        /// The sprite's bounding rectangle.
        /// </summary>

        public virtual Rectangle Rectangle
        {
            // Uses the unscaled source size and ignores rotation. The position is truncated to
            // int.
            get { return new Rectangle((int)position.X, (int)position.Y, source.Width, source.Height); }
        }

        /// <summary>
        /// The sprite's colour to mod the texture by.
        /// </summary>

        public virtual Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// The rotation of the sprite.
        /// </summary>
        
        public virtual float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        /// <summary>
        /// The sprite's origin.
        /// </summary>
        
        public virtual Vector2 Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        /// <summary>
        /// The sprite's scale.
        /// </summary>
        
        public virtual Vector2 Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// The z which to draw the sprite at.
        /// </summary>
        
        public virtual float Z
        {
            get { return z; }
            set 
            {
                z = value;

                // Clamps to 0 to 1, the layer depth range SpriteBatch uses. For example, 1.5
                // becomes 1 and -0.2 becomes 0.
                if (z > 1)
                    z = 1;
                else if (z < 0)
                    z = 0;
            }
        }

        /// <summary>
        /// If the sprite should be draw or not.
        /// </summary>
        
        public virtual bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Sprite"/> class.
        /// </summary>

        public Sprite()
        {
            visible = true;

            position = new Vector2(0, 0);
            color = Color.White;
            rotation = 0;
            scale = new Vector2(1, 1);
            // Texture and Source stay unset here and must be assigned before Draw.
            z = 0;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sprite"/> class to a given texture.
        /// </summary>
        /// <param name="texture">The texture to represent the sprite.</param>

        public Sprite(Texture2D texture)
            : this()
        {
            this.texture = texture;
            
            source = new Rectangle(0, 0, texture.Width, texture.Height);
            origin = new Vector2((float)texture.Width / 2, (float)texture.Height / 2);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sprite"/> class to a given texture and rectangle source.
        /// </summary>
        /// <param name="texture">The texture to represent the sprite.</param>
        /// <param name="source">The source rectangle in the texture.</param>

        public Sprite(Texture2D texture, Rectangle source)
            : this()
        {
            this.texture = texture;
            this.source = source;
            // Width and Height read the source just assigned, so the origin is its centre, not the
            // texture's.
            origin = new Vector2((float)Width / 2, (float)Height / 2);
        }

        /// <summary>
        /// Draws the sprite to a given SpriteBatch.
        /// </summary>
        /// <param name="spriteBatch"></param>

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            if (visible)
            {
                Vector2 pos = position;

                // Because the origin is the source centre, adding half the size makes an
                // unrotated, unscaled sprite's top-left land on position. A 32x32 sprite at (0, 0)
                // is drawn with its pivot at (16, 16).
                pos.X += Width / 2f;
                pos.Y += Height / 2f;

                spriteBatch.Draw(texture, pos, source, color, rotation, origin, scale, SpriteEffects.None, z);
            }
        }

        /// <summary>
        /// Moves the sprite by a given vector.
        /// </summary>
        /// <param name="vec">The vector to move the sprite by.</param>

        public void Move(Vector2 vec)
        {
            // This goes through the virtual X and Y, so overrides in subclasses see the move.
            X += vec.X;
            Y += vec.Y;
        }

        /// <summary>
        /// Moves the sprite by a given float and float.
        /// </summary>
        /// <param name="x">The x to move the sprite by.</param>
        /// <param name="y">The y to move the sprite by.</param>

        public void Move(float x, float y)
        {
            X += x;
            // Same as above: the virtual X and Y setters are used.
            Y += y;
        }
    }
}
