/*
 * Ends games with a chosen score while the console's input and output are swapped for strings. The
 * tests then check the prompts that are printed, where the entered name lands in the ten-row
 * table, and the rank text given for a score. The rank test asks a table built without a game.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;
using static SameGame.Tests.GameDriver;

namespace SameGame.Tests
{
    /// <summary>
    /// The high-score table: the name asked at the end of a game, and the ranks.
    /// </summary>
    public class HighScoreTests
    {
        /// <summary>
        /// Ends a game with the given score: no moves and no single removes left.
        /// </summary>
        static string EndGame(Game game, int score, string input)
        {
            // The keyboard dialog reads its line from Console.In and prints to Console.Out, so
            // both are redirected here. They are restored in the finally block because the console
            // is shared by the whole process.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);

            try
            {
                MainScreen main = Board(game);
                Checker(main);
                // Checker leaves no group, and with no single removes left the game is over. The
                // two frames let the end of the game take effect.
                Set(main, "singleRemoves", 0);
                Set(main, "score", score);

                Update(game, 0.02);
                Update(game, 0.02);

                // The name is read on a background task, so the loop polls until the last row of
                // the table changes, giving up after 10 s. With empty input, no name is asked for
                // and the loop ends at once.
                Stopwatch waited = Stopwatch.StartNew();

                while (game.HighScores[9].name == "Player 10" && input != "" && waited.Elapsed < TimeSpan.FromSeconds(10))
                    Thread.Sleep(10);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }

            return output.ToString();
        }

        [Fact]
        public void AScoreAboveTheLowestAsksForANameAndGoesInAtItsRank()
        {
            Game game = Start();
            string output = EndGame(game, 650, "Ann\n");

            // The rank text must be printed exactly once. A score of 650 goes in at index 4, which
            // pushes Player 5 down to index 5 and Player 10 out. The table keeps ten rows.
            Assert.Equal(1, output.Split("You placed 5th").Length - 1);
            Assert.Contains("Enter your name:", output);
            Assert.Equal("Player 4", game.HighScores[3].name);
            Assert.Equal("Ann", game.HighScores[4].name);
            Assert.Equal(650, game.HighScores[4].score);
            Assert.Equal("Player 5", game.HighScores[5].name);
            Assert.Equal("Player 9", game.HighScores[9].name);
            Assert.Throws<ArgumentOutOfRangeException>(() => game.HighScores[10]);
        }

        [Fact]
        public void AScoreThatDoesNotBeatTheLowestAsksNothing()
        {
            Game game = Start();
            // A score of 100 still ends the game, but nothing is printed and the table doesn't
            // change.
            string output = EndGame(game, 100, "");

            Assert.True(Get<bool>(Board(game), "gameOver"));
            Assert.Equal("", output);
            Assert.Equal("Player 10", game.HighScores[9].name);
        }

        [Fact]
        public void TheRankIsTheFirstPlaceThatTheScoreBeats()
        {
            Braravo.HighScores table = new Braravo.HighScores(null, "SameGame");

            // A score must beat a row to take its rank. A score of 100 gets an empty rank and
            // isn't a high score.
            Assert.Equal("1st", table.GetRank(1001));
            Assert.Equal("2nd", table.GetRank(901));
            Assert.Equal("3rd", table.GetRank(850));
            Assert.Equal("10th", table.GetRank(101));
            Assert.Equal("", table.GetRank(100));
            Assert.False(table.IsHighScore(100));
        }
    }
}
