using System;

namespace Braravo.Xna
{
	/// <summary>

	/// An event handler for screen events.

	/// </summary>

	/// <param name="sender">The object that raised the event.</param>

	/// <param name="e">Arguments to use in the event.</param>

	public delegate void ScreenEventHandler(object sender, ScreenEventArgs e);

	/// <summary>

	/// Contains arguments for screen events.

	/// </summary>

	public class ScreenEventArgs : EventArgs
	{

        #region Fields

		/// <summary>
		/// The result of the screen.
		/// </summary>

        object result;

        #endregion

        #region Properties

		/// <summary>

		/// Gets the result of the screen.

		/// </summary>

        public object Result
        {
            get { return result; }
        }

        #endregion

        #region Constructor

		/// <summary>

		/// Constructs a new instance of <see cref="ScreenEventArgs"/>.

		/// </summary>

		/// <param name="result">The result of the close.</param>

        public ScreenEventArgs(object result)
        {
            // Result may be null or any object. Receivers cast with "as", so a non-string result
            // matches none of the menu choices.
            this.result = result;
        }
        #endregion
	}
}
