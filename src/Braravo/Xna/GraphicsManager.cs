using Microsoft.Xna.Framework;

using Braravo.Xna.Input;
using Braravo.Xna.Graphics;

using Microsoft.Xna.Framework.Graphics;

namespace Braravo.Xna
{
	/// <summary>

	/// Provides easy to use helper functions for rendering.

	/// </summary>

	public class GraphicsManager : GameComponent
	{

        #region Fields

		/// <summary>
		/// The sprite batch used for drawing.
		/// </summary>
        private SpriteBatch spriteBatch;

		/// <summary>
		/// The main sprite font to use for drawing text.
		/// </summary>
        private SpriteFont spriteFont;

        #endregion

        #region Properties

		/// <summary>

		/// Gets the sprite batch.

		/// </summary>

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

		/// <summary>

		/// Gets the sprite font.

		/// </summary>

        public SpriteFont SpriteFont
        {
            get { return spriteFont; }
        }

        #endregion

        #region Constructor

		/// <summary>

		/// Constructs a new GraphicsManager with the given game instance.

		/// </summary>

		/// <param name="game">The <see cref="Game"/> instance this GraphicsManager is linked to.</param>

        public GraphicsManager(Game game)
            : base(game)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the graphics manager.
        /// </summary>
        public override void Initialize()
        {
            // Needs Game.GraphicsDevice, so this component must be initialized after the graphics
            // device exists. Game adds it only after ApplyChanges.
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            // The "Arial" font asset must be in the content project, or Load throws and the game
            // stops in Initialize.
            spriteFont = Game.Content.Load<SpriteFont>("Arial");
        }

		/// <summary>
		/// Prepares the sprite batch for rendering.
		/// </summary>
        public void Begin()
        {
            // Each Begin must be matched by End before the next Begin. The batch throws on a
            // nested Begin.
            spriteBatch.Begin();
        }

		/// <summary>
		/// Ends the rendering process and renders the produced sprite batch.
		/// </summary>
        public void End()
        {
            spriteBatch.End();
        }

		/// <summary>

		/// Draws a sprite.

		/// </summary>

        public void Draw(Sprite sprite)
        {
            if (sprite.Visible)
            {
                Vector2 position = sprite.Position;
                // Position is the sprite's top-left corner, and adding half the size moves the
                // draw point to its centre. For example, a 32x32 block at (64, 0) is drawn at (80,
                // 16).
                position.X += sprite.Width / 2.0f;
                position.Y += sprite.Height / 2.0f;
                // Z goes in as layer depth. With the parameterless Begin above, draw order follows
                // call order, not depth.
                spriteBatch.Draw(sprite.Texture, position, sprite.Source, sprite.Color, sprite.Rotation, sprite.Origin, sprite.Scale, SpriteEffects.None, sprite.Z);
            }
        }

		/// <summary>

		/// Draws a texture within a rectangular destination.

		/// </summary>

		/// <param name="texture">The texture to draw.</param>

		/// <param name="dest">The rectangle to draw the texture in.</param>

		/// <param name="color">A color mask for the texture.</param>

		public void Draw(Texture2D texture, Rectangle dest, Color color)
        {
            spriteBatch.Draw(texture, dest, color);
        }

		/// <summary>

		/// Draws a string of text.

		/// </summary>

		/// <param name="s">The string to draw.</param>

		/// <param name="pos">The position to start the string at.</param>

		/// <param name="color">The color of the text.</param>

		public void DrawString(string s, Vector2 pos, Color color)
        {
            spriteBatch.DrawString(spriteFont, s, pos, color);
        }

        #endregion
	}
}
