using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Braravo.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

// The games share one display and one saved-games setting: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SameGame.Tests
{
    /// <summary>
    /// Starts the real game under the display and drives it as its own loop does:
    /// the test sets the InputManager's states and updates the ScreenManager.
    /// </summary>
    static class GameDriver
    {
        /// <summary>
        /// The games started, kept to the end of the process: once one game is disposed or
        /// finalized (SDL_Quit), Mesa's GLX crashes the run loop of the next one in the process.
        /// </summary>
        static List<Game> games = new List<Game>();

        /// <summary>
        /// Starts the game for one frame, with its saved games in a new temporary folder.
        /// </summary>
        public static Game Start()
        {
            // Each Start gives the game's saved data a new, empty folder, so every test begins
            // with the default high scores. Restart keeps the variable and so reads what the last
            // game saved.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME",
                Path.Combine(Path.GetTempPath(), "SameGame.Tests", Guid.NewGuid().ToString("N")));

            return Restart();
        }

        /// <summary>
        /// Starts the game for one frame, in the saved-games folder of the last start.
        /// </summary>
        public static Game Restart()
        {
            Game game = new Game();
            games.Add(game);
            // One frame initialises the game, loads its content and opens its first screen.
            game.RunOneFrame();
            return game;
        }

        /// <summary>
        /// Reads a private field.
        /// </summary>
        public static T Get<T>(object target, string name)
        {
            return (T)Field(target, name).GetValue(target);
        }

        /// <summary>
        /// Sets a private field.
        /// </summary>
        public static void Set(object target, string name, object value)
        {
            Field(target, name).SetValue(target, value);
        }

        static FieldInfo Field(object target, string name)
        {
            // GetField with NonPublic does not return private fields declared on a base class, so
            // each base type is searched in turn.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

                if (field != null)
                    return field;
            }

            // An unknown name fails with the type and field named, rather than with a null
            // reference later.
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// The ScreenManager's screens, the top one last.
        /// </summary>
        public static List<Screen> Screens(Game game)
        {
            return Get<List<Screen>>(game.ScreenManager, "screens");
        }

        /// <summary>
        /// The game's board screen.
        /// </summary>
        public static MainScreen Board(Game game)
        {
            // The board is always the bottom screen. Menus and tables are pushed above it.
            return (MainScreen)Screens(game)[0];
        }

        /// <summary>
        /// Runs the screens for the given time.
        /// </summary>
        public static void Update(Game game, double seconds)
        {
            game.ScreenManager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
        }

        /// <summary>
        /// Puts the pointer at a point, no button down, and runs one frame.
        /// </summary>
        public static void Hover(Game game, Point at)
        {
            SetInput(game, Pointer(at), Pointer(at), new KeyboardState());
            Update(game, 0.02);
        }

        /// <summary>
        /// Clicks at a point (the button was down and is now up), runs one frame of the given time and lets go of the input.
        /// </summary>
        public static void Click(Game game, Point at, bool right = false, double seconds = 0.02)
        {
            // The MouseState arguments are x, y, wheel, then left, middle, right and the two extra
            // buttons. A click is the chosen button down in the old state and up in the new one.
            MouseState down = new MouseState(at.X, at.Y, 0, right ? ButtonState.Released : ButtonState.Pressed,
                ButtonState.Released, right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
            SetInput(game, down, Pointer(at), new KeyboardState());
            Update(game, seconds);
            // The input is released afterwards, so the next frame does not see the same click
            // again.
            SetInput(game, Pointer(at), Pointer(at), new KeyboardState());
        }

        /// <summary>
        /// Presses a key (it was down and is now up) with the pointer off the board, runs one frame and lets go of it.
        /// </summary>
        public static void Press(Game game, Keys key)
        {
            SetInput(game, Pointer(Point.Zero), Pointer(Point.Zero), new KeyboardState(key));
            Update(game, 0.02);
            SetInput(game, Pointer(Point.Zero), Pointer(Point.Zero), new KeyboardState());
        }

        /// <summary>
        /// The pointer at a point with no button down.
        /// </summary>
        static MouseState Pointer(Point at)
        {
            return new MouseState(at.X, at.Y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        static void SetInput(Game game, MouseState oldMouse, MouseState mouse, KeyboardState oldKeyboard)
        {
            Set(game.InputManager, "oldMouse", oldMouse);
            Set(game.InputManager, "mouse", mouse);
            Set(game.InputManager, "oldKeyboard", oldKeyboard);
            // The current keyboard is always empty. A key counts as pressed when it was down in
            // the old state and is up now.
            Set(game.InputManager, "keyboard", new KeyboardState());
        }

        /// <summary>
        /// Colours the board so that no two neighbours share a colour, even after blocks fall
        /// (colour (x + 2y) mod 4), all visible with multiplier 1; returns the blocks.
        /// </summary>
        public static Block[][] Checker(MainScreen main)
        {
            Color[] colors = { Color.Red, Color.Blue, Color.Green, Color.Yellow };
            Block[][] blocks = Get<Block[][]>(main, "blocks");

            for (int x = 0; x < 25; x++)
            {
                for (int y = 0; y < 15; y++)
                {
                    // The right neighbour differs by 1 and the neighbour below by 2 (mod 4), so no
                    // two adjacent cells match. For example, (0,0) is red, (1,0) blue and (0,1)
                    // green.
                    blocks[x][y].Color = colors[(x + 2 * y) % 4];
                    blocks[x][y].Multiplier = 1;
                    blocks[x][y].Visible = true;
                }
            }

            return blocks;
        }

        /// <summary>
        /// The centre of a cell of the board, in pixels.
        /// </summary>
        public static Point Cell(int x, int y)
        {
            // Cells are 32 pixels square. For example, Cell(6, 6) is (208, 208).
            return new Point(x * 32 + 16, y * 32 + 16);
        }
    }
}
