/*
 * Drives the menu and the High Scores screen by pressing Escape and clicking fixed points on their
 * entries, and lets 0.6 s pass so that transitions can end. The tests check which screens are on
 * the stack and what state the board is in. The last test checks that a score added before Exit
 * Game is read back by a game restarted in the same saved-games folder.
 */
using System;
using System.Threading;
using Braravo.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static SameGame.Tests.GameDriver;

namespace SameGame.Tests
{
    /// <summary>
    /// The menu, the High Scores screen, and the end of the game.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// The pixel centres of the entries. The four menu entries are 40 pixels apart, and Back to
        /// Menu is near the bottom of the 600-pixel window.
        /// </summary>
        static readonly Point NewGame = new Point(400, 260);
        static readonly Point HighScores = new Point(400, 300);
        static readonly Point ExitGame = new Point(400, 340);
        static readonly Point BackToGame = new Point(400, 380);
        static readonly Point BackToMenu = new Point(400, 560);

        /// <summary>
        /// Opens the menu from the board and lets it come in.
        /// </summary>
        static MenuScreen OpenMenu(Game game)
        {
            // Escape opens the menu, and 0.6 s lets it finish coming in. It sits above the board
            // at index 1.
            Press(game, Keys.Escape);
            Update(game, 0.6);

            MenuScreen menu = Assert.IsType<MenuScreen>(Screens(game)[1]);
            Assert.Equal(ScreenState.Active, menu.State);
            return menu;
        }

        [Fact]
        public void EscapeOpensTheMenuAndNewGameStartsANewBoard()
        {
            Game game = Start();
            MainScreen main = Board(game);
            // These values differ from those of a new board, so New Game's reset to 0, 375 and 3
            // can be seen.
            Set(main, "score", 500);
            Set(main, "blocksLeft", 300);
            Set(main, "singleRemoves", 1);

            OpenMenu(game);
            // The board loses the focus while the menu is on top of it.
            Assert.False(main.GotFocus);
            Click(game, NewGame);

            Assert.Single(Screens(game));
            Assert.Equal(0, Get<int>(main, "score"));
            Assert.Equal(375, Get<int>(main, "blocksLeft"));
            Assert.Equal(3, Get<int>(main, "singleRemoves"));
            Update(game, 0.02);
            Assert.Equal(ScreenState.Active, main.State);
        }

        [Fact]
        public void BackToGameAndEscapeCloseTheMenuAndKeepTheGame()
        {
            Game game = Start();
            MainScreen main = Board(game);
            Set(main, "score", 500);

            OpenMenu(game);
            Click(game, BackToGame);
            Assert.Single(Screens(game));
            Update(game, 0.02);

            // With a whole-second input interval, the input is read again and the board waits only once it has run out
            game.InputManager.UpdateInterval = TimeSpan.FromSeconds(1);
            // The timeout starts at zero here. The Escape set by hand is still reported after 0.6
            // + 0.6 s, and is gone only on the next update.
            Set(game.InputManager, "timeout", 0);
            Set(game.InputManager, "keyboard", new KeyboardState(Keys.Escape));
            game.InputManager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.6)));
            game.InputManager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.6)));
            Assert.True(game.InputManager.IsKeyDown(Keys.Escape));
            game.InputManager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.02)));
            Assert.False(game.InputManager.IsKeyDown(Keys.Escape));

            OpenMenu(game);
            Click(game, BackToGame);
            // After Back to Game, the board is still Waiting 0.6 s later and is Active again once
            // 1.22 s have passed in all.
            Update(game, 0.6);
            Assert.Equal(ScreenState.Waiting, main.State);
            Update(game, 0.6);
            Update(game, 0.02);
            Assert.Equal(ScreenState.Active, main.State);

            OpenMenu(game);
            // Escape also closes the menu at once and keeps the game's score.
            Press(game, Keys.Escape);
            Assert.Single(Screens(game));
            Assert.Equal(500, Get<int>(main, "score"));
        }

        [Fact]
        public void BackToMenuAndEscapeSlideTheHighScoresOutAndBringTheMenuBack()
        {
            Game game = Start();
            OpenMenu(game);
            Click(game, HighScores);
            HighScoresScreen table = Assert.IsType<HighScoresScreen>(Screens(game)[1]);
            Update(game, 0.6);

            // Back to Menu sends the High Scores screen into TransitionOff, and 0.6 s later the
            // menu is back at index 1. Escape does the same and leaves two screens.
            Click(game, BackToMenu);
            Assert.Equal(ScreenState.TransitionOff, table.State);
            Update(game, 0.6);
            Assert.IsType<MenuScreen>(Screens(game)[1]);
            Update(game, 0.6);

            Click(game, HighScores);
            Update(game, 0.6);
            Press(game, Keys.Escape);
            Update(game, 0.6);
            Assert.Equal(2, Screens(game).Count);
            Assert.IsType<MenuScreen>(Screens(game)[1]);
        }

        [Fact]
        public void ExitGameEndsTheGameAndTheTableIsReadBackAtTheNextStart()
        {
            Game game = Start();
            // A score of 5000 goes to the top of the table, ahead of the defaults.
            game.HighScores.AddHighScore("Zed", 5000);

            OpenMenu(game);
            Click(game, ExitGame);

            // Run returns once the game ends; past the time limit the test ends it.
            bool timedOut = false;

            // Run is the real game loop and must return after Exit Game. The timer ends the game
            // after 10 s, so a hang fails the test instead of blocking the run.
            using (new Timer(state => { timedOut = true; game.Exit(); }, null, 10000, Timeout.Infinite))
                game.Run();

            Assert.False(timedOut);

            // Restart keeps the same saved-games folder, so the new game reads the saved table.
            // Zed is first, and Player 9 is pushed down to the last row.
            Game next = Restart();
            Assert.Equal("Zed", next.HighScores[0].name);
            Assert.Equal(5000, next.HighScores[0].score);
            Assert.Equal("Player 9", next.HighScores[9].name);
        }
    }
}
