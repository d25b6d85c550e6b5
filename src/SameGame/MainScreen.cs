/*
 * Runs a same-colour block puzzle on a 25 by 15 grid of 32 pixel blocks. HandleInput maps the
 * mouse to a cell and flood-selects the matching group through ScanBoardStart and ScanBoard, which
 * also price the group. A click starts removeCounter, and Update shrinks the selected blocks while
 * it runs. When the counter finishes, RemoveSelected banks the price and hides the blocks, then
 * MoveBlocksDown and MoveBlocksLeft close the gaps. Update then checks IsGameOver each frame, and
 * the menu and high score screens report back through Close handlers.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Braravo;
using Braravo.Xna;
using Braravo.Xna.Graphics;


using Microsoft.Xna.Framework.GamerServices;

namespace SameGame
{
    /// <summary>
    /// Contains the gameplay of the game.
    /// </summary>
    public class MainScreen : SameGameScreen
    {

        /// <summary>
        /// 25 columns of 32 pixels give 800 pixels and 15 rows give 480, so the board fills exactly
        /// the area that HandleInput accepts clicks in and ends where Draw's text begins.
        /// </summary>
        private const int BlockColumns = 25;
        private const int BlockRows = 15;
        private const int BlockWidth = 32;
        private const int BlockHeight = 32;

        /// <summary>
        /// Indexed as blocks[x][y], column first, with y growing downward, so y - 1 is the cell
        /// above.
        /// </summary>
        Block[][] blocks;

        Texture2D texture;
        Texture2D overlay;

        int blocksLeft;
        /// <summary>
        /// Size of the group under the pointer; 0 over an empty cell, 1 for a lone block.
        /// </summary>
        int selected;

        /// <summary>
        /// Points the current selection would score, recomputed on every scan and added to score by
        /// RemoveSelected.
        /// </summary>
        int worth;
        int score;

        /// <summary>
        /// Lone blocks the player may still remove with a right click; while above zero IsGameOver
        /// never reports an end unless the board is empty.
        /// </summary>
        int singleRemoves;

		/// <summary>
		/// Controls the removal animation.
		/// </summary>

		AnimationCounter removeCounter;

        /// <summary>
        /// Set once the end is detected, so the high score prompt is shown only once per game;
        /// NewGame clears it.
        /// </summary>
        bool gameOver = false;

        /// <summary>
        /// Constructor.
        /// </summary>
        public MainScreen()
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();

            texture = ScreenManager.Game.Content.Load<Texture2D>("block");
            overlay = ScreenManager.Game.Content.Load<Texture2D>("overlay");

            // The bounds are given reversed, so the constructor swaps them and counts from 1 down
            // to 0 over a quarter second, finishing once it reaches 0.
            removeCounter = new AnimationCounter(System.TimeSpan.FromSeconds(0.25f), 1.0f, 0.0f);

            NewGame();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Blocks animate and removal proceeds only while the screen is Active.
            if (State == ScreenState.Active)
            {
                for (int x = 0; x < BlockColumns; x++)
                {
                    for (int y = 0; y < BlockRows; y++)
                    {
                        blocks[x][y].Update(gameTime);

                        // While the counter runs, each selected block is scaled to the counter's
                        // value, shrinking it from full size toward nothing.
                        if (removeCounter.Started)
                        {
                            // Do removal animation
                            if (blocks[x][y].Selected)
                                blocks[x][y].Scale = new Vector2(removeCounter.Position);
                        }
                    }
                }

                removeCounter.Update(gameTime);

                // Reset leaves the counter stopped, so HandleInput may select and start a new
                // removal on later frames.
                if (removeCounter.Finished)
                {
                    RemoveSelected();
                    removeCounter.Reset();
                }
            }

            // Checked on every frame whatever the state; the gameOver flag keeps the prompt from
            // repeating.
            if (IsGameOver() && !gameOver)
            {
                // The keyboard prompt returns asynchronously, and OnKeyboardInput stores the
                // entered name with the score held at that moment.
                if (HighScores.IsHighScore(score))
                {
                    // Need to add a highscore
                    Guide.BeginShowKeyboardInput(PlayerIndex.One, "You placed " + HighScores.GetRank(score), "Enter your name:", "", OnKeyboardInput, null);
                }

            	gameOver = true;
            }
        }

        /// <summary>
        /// ScreenManager calls this only for the last screen in its list and only while it is
        /// Active, so adding the menu on Escape stops this screen from taking input.
        /// </summary>
        public override void HandleInput(GameTime gameTime)
        {
            base.HandleInput(gameTime);

            if (Input.IsKeyPressed(Keys.Escape))
            {
                MenuScreen screen = new MenuScreen();
                screen.Close += OnMenuScreenClose;
                ScreenManager.AddScreen(screen);
            }

            Point mousePosition = Input.GetMousePosition();

            // The selection is frozen while the removal animation runs, so the blocks being shrunk
            // stay selected.
            if (!removeCounter.Started)
            {
                for (int x = 0; x < BlockColumns; x++)
                {
                    for (int y = 0; y < BlockRows; y++)
                    {
                        blocks[x][y].Selected = false;
                    }
                }

                // Restricting the pointer to the 800 by 480 board keeps point / 32 within 0..24
                // and 0..14 in ScanBoardStart.
                if (mousePosition.X > 0 && mousePosition.Y > 0 && mousePosition.X < 800 && mousePosition.Y < 480)
                {
                    ScanBoardStart(mousePosition);

                    // Groups of two or more are removed with a left click; a lone block needs a
                    // right click and uses up one single remove.
                    if (selected > 1 && Input.IsLeftMouseButtonPressed())
                    {
                        // Remove selected
                        removeCounter.Start();
                    }
                    else if (singleRemoves > 0 && selected == 1 && Input.IsRightMouseButtonPressed())
                    {
                        // Allow them to remove selected when single selected
                        removeCounter.Start();
                        singleRemoves--;
                    }
                }
            }
        }

        public void OnMenuScreenClose(object sender, ScreenEventArgs e)
        {
            // Any result that is not one of the three strings, including a non-string or null,
            // only triggers the wait.
            string result = e.Result as string;

            if (result == "New Game")
                NewGame();
            else if (result == "High Scores")
            {
                HighScoresScreen screen = new HighScoresScreen();
                screen.Close += OnHighScoresScreenClose;
                ScreenManager.AddScreen(screen);
            }
            else if (result == "Exit Game")
                this.Game.Exit();

            // Wait a tiny bit to stop instant click-through
            Wait((int)Input.UpdateInterval.TotalMilliseconds);
        }

        public void OnHighScoresScreenClose(object sender, ScreenEventArgs e)
        {
            // Lets bring the menu back up
            MenuScreen screen = new MenuScreen();
            screen.Close += OnMenuScreenClose;
            ScreenManager.AddScreen(screen);

            // Wait a tiny bit to stop instant click-through
            Wait((int)Input.UpdateInterval.TotalMilliseconds);
        }

        /// <summary>
        /// Runs when the asynchronous keyboard input completes.
        /// </summary>
        private void OnKeyboardInput(IAsyncResult result)
        {
            string text = Guide.EndShowKeyboardInput(result);

            HighScores.AddHighScore(text, score);
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            Graphics.Begin();

            for (int x = 0; x < BlockColumns; x++)
            {
                for (int y = 0; y < BlockRows; y++)
                {
                    Graphics.Draw(blocks[x][y]);
                }
            }

            // Without focus another screen is on top, so the board is covered by an almost opaque
            // white overlay and no text is drawn.
            if (!GotFocus)
                Graphics.Draw(overlay, new Rectangle(0, 0, 800, 600), new Color(255, 255, 255, 220));
            else
            {
                if (!gameOver)
                {
                    Graphics.DrawString("Score: " + score.ToString("#,0") + " / " + blocksLeft + " Blocks Left",
                                        new Vector2(10, 480), Color.White);

                    Graphics.DrawString(selected + " blocks = " + worth.ToString("#,0"),
                                        new Vector2(10, 510), Color.White);

                    // Shows the hint matching the click that HandleInput would accept for the
                    // current selection.
                    if (selected == 1 && singleRemoves > 0)
                        Graphics.DrawString("Right click to remove. " + singleRemoves + " single remove(s) left.",
                                        new Vector2(10, 540), Color.White);
                    else if (selected > 1)
                        Graphics.DrawString("Left click to remove.",
                                        new Vector2(10, 540), Color.White);
                }
                else
                {
                    Graphics.DrawString("Game Over", new Vector2(10, 480), Color.White);

                    Graphics.DrawString("Final Score: " + score.ToString("#,0"),
                                        new Vector2(10, 510), Color.White);

                    Graphics.DrawString(blocksLeft + " Blocks Left",
                                        new Vector2(10, 540), Color.White);
                }
            }

            Graphics.End();
        }

        public void NewGame()
        {
            // Builds a fresh grid rather than reusing blocks, so every cell starts visible and
            // unselected.
            blocks = new Block[BlockColumns][];

            for (int x = 0; x < BlockColumns; x++)
            {
                blocks[x] = new Block[BlockRows];

                for (int y = 0; y < BlockRows; y++)
                {
                    blocks[x][y] = new Block(texture);
                    blocks[x][y].X = x * BlockWidth;
                    // Each block starts one board height (480) plus a random 0 to 100 pixels above
                    // its own cell.
                    blocks[x][y].Y = (y * BlockHeight) - 480.0f - RandomHelper.Float(0, 100);
                    blocks[x][y].Location = new Point(x, y);
                }
            }

            // 25 * 15 = 375 blocks; RemoveSelected counts down from here and IsGameOver ends the
            // game at zero.
            blocksLeft = BlockRows * BlockColumns;
            score = 0;
            singleRemoves = 3;
            selected = 0;
            gameOver = false;
        }

        /// <summary>
        /// Expects a point inside the board; the pixel position is divided by the block size to
        /// pick the starting cell.
        /// </summary>
        private void ScanBoardStart(Point point)
        {
            // Reset this
            worth = 0;

            // Start scanning
            Block start = blocks[point.X / BlockWidth][point.Y / BlockHeight];

            // Empty cells can't be selected
            if (!start.Visible)
            {
                selected = 0;
                return;
            }

            start.Selected = true;
            selected = 1;

            // Grows the selection outward from the start block and adds the number found to
            // selected.
            ScanBoard();

            // A single block is worth nothing
            if (selected > 1)
            {
                // The multipliers of all selected blocks are multiplied together, not added.
                int multiplier = 1;

                for (int x = 0; x < BlockColumns; x++)
                {
                    for (int y = 0; y < BlockRows; y++)
                    {
                        if (blocks[x][y].Selected)
                            multiplier *= blocks[x][y].Multiplier;
                    }
                }

                // Groups of 2 score 1 times the multiplier and the score grows with the square of
                // the size; for example, 4 blocks with multipliers 1, 1, 2 and 1 give ((4 - 2)^2 +
                // 1) * 2 = 10.
                worth = (((int)System.Math.Pow((selected - 2), 2)) + 1) * multiplier;
            }
        }

        /// <summary>
        /// Each pass selects every visible block that touches a selected block of the same colour
        /// in one of the four directions. A block reached only from the right or from below may
        /// have to wait for a later pass, so the method recurses until a pass finds nothing. Each
        /// level then adds its own count to selected.
        /// </summary>
        private void ScanBoard()
        {
            int found = 0;

            for (int x = 0; x < BlockColumns; x++)
            {
                for (int y = 0; y < BlockRows; y++)
                {
                    if (blocks[x][y].Visible && !blocks[x][y].Selected)
                    {
                        if (x > 0 && blocks[x - 1][y].Visible && blocks[x - 1][y].Selected && blocks[x - 1][y].BlockColor == blocks[x][y].BlockColor)
                        {
                            blocks[x][y].Selected = true;
                            found++;
                        }
                        else if (x < BlockColumns - 1 && blocks[x + 1][y].Visible && blocks[x + 1][y].Selected && blocks[x + 1][y].BlockColor == blocks[x][y].BlockColor)
                        {
                            blocks[x][y].Selected = true;
                            found++;
                        }
                        else if (y > 0 && blocks[x][y - 1].Visible && blocks[x][y - 1].Selected && blocks[x][y - 1].BlockColor == blocks[x][y].BlockColor)
                        {
                            blocks[x][y].Selected = true;
                            found++;
                        }
                        else if (y < BlockRows - 1 && blocks[x][y + 1].Visible && blocks[x][y + 1].Selected && blocks[x][y + 1].BlockColor == blocks[x][y].BlockColor)
                        {
                            blocks[x][y].Selected = true;
                            found++;
                        }
                    }
                }
            }

            // Recursion
            if (found > 0)
                ScanBoard();

            // Inc. How many
            selected += found;
        }

        /// <summary>
        /// For a single remove worth is 0, because ScanBoardStart only prices groups of two or
        /// more.
        /// </summary>
        private void RemoveSelected()
        {
            score += worth;

            for (int x = 0; x < BlockColumns; x++)
            {
                for (int y = 0; y < BlockRows; y++)
                {
                    if (blocks[x][y].Selected)
                    {
                        blocks[x][y].Visible = false;
                        blocks[x][y].Selected = false;
                        blocksLeft--;
                    }
                }
            }

            // Gravity runs first; the left shift runs only after MoveBlocksDown has settled every
            // column.
            MoveBlocksDown();
        }

        /// <summary>
        /// Each pass drops every visible block that sits over an empty cell by one row. Passes
        /// repeat until nothing moves, so a block above a gap of three cells needs three passes.
        /// The visible flag and appearance move between the cells; each cell keeps its own Location
        /// and X.
        /// </summary>
        private void MoveBlocksDown()
        {
            int continueDown = 0;

            for (int y = 1; y < BlockRows; y++)
            {
                for (int x = 0; x < BlockColumns; x++)
                {
                    if (!blocks[x][y].Visible && blocks[x][y - 1].Visible)
                    {
                        // Copy properties down
                        blocks[x][y].Visible = true;
                        blocks[x][y].Color = blocks[x][y - 1].Color;
                        blocks[x][y].Multiplier = blocks[x][y - 1].Multiplier;
                        // Copying Y keeps the dropped block at its current screen height instead
                        // of its new cell's height.
                        blocks[x][y].Y = blocks[x][y - 1].Y;
                        blocks[x][y].Scale = blocks[x][y - 1].Scale;

                        blocks[x][y - 1].Visible = false;

                        continueDown++;
                    }
                }
            }

            // Recursion ends because every move lowers a block by one row, so the moves eventually
            // run out.
            if (continueDown > 0)
                MoveBlocksDown();
            else
                MoveBlocksLeft();
        }

        /// <summary>
        /// Goes from column 24 down to 1, and when column x - 1 is completely empty copies column x
        /// into it. This repeats until a pass moves nothing, so runs of empty columns are closed
        /// and all remaining columns end up packed against the left edge.
        /// </summary>
        private void MoveBlocksLeft()
        {
            int continueLeft = 0;

            for (int x = BlockColumns - 1; x > 0; x--)
            {
                bool set = true;

                for (int y = 0; y < BlockRows; y++)
                {
                    if (blocks[x - 1][y].Visible)
                    {
                        set = false;
                        break;
                    }
                }

                if (set)
                {
                    for (int y = 0; y < BlockRows; y++)
                    {
                        if (blocks[x][y].Visible)
                        {
                            // Copy properties left
                            blocks[x - 1][y].Visible = true;
                            blocks[x - 1][y].Color = blocks[x][y].Color;
                            blocks[x - 1][y].Multiplier = blocks[x][y].Multiplier;
                            blocks[x - 1][y].Scale = blocks[x][y].Scale;

                            blocks[x][y].Visible = false;

                            continueLeft++;
                        }
                    }
                }
            }

            if (continueLeft > 0)
                MoveBlocksLeft();
        }

        /// <summary>
        /// Reports the end when the board is empty, or when no single removes remain and no visible
        /// block has a visible neighbour of the same colour in any of the four directions.
        /// </summary>
        public bool IsGameOver()
        {
            // No blocks left
            if (blocksLeft == 0)
                return true;

            // Still have singles left
            if (singleRemoves > 0)
                return false;

            // Blocks left
            for (int x = 0; x < BlockColumns; x++)
            {
                for (int y = 0; y < BlockRows; y++)
                {
                    if (blocks[x][y].Visible)
                    {
                        if (x > 0 && blocks[x - 1][y].Visible && blocks[x - 1][y].BlockColor == blocks[x][y].BlockColor)
                            return false;
                        else if (x < BlockColumns - 1 && blocks[x + 1][y].Visible && blocks[x + 1][y].BlockColor == blocks[x][y].BlockColor)
                            return false;
                        else if (y > 0 && blocks[x][y - 1].Visible && blocks[x][y - 1].BlockColor == blocks[x][y].BlockColor)
                            return false;
                        else if (y < BlockRows - 1 && blocks[x][y + 1].Visible && blocks[x][y + 1].BlockColor == blocks[x][y].BlockColor)
                            return false;
                    }
                }
            }

            return true;
        }
    }
}
