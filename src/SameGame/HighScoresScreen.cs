/*
 * Shows the ten stored scores and a "Back to Menu" label, sliding all text vertically while the
 * screen transitions on or off. LoadContent places the label's hit rectangle once. HandleInput
 * turns the label gray while the mouse hovers over it and exits on a left click or Escape. Draw
 * offsets every line by the two transition positions.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Braravo.Xna;
using Braravo.Xna.Graphics;

namespace SameGame
{
    /// <summary>
    /// Shows the highscores.
    /// </summary>
    public class HighScoresScreen : SameGameScreen
    {
        // Private Fields

        /// <summary>
        /// Rectangle covering the return button.
        /// </summary>
        private Rectangle rectangle;

        /// <summary>
        /// The return button's color.
        /// </summary>
        private Color color;

        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HighScoresScreen"/> class.
        /// </summary>
        public HighScoresScreen()
        {
            // Both transitions are set, so Exit sets the TransitionOff state instead of removing
            // the screen at once.
            TransitionOn = new AnimationCounter(TimeSpan.FromSeconds(0.5));
            TransitionOff = new AnimationCounter(TimeSpan.FromSeconds(0.5));
        }

        /// <summary>
        /// Load the content.
        /// </summary>
        public override void LoadContent()
        {
            base.LoadContent();

            Viewport viewport = ScreenManager.Game.GraphicsDevice.Viewport;
            
            Vector2 backSize = Graphics.SpriteFont.MeasureString("Back to Menu");

            // The label is centred horizontally, 50 pixels above the bottom of the viewport. For
            // example, an 800-wide viewport and 120-wide text give x = 340.
            rectangle = new Rectangle((int)(viewport.Width / 2 - backSize.X / 2), viewport.Height - 50, (int)backSize.X, (int)backSize.Y);
        }

        /// <summary>
        /// Handles input.
        /// </summary>
        public override void HandleInput(GameTime gameTime)
        {
            base.HandleInput(gameTime);

            if (State == ScreenState.Active)
            {
                Point mouse = Input.GetMousePosition();

                // The colour is reset every frame, so the label stays gray only while the mouse is
                // over it.
                color = Color.White;
                if (rectangle.Contains(mouse))
                {
                    color = Color.Gray;

                    if (Input.IsLeftMouseButtonPressed())
                    {
                        Exit();
                        // Returning here keeps the Escape check below from calling Exit a second
                        // time in the same frame.
                        return;
                    }
                }

                // Do label for escape
                if (Input.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Escape))
                    Exit();
            }
        }

        /// <summary>
        /// Draw logic.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Graphics.Begin();
            // The y position is -605 plus 600 times each transition position. When the two
            // positions sum to 1, the title sits at y = -5; when both are 0, it sits 605 pixels
            // above the top.
            Graphics.DrawString("High Scores", new Vector2(5, -605 + TransitionOn.Position * 600 + TransitionOff.Position * 600), Color.White);

            Color color = Color.White;

            for (int i = 0; i < 10; i++)
            {
                // Row colours cycle red, green, blue and yellow, so rows 0, 4 and 8 are red.
                if (i % 4 == 0)
                    color = Color.Red;
                else if (i % 4 == 1)
                    color = Color.Green;
                else if (i % 4 == 2)
                    color = Color.Blue;
                else if (i % 4 == 3)
                    color = Color.Yellow;
                
                // Rows are 40 pixels apart and begin 40 pixels below the title, moving with the
                // same transition offset.
                Graphics.DrawString(HighScores[i].name, new Vector2(100, -565 + (i * 40) + TransitionOn.Position * 600 + TransitionOff.Position * 600), color);
                // The "#,0" format adds group separators, for example 12345 becomes "12,345".
                Graphics.DrawString(HighScores[i].score.ToString("#,0"), new Vector2(500, -565 + (i * 40) + TransitionOn.Position * 600 + TransitionOff.Position * 600), color);
            }

            // The label is drawn only while the screen is Active, which is the same condition
            // under which HandleInput reacts to it.
            if (State == ScreenState.Active)
                Graphics.DrawString("Back to Menu", new Vector2(rectangle.X, rectangle.Y), this.color);
            Graphics.End();
        }
    }
}
