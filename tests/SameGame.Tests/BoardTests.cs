/*
 * Starts the real game for each test and recolours the board with Checker, so that only the blocks
 * a test paints can form groups. The tests then hover or click at cell centres and read the main
 * screen's private fields to check selection, prices, removal, falling blocks, closing columns,
 * single removes and the end of the game. The board is 25 columns of 15 cells, each 32 pixels
 * square.
 */
using System.Linq;
using Braravo.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;
using static SameGame.Tests.GameDriver;

namespace SameGame.Tests
{
    /// <summary>
    /// The board: start, hover, left and right click, game over.
    /// </summary>
    public class BoardTests
    {
        /// <summary>
        /// A colour that the checkered board doesn't use, for the groups that a test paints.
        /// </summary>
        static readonly Color Paint = Color.Purple;

        /// <summary>
        /// A fresh game has 25 × 15 = 375 blocks, a score of 0 and three single removes, and the
        /// high-score table is filled with its default names.
        /// </summary>
        [Fact]
        public void StartOpensAnEightHundredBySixHundredWindowWithANewBoard()
        {
            Game game = Start();
            PresentationParameters parameters = game.GraphicsDevice.PresentationParameters;
            Assert.Equal(800, parameters.BackBufferWidth);
            Assert.Equal(600, parameters.BackBufferHeight);
            Assert.NotNull(game.GraphicsManager.SpriteFont);
            Assert.Equal("Player 1", game.HighScores[0].name);

            MainScreen main = Assert.IsType<MainScreen>(Assert.Single(Screens(game)));
            Assert.Equal(ScreenState.Active, main.State);
            Block[][] blocks = Get<Block[][]>(main, "blocks");
            Assert.Equal(25, blocks.Length);
            Assert.All(blocks, column => Assert.Equal(15, column.Length));
            Assert.Equal(375, Get<int>(main, "blocksLeft"));
            Assert.Equal(0, Get<int>(main, "score"));
            Assert.Equal(3, Get<int>(main, "singleRemoves"));
        }

        [Fact]
        public void HoverSelectsTheConnectedGroupOfOneColourAndPricesIt()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Block[][] blocks = Checker(main);
            // The three painted cells form an L: (5,5), (6,5) and (6,6). Hovering at (6,6) can
            // only reach (5,5) through (6,5), so the group must be found by following neighbours.
            blocks[5][5].Color = blocks[6][5].Color = blocks[6][6].Color = Paint;
            blocks[5][5].Multiplier = 2;
            blocks[6][5].Multiplier = 3;

            Hover(game, Cell(6, 6));

            Assert.Equal(3, Get<int>(main, "selected"));
            // A group of n blocks is worth (n − 2)² + 1 times the product of its multipliers. Here
            // n = 3 and the multipliers are 2, 3 and 1, so the group is worth (1 + 1) · 6 = 12.
            Assert.Equal(((3 - 2) * (3 - 2) + 1) * 2 * 3, Get<int>(main, "worth"));
            Assert.True(blocks[5][5].Selected && blocks[6][5].Selected && blocks[6][6].Selected);
            Assert.Equal(3, blocks.SelectMany(column => column).Count(block => block.Selected));
            // A selected block is drawn gray through Color, while BlockColor keeps its own colour.
            Assert.Equal(Color.Gray, blocks[5][5].Color);
            Assert.Equal(Paint, blocks[5][5].BlockColor);
        }

        [Fact]
        public void HoverOnASingleBlockIsWorthNothingAndOnAnEmptyCellSelectsNothing()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Block[][] blocks = Checker(main);

            // On the checkered board every block is alone in its colour. A hover on a visible
            // block therefore selects just that block, which is worth 0. Once the block is hidden,
            // hovering on its cell selects nothing.
            Hover(game, Cell(8, 3));
            Assert.Equal(1, Get<int>(main, "selected"));
            Assert.Equal(0, Get<int>(main, "worth"));
            Assert.True(blocks[8][3].Selected);

