/*
 * Drives animation counters by hand, feeding each update an elapsed time, and checks how the
 * position moves between min and max. The tests cover counting up, counting down when min is above
 * max, looping and turning around, and how Start, Finish and Reset guard the counter's state. Each
 * test builds its own counters, so no test depends on another.
 */
using System;
using Braravo.Xna.Graphics;
using Microsoft.Xna.Framework;
using Xunit;

namespace SameGame.Tests
{
    /// <summary>
    /// The Braravo animation counter that the screens' transitions and the removal run on.
    /// </summary>
    public class AnimationCounterTests
    {
        /// <summary>
        /// Gives the counter one update whose elapsed time is the given seconds. The total time
        /// stays at zero, so every expected value below follows from the elapsed times alone.
        /// </summary>
        static void Step(AnimationCounter counter, double seconds)
        {
            counter.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
        }

        [Fact]
        public void CountsUpFromMinToMaxOverItsLengthOnlyOnceStarted()
        {
            AnimationCounter counter = new AnimationCounter(TimeSpan.FromSeconds(1));

            // Before Start, an update doesn't move the counter from its min of 0.
            Step(counter, 0.5);
            Assert.Equal(0, counter.Position);

            counter.Start();
            // Half of the 1 s length from 0 to 1 gives 0.5.
            Step(counter, 0.5);
            Assert.Equal(0.5f, counter.Position, 3);
            Assert.False(counter.Finished);

            // The total is now 0.5 + 0.7 = 1.2 s, past the length, so the position is held at the
            // max of 1 instead of 1.2, and the counter finishes.
            Step(counter, 0.7);
            Assert.Equal(1, counter.Position);
            Assert.True(counter.Finished);

            // With a range of 0 to 10, half the length gives 5, and 1.1 s in all finishes it.
            AnimationCounter wide = new AnimationCounter(TimeSpan.FromSeconds(1), 0, 10);
            wide.Start();
            Step(wide, 0.5);
            Assert.Equal(5, wide.Position, 3);
            Step(wide, 0.6);
            Assert.True(wide.Finished);
        }

        [Fact]
        public void CountsDownWhenMinIsAboveMax()
        {
            // With min 1 and max 0 over 0.25 s, the counter starts at 1 with direction -1 and
            // moves 4 per second. So 0.1 s gives 1 − 0.4 = 0.6, and 0.3 s in all would pass 0, so
            // it stops at 0.
            AnimationCounter counter = new AnimationCounter(TimeSpan.FromSeconds(0.25), 1.0f, 0.0f);

            Assert.Equal(1, counter.Position);
            Assert.Equal(-1, counter.Direction);

            counter.Start();
            Step(counter, 0.1);
            Assert.Equal(0.6f, counter.Position, 3);

            Step(counter, 0.2);
            Assert.Equal(0, counter.Position);
            Assert.True(counter.Finished);
        }

        [Fact]
        public void LoopJumpsBackToMinAndOscilateTurnsAroundWithoutFinishing()
        {
            // At 1.2 s both counters are past their max. Loop is expected back at min 0, not at
            // 0.2. Oscilate is held at 1 and turns to direction -1, and a further 0.25 s brings it
            // down to 0.75. Neither type ever finishes.
            AnimationCounter loop = new AnimationCounter(AnimationCounterType.Loop, TimeSpan.FromSeconds(1), 0, 1);
            AnimationCounter oscilate = new AnimationCounter(AnimationCounterType.Oscilate, TimeSpan.FromSeconds(1), 0, 1);
            loop.Start();
            oscilate.Start();

            Step(loop, 1.2);
            Step(oscilate, 1.2);
            Assert.Equal(0, loop.Position);
            Assert.Equal(1, oscilate.Position);
            Assert.Equal(-1, oscilate.Direction);

            Step(oscilate, 0.25);
            Assert.Equal(0.75f, oscilate.Position, 3);
            Assert.False(loop.Finished || oscilate.Finished);
        }

        [Fact]
        public void StartTwiceAndFinishBeforeStartOrTwiceThrowAndResetRewinds()
        {
            AnimationCounter counter = new AnimationCounter(TimeSpan.FromSeconds(1));

            // Finish throws before Start, Start throws on a counter that is already started, and a
            // second Finish throws.
            Assert.Throws<InvalidOperationException>(() => counter.Finish());

            counter.Start();
            Assert.Throws<InvalidOperationException>(() => counter.Start());

            Step(counter, 0.4);
            counter.Finish();
            Assert.True(counter.Finished);
            Assert.Throws<InvalidOperationException>(() => counter.Finish());

            // Reset rewinds the counter to its min and clears Started and Finished. The Start on
            // the last line would throw if Reset left the counter started.
            counter.Reset();
            Assert.Equal(0, counter.Position);
            Assert.False(counter.Started || counter.Finished);
            counter.Start();
        }
    }
}
