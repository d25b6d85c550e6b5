using Braravo;
using Braravo.Xna.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SameGame
{
    /// <summary>
    /// A specialized kind of sprite that is designed specificly for the SameGame.
    /// </summary>
    public class Block : Sprite
    {
        // Private Consts

        /// <summary>
        /// The width of the block.
        /// </summary>
        private const int BlockWidth = 32;

        /// <summary>
        /// The height of the block.
        /// </summary>
        private const int BlockHeight = 32;

        /// <summary>
        /// The speed at which the block falls.
        /// </summary>
        private const float FallSpeed = 1200;

        // Public Fields

        /// <summary>
        /// The location of the block in block space (X and Y multiples of BlockWidth and BlockHeight).
        /// </summary>
        public Point Location;

        /// <summary>
        /// The multiplier used for scoring.
        /// </summary>
        public int Multiplier
        {
            // Only 1, 2, 3 and 5 pick a frame. Any other value changes the multiplier but keeps
            // the previous Source. Frames sit side by side in the top row, so 5 uses the fourth
            // cell at x = 96.
            get { return multiplier; }
            set 
            { 
                multiplier = value;

                if (value == 1)
                    Source = new Rectangle(0, 0, BlockWidth, BlockHeight);
                else if (value == 2)
                    Source = new Rectangle(BlockWidth, 0, BlockWidth, BlockHeight);
                else if (value == 3)
                    Source = new Rectangle(BlockWidth * 2, 0, BlockWidth, BlockHeight);
                else if (value == 5)
                    Source = new Rectangle(BlockWidth * 3, 0, BlockWidth, BlockHeight);
            }
        }

        /// <summary>
        /// The multiplier used for scoring.
        /// </summary>
        private int multiplier = 1;

        /// <summary>
        /// Is this piece selected?
        /// </summary>
        private bool selected = false;

        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Block"/> class.
        /// </summary>
        public Block(Texture2D texture)
            : base(texture)
        {
            // Pick a random block color
            int rand = RandomHelper.Integer(4);

            // Integer(4) gives 0 to 3, so each colour has a 1 in 4 chance.
            if (rand == 0)
                Color = Microsoft.Xna.Framework.Color.Red;
            else if (rand == 1)
                Color = Microsoft.Xna.Framework.Color.Blue;
            else if (rand == 2)
                Color = Microsoft.Xna.Framework.Color.Green;
            else
                Color = Microsoft.Xna.Framework.Color.Yellow;

            // Pick a random block multiplier
            rand = RandomHelper.Integer(100);

            // Of the 100 values, 3 give x2, 2 give x3 and 1 gives x5, leaving 94 in 100 at x1.
            if (rand == 33 || rand == 66 || rand == 99)
            {
                Multiplier = 2;
            }
            else if (rand == 25 || rand == 75)
            {
                Multiplier = 3;
            }
            else if (rand == 50)
            {
                Multiplier = 5;
            }
            else
            {
                Multiplier = 1;
            }
        }

        /// <summary>
        /// Is this piece selected?
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// The color of this piece.
        /// </summary>
        public override Microsoft.Xna.Framework.Color Color
        {
            get 
            {

                // Grey applies only to drawing. BlockColor still returns the real colour for
                // matching.
                if (selected)
                    return Microsoft.Xna.Framework.Color.Gray;
                else
                    return base.Color; 
            }
            set 
            { 
                base.Color = value; 
            }
        }

        /// <summary>
        /// Get the piece's color, not the color it draws as.
        /// </summary>
        public Microsoft.Xna.Framework.Color BlockColor
        {
            get { return base.Color; }
        }

        // Methods

        /// <summary>
        /// Runs the piece's logic.
        /// </summary>
        /// <param name="gameTime">GameTime.</param>
        public void Update(GameTime gameTime)
        {
            // Update the position of the block on the screen to where it's supposed to be
            if (Y != Location.Y * Height)
            {
                // Blocks only animate downward. Overshoot is clamped, and a target above the block
                // snaps at once. At 1200 px/s and 1/60 s per frame a block moves 20 px, so a 32 px
                // drop takes two frames.
                Y += (float)(FallSpeed * gameTime.ElapsedGameTime.TotalSeconds);

                if (Y > Location.Y * Height)
                {
                    Y = Location.Y * Height;
                }
            }

            if (X != Location.X * Width)
            {
                // Likewise, blocks only slide right. A target to the left snaps at once.
                X += (float)(FallSpeed * gameTime.ElapsedGameTime.TotalSeconds);

                if (X > Location.X * Width)
                {
                    X = Location.X * Width;
                }
            }
        }
    }
}