            blocks[8][3].Visible = false;
            Hover(game, Cell(8, 3));
            Assert.Equal(0, Get<int>(main, "selected"));
            Assert.DoesNotContain(blocks.SelectMany(column => column), block => block.Selected);
        }

        [Fact]
        public void LeftClickRemovesTheGroupAfterItShrinksThenBlocksFallAndEmptyColumnsClose()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Block[][] blocks = Checker(main);

            // All of column 0 and the two lowest blocks of column 1: 17 blocks
            for (int y = 0; y < 15; y++)
                blocks[0][y].Color = Paint;
            blocks[1][13].Color = blocks[1][14].Color = Paint;
            // These colours are saved so that the shifts can be checked after the removal: the 13
            // blocks of column 1 that stay, and all of column 2.
            Color[] column1 = blocks[1].Take(13).Select(block => block.BlockColor).ToArray();
            Color[] column2 = blocks[2].Select(block => block.BlockColor).ToArray();

            // After the 0.1 s click frame and 0.1 s more, the group is still shown shrinking: its
            // scale is below 1 and blocksLeft hasn't changed. Removal waits for the shrink to end.
            Click(game, Cell(1, 14), seconds: 0.1);
            Update(game, 0.1);

            Assert.Equal(375, Get<int>(main, "blocksLeft"));
            Assert.True(blocks[0][0].Visible);
            Assert.True(blocks[0][0].Scale.X < 1);

            // Another 0.1 s completes the removal. The score is (17 − 2)² + 1 = 226 and 358 blocks
            // are left. Column 0 is emptied and closes up, so the 13 remaining blocks of column 1
            // fall two rows, to rows 2 to 14, and move into column 0. Column 2 moves into column
            // 1, and the last column, 24, is left empty.
            Update(game, 0.1);

            Assert.Equal((17 - 2) * (17 - 2) + 1, Get<int>(main, "score"));
            Assert.Equal(375 - 17, Get<int>(main, "blocksLeft"));
            Assert.False(blocks[0][0].Visible);
            Assert.False(blocks[0][1].Visible);
            Assert.Equal(column1, blocks[0].Skip(2).Select(block => block.BlockColor));
            Assert.Equal(column2, blocks[1].Select(block => block.BlockColor));
            Assert.DoesNotContain(blocks[24], block => block.Visible);
        }

        [Fact]
        public void RightClickRemovesASingleBlockThreeTimesAGameAndNotAFourth()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Block[][] blocks = Checker(main);

            // A left click leaves a single block
            Click(game, Cell(10, 14));
            // A left click on a block that stands alone removes nothing, so the count stays at
            // 375.
            Update(game, 0.3);
            Assert.Equal(375, Get<int>(main, "blocksLeft"));

            for (int i = 1; i <= 4; i++)
            {
                Click(game, Cell(10, 14), right: true);
                Update(game, 0.3);

                // For i = 1 to 4, the counts run 374, 373, 372, 372 and the single removes run 2,
                // 1, 0, 0. The fourth right click does nothing.
                Assert.Equal(375 - System.Math.Min(i, 3), Get<int>(main, "blocksLeft"));
                Assert.Equal(System.Math.Max(3 - i, 0), Get<int>(main, "singleRemoves"));
            }

            // The three removals at the bottom let column 10 fall three rows, so rows 0 to 2 are
            // empty and row 3 is still filled.
            Assert.False(blocks[10][2].Visible);
            Assert.True(blocks[10][3].Visible);
        }

        [Fact]
        public void TheGameIsOverWhenNoBlocksOrNoMovesAreLeftAndNotWhileASingleRemoveIs()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Block[][] blocks = Checker(main);

            // The checkered board has no group, so the game goes on only while single removes are
            // left. Two painted neighbours make a move again. With no blocks left, the game is
            // over even though single removes remain, and one frame sets gameOver.
            Assert.False(main.IsGameOver());

            Set(main, "singleRemoves", 0);
            Assert.True(main.IsGameOver());

            blocks[3][7].Color = blocks[3][8].Color = Paint;
            Assert.False(main.IsGameOver());

            Set(main, "singleRemoves", 3);
            Set(main, "blocksLeft", 0);
            Assert.True(main.IsGameOver());

            Update(game, 0.02);
            Assert.True(Get<bool>(main, "gameOver"));
        }
    }
}
