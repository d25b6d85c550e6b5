/*
 * Displays four menu labels stacked around the centre of the window and fades them in through
 * their alpha. Hovering over a label tints it. A left click exits the screen with that label's
 * string code ("New Game", "High Scores", "Exit Game" or "Back"), and Escape exits with "Back".
 * Screen.Exit passes the code on to Close handlers through ScreenEventArgs. The rectangles and
 * colours are built in LoadContent, so HandleInput and Draw depend on LoadContent running first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Braravo.Xna;
using Microsoft.Xna.Framework.Content;
using Braravo.Xna.Graphics;

namespace SameGame
{
    // Summary

    /// <summary>
    /// Menu screen for displaying the menu.
    /// </summary>

    public class MenuScreen : SameGameScreen
    {
        // Fields

        /// <summary>
        /// Array of rectangles to display the options in.
        /// </summary>

        private Rectangle[] rectangles;

        /// <summary>
        /// Array of colors to display the rectangles' options in.
        /// </summary>

        private Color[] colors;

        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MenuScreen"/> class.
        /// </summary>

        public MenuScreen()
        {
            // TransitionOff is left null, so Exit removes the screen and raises Close immediately
            // rather than animating out.
            TransitionOn = new AnimationCounter(TimeSpan.FromSeconds(0.5));
        }

        // Methods

        /// <summary>
        /// Load content.
        /// </summary>

        public override void LoadContent()
        {
            base.LoadContent();

            // Get the window's rectangle
            Rectangle window = ScreenManager.Game.Window.ClientBounds;

            // Measure strings
            Vector2 newSize = Graphics.SpriteFont.MeasureString("New Game");
            // Each label is measured so that its rectangle matches the rendered text and can be
            // centred.
            Vector2 hsSize = Graphics.SpriteFont.MeasureString("High Scores");
            Vector2 exitSize = Graphics.SpriteFont.MeasureString("Exit Game");
            Vector2 backSize = Graphics.SpriteFont.MeasureString("Back to Game");

            // The index order 0 to 3 is shared by rectangles, colors, the exit codes in
            // HandleInput and the strings in Draw.
            rectangles = new Rectangle[4];
            // Rows are offset -40, 0, +40 and +80 from the centre. For example, in an 800x600
            // window, 100x20 text gives x = 350 and y = 290 - 40 = 250.
            rectangles[0] = new Rectangle((int)(window.Width / 2 - newSize.X / 2), (int)(window.Height / 2 - newSize.Y / 2) - 40, (int)newSize.X, (int)newSize.Y);
            rectangles[1] = new Rectangle((int)(window.Width / 2 - hsSize.X / 2), (int)(window.Height / 2 - hsSize.Y / 2), (int)hsSize.X, (int)hsSize.Y);
            rectangles[2] = new Rectangle((int)(window.Width / 2 - exitSize.X / 2), (int)(window.Height / 2 - exitSize.Y / 2) + 40, (int)exitSize.X, (int)exitSize.Y);
            rectangles[3] = new Rectangle((int)(window.Width / 2 - backSize.X / 2), (int)(window.Height / 2 - backSize.Y / 2) + 80, (int)backSize.X, (int)backSize.Y);

            colors = new Color[4];

            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = Color.White;
            }
        }

        /// <summary>
        /// Handle input.
        /// </summary>

        public override void HandleInput(GameTime gameTime)
        {
            base.HandleInput(gameTime);

            // Only proccess input if we're active
            if (State == ScreenState.Active)
            {
                Point mouse = Input.GetMousePosition();

                // All labels are reset to white every frame, so only the label under the mouse
                // keeps its tint.
                for (int i = 0; i < colors.Length; i++)
                {
                    colors[i] = Color.White;
                }

                // The else-if chain handles at most one label per frame; if rectangles overlapped,
                // the earlier index would win.
                if (rectangles[0].Contains(mouse))
                {
                    colors[0] = Color.Red;

                    if (Input.IsLeftMouseButtonPressed())
                    {
                        Exit("New Game");
                        // Returning keeps the Escape check from calling Exit again in the same
                        // frame.
                        return;
                    }
                }
                else if (rectangles[1].Contains(mouse))
                {
                    colors[1] = Color.Green;

                    if (Input.IsLeftMouseButtonPressed())
                    {
                        Exit("High Scores");
                        return;
                    }
                }
                else if (rectangles[2].Contains(mouse))
                {
                    colors[2] = Color.Blue;

                    if (Input.IsLeftMouseButtonPressed())
                    {
                        Exit("Exit Game");
                        return;
                    }
                }
                else if (rectangles[3].Contains(mouse))
                {
                    colors[3] = Color.Yellow;

                    if (Input.IsLeftMouseButtonPressed())
                    {
                        Exit("Back");
                        return;
                    }
                }

                // Do label for escape
                if (Input.IsKeyPressed(Microsoft.Xna.Framework.Input.Keys.Escape))
                    Exit("Back");
            }
        }

        /// <summary>
        /// Draw.
        /// </summary>

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Graphics.Begin();
            // Alpha is TransitionOn.Position scaled to 0 to 255 and cast to byte. For example, a
            // position of 0.5 gives 127.
            Graphics.DrawString("New Game", new Vector2(rectangles[0].X, rectangles[0].Y),
                ColorHelper.ChangeAlpha(colors[0], (byte)(TransitionOn.Position * 255)));
            Graphics.DrawString("High Scores", new Vector2(rectangles[1].X, rectangles[1].Y),
                ColorHelper.ChangeAlpha(colors[1], (byte)(TransitionOn.Position * 255)));
            Graphics.DrawString("Exit Game", new Vector2(rectangles[2].X, rectangles[2].Y),
                ColorHelper.ChangeAlpha(colors[2], (byte)(TransitionOn.Position * 255)));
            Graphics.DrawString("Back to Game", new Vector2(rectangles[3].X, rectangles[3].Y),
                ColorHelper.ChangeAlpha(colors[3], (byte)(TransitionOn.Position * 255)));
            Graphics.End();
        }
    }
}
