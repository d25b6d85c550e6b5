using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Braravo.Xna.Graphics
{
	/// <summary>

	/// Counts from a minimum value to a maximum one over a specified interval.

	/// </summary>

	public class AnimationCounter
	{

        #region Fields

		/// <summary>

		/// The <see cref="AnimationCounterType"/> of this counter.

		/// </summary>

        AnimationCounterType type;

		/// <summary>
		/// The length of the counter.
		/// </summary>
        TimeSpan length;

		/// <summary>
		/// The maximum value of the counter.
		/// </summary>
        float max;

		/// <summary>
		/// The minimum value of the counter.
		/// </summary>
        float min;

		/// <summary>
		/// The initial value of the counter.
		/// </summary>
        float initialPosition;

		/// <summary>
		/// The current position of the counter.
		/// </summary>
        float position;

		/// <summary>
		/// The initial direction of the counter.
		/// </summary>
        int initialDirection;

		/// <summary>
		/// The current direction of the counter.
		/// </summary>
        int direction;

		/// <summary>
		/// Whether or not the counter has started.
		/// </summary>
        bool started;

		/// <summary>
		/// Whether or not the counter has finished.
		/// </summary>
        bool finished;

		#endregion

        #region Properties

		/// <summary>

		/// Gets the <see cref="AnimationCounterType"/>.

		/// </summary>

        public AnimationCounterType Type
        {
            get { return type; }
        }

		/// <summary>

		/// Gets the length of the counter.

		/// </summary>

        public TimeSpan Length
        {
            get { return length; }
        }

		/// <summary>

		/// Gets the maximum value of the counter.

		/// </summary>

        public float Max
        {
            get { return max; }
        }

		/// <summary>

		/// Gets the minimum value of the counter.

		/// </summary>

        public float Min
        {
            get { return min; }
        }

		/// <summary>

		/// Gets the current value of the counter.

		/// </summary>

        public float Position
        {
            get { return position; }
        }

		/// <summary>

		/// Gets the current counter direction.

		/// </summary>

        public int Direction
        {
            get { return direction; }
        }

		/// <summary>

		/// Gets a value indicating whether or not the counter has started.

		/// </summary>

        public bool Started
        {
            get { return started; }
        }

		/// <summary>

		/// Gets a value indicating whether or not the counter has finished.

		/// </summary>

        public bool Finished
        {
            get { return finished; }
        }

		#endregion

		#region Constructor

		/// <summary>

		/// Constructs a new AnimationCounter with the specified length and a min and max value of 0 and 1.

		/// </summary>

		/// <param name="length">The length of the counter.</param>

		public AnimationCounter(TimeSpan length)
            : this(length, 0.0f, 1.0f)
        {
        }

        /// <summary>
        /// Constructs a new counter with the specified length and range.
        /// </summary>
        /// <param name="length">The length of the counter.</param>
        /// <param name="min">The minimum value the counter can be.</param>
        /// <param name="max">The maximum value the counter can be.</param>
        public AnimationCounter(TimeSpan length, float min, float max)
            : this(AnimationCounterType.Single, length, min, max)
        {
        }

        /// <summary>
        /// Constructs a new counter with the specified type and length and range.
        /// </summary>
        /// <param name="type">The counter type.</param>
        /// <param name="length">The length of the counter.</param>
        /// <param name="min">The minimum value the counter can be.</param>
        /// <param name="max">The maximum value the counter can be.</param>
        public AnimationCounter(AnimationCounterType type, TimeSpan length, float min, float max)
            : this(type, length, min, max, min)
        {
        }

        /// <summary>
        /// Constructs a new counter with the specified type and length and range.
        /// </summary>
        /// <param name="type">The counter type.</param>
        /// <param name="length">The length of the counter.</param>
        /// <param name="min">The minimum value the counter can be.</param>
        /// <param name="max">The maximum value the counter can be.</param>
        /// <param name="position">The initial counter position.</param>
        public AnimationCounter(AnimationCounterType type, TimeSpan length, float min, float max, float position)
            : this(type, length, min, max, position, 1)
        {
        }

        /// <summary>
        /// Constructs a new counter with the specified type and length and range.
        /// </summary>
        /// <param name="type">The counter type.</param>
        /// <param name="length">The length of the counter.</param>
        /// <param name="min">The minimum value the counter can be.</param>
        /// <param name="max">The maximum value the counter can be.</param>
        /// <param name="position">The initial counter position.</param>
        /// <param name="direction">The initial counter direction.</param>
        public AnimationCounter(AnimationCounterType type, TimeSpan length, float min, float max, float position, int direction)
        {
            // Min should always be less than max
            if (min > max)
            {
                // Swapping keeps min <= max and flips the direction, so a counter from 1 to 0
                // becomes the range 0..1 counting down. It starts at 1 because the chained
                // constructors pass the given min as the position.
                float swap = min;
                min = max;
                max = swap;
                direction *= -1;
            }

            this.type = type;
            this.length = length;
            this.min = min;
            this.max = max;
            
            // Check position is valid
            if (position < min || position > max)
                throw new ArgumentException("Position is outside of the min / max range", "position");

            // The position is checked against the swapped range, so it must lie in [min, max]
            // whatever order the bounds were given in.
            this.position = position;
            // Kept so that Reset can rewind to this position.
            this.initialPosition = position;

            // Check direction is valid
            if (direction != -1 && direction != 1)
                throw new ArgumentException("Direction can only be 1 or -1", "direction");

            // The check runs after the swap, so a direction of 1 with reversed bounds has already
            // become -1 here.
            this.direction = direction;
            // Kept so that Reset can restore this direction, including any flip made by the swap.
            this.initialDirection = direction;

            // Started and finished
            this.started = false;
            // Update does nothing until Start is called.
            this.finished = false;
        }

        #endregion

        #region Public Methods

		/// <summary>

		/// Updates the counter value.

		/// </summary>

		/// <param name="gameTime">A snapshot of timing values.</param>

        public void Update(GameTime gameTime)
        {
            // Nothing moves before Start or after finishing. Only Reset clears finished.
            if (started && !finished)
            {
                // The step is the elapsed fraction of the length times the range. For a range of
                // 0..10 and a length of 1 s, an update of 0.5 s moves by 5. A zero length covers
                // the whole range in one update.
                float increment;

                // If the length is zero, a single frame will be all we need -- speed up animation
                if (length == TimeSpan.Zero)
                    increment = max - min;
                else
                    increment = (max - min) * (float)(gameTime.ElapsedGameTime.TotalMilliseconds / length.TotalMilliseconds);

                // Move the counter
                position += increment * direction;

                // Got to the end?
                if (position <= min || position >= max)
                {
                    // Clamp the position to maintain the min/max bounds
                    position = MathHelper.Clamp(position, min, max);

                    // The position is clamped before this point, so any overshoot is dropped. Loop
                    // lands exactly on min, and 1.2 s of a 1 s loop gives 0, not 0.2. Oscilate
                    // stays on the bound it reached and only reverses.
                    if (type == AnimationCounterType.Loop)
                        // Jump back to minimum and continue
                        position = min;
                    else if (type == AnimationCounterType.Oscilate)
                        // Reverse direction
                        direction *= -1;
                    else
                        // Didn't want looping, we're done
                        finished = true;
                }
            }
        }

        /// <summary>
        /// Starts the counter.
        /// </summary>
        public void Start()
        {
            // Start also throws after the counter has finished. Call Reset before starting it
            // again.
            if (started)
                throw new InvalidOperationException("Animation counter has already started");

            started = true;
        }

		/// <summary>
		/// If the counter is running, the counter is (immediately) finished.
		/// </summary>
		public void Finish()
		{
			// Finish is only valid on a running counter. It leaves the position where it is.
			if (!started)
				throw new InvalidOperationException("Animation counter has not yet been started");

			if (finished)
				throw new InvalidOperationException("Animation counter has already finished");

			// Set it as done
			finished = true;
		}

		/// <summary>
		/// Resets the counter.
		/// </summary>
		public void Reset()
		{
			// Only the running state is rewound. Type, length and range stay as constructed.
			position = initialPosition;
			direction = initialDirection;
			started = false;
			finished = false;
		}

		#endregion
	}

	/// <summary>

	/// Used by the <see cref="AnimationCounter"/> class to control the counter behavior.

	/// </summary>

	public enum AnimationCounterType
	{

		/// <summary>
		/// Counts up to the maximum value and then stops.
		/// </summary>

		Single = 0,
		
		/// <summary>
		/// Counts up to the maximum value then resets to the minimum and continues.
		/// </summary>
		
		Loop = 1,

		/// <summary>
		/// Counts up to the maximum value then reverses direction, counting back and forth between the minimum and maximum.
		/// </summary>

		Oscilate = 2

    }
}
