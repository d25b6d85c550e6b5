/*
 * Builds a screen manager without a game and adds bare screens, then steps the manager with
 * elapsed times. The tests check the screens' states: TransitionOn ending in Active, the focus
 * going to the top screen only, Exit with and without a transition off, and Wait.
 */
using System;
using Braravo.Xna;
using Braravo.Xna.Graphics;
using Microsoft.Xna.Framework;
using Xunit;

namespace SameGame.Tests
{
    /// <summary>
    /// The Braravo screen states that the menu and the High Scores screen run through.
    /// </summary>
    public class ScreenTests
    {
        /// <summary>
        /// A screen with no overrides, so only the base Screen behaviour is tested.
        /// </summary>
        class PlainScreen : Screen
        {
        }

        static void Step(ScreenManager manager, double seconds)
        {
            manager.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
        }

        [Fact]
        public void TransitionOnEndsActiveAndOnlyTheTopScreenHasTheFocus()
        {
            ScreenManager manager = new ScreenManager(null);
            PlainScreen bottom = new PlainScreen();
            PlainScreen top = new PlainScreen();
            // Only the top screen gets a 0.5 s transition on. The bottom screen has none and is
            // Active after the first step. The top one is still in TransitionOn at 0.3 s and is
            // Active at 0.6 s.
            top.TransitionOn = new AnimationCounter(TimeSpan.FromSeconds(0.5));
            manager.AddScreen(bottom);
            manager.AddScreen(top);
            Assert.Equal(ScreenState.TransitionOn, top.State);

            Step(manager, 0.3);
            Assert.Equal(ScreenState.Active, bottom.State);
            Assert.Equal(ScreenState.TransitionOn, top.State);

            Step(manager, 0.3);
            Assert.Equal(ScreenState.Active, top.State);
            Assert.True(top.GotFocus);
            Assert.False(bottom.GotFocus);
        }

        [Fact]
        public void ExitWithoutTransitionOffClosesAtOnceAndWithOneAfterIt()
        {
            ScreenManager manager = new ScreenManager(null);
            PlainScreen plain = new PlainScreen();
            PlainScreen sliding = new PlainScreen();
            sliding.TransitionOff = new AnimationCounter(TimeSpan.FromSeconds(0.5));
            manager.AddScreen(plain);
            manager.AddScreen(sliding);
            Step(manager, 0.02);
            object plainResult = null, slidingResult = null;
            // The handlers record the result that is passed to Exit.
            plain.Close += (sender, e) => plainResult = e.Result;
            sliding.Close += (sender, e) => slidingResult = e.Result;

            // Without a transition off, Exit takes the screen out at once: its state is Exiting,
            // its ScreenManager is null, and Close has already run with "Back".
            plain.Exit("Back");
            Assert.Equal(ScreenState.Exiting, plain.State);
            Assert.Null(plain.ScreenManager);
            Assert.Equal("Back", plainResult);

            // With a 0.5 s transition off, Close isn't raised at 0.3 s. By 0.6 s it has run and
            // the screen has left the manager.
            sliding.Exit("Done");
            Assert.Equal(ScreenState.TransitionOff, sliding.State);
            Step(manager, 0.3);
            Assert.Null(slidingResult);
            Step(manager, 0.3);
            Assert.Null(sliding.ScreenManager);
            Assert.Equal("Done", slidingResult);
        }

        [Fact]
        public void WaitHaltsTheScreenUntilItsTimeHasRunOut()
        {
            ScreenManager manager = new ScreenManager(null);
            PlainScreen screen = new PlainScreen();
            manager.AddScreen(screen);
            Step(manager, 0.02);

            // After two 0.06 s steps the screen is still Waiting, and after a third it is Active
            // again.
            screen.Wait(100);
            Step(manager, 0.06);
            Step(manager, 0.06);
            Assert.Equal(ScreenState.Waiting, screen.State);

            Step(manager, 0.06);
            Assert.Equal(ScreenState.Active, screen.State);
        }
    }
}
