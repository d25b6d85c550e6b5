using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Braravo.Xna.Input;

namespace Braravo.Xna
{
	/// <summary>

	/// Screen state.

	/// </summary>

	public enum ScreenState
	{

		/// <summary>

		/// State is entering (transition on).

		/// </summary>

		TransitionOn = 0,

		/// <summary>

		/// State is active.

		/// </summary>

		Active = 1,

		/// <summary>

		/// State is exiting (transition off).

		/// </summary>

		TransitionOff = 2,

		/// <summary>

		/// State is ready to exit.

		/// </summary>

		Exiting = 3,

		/// <summary>

		/// State is waiting for event.

		/// </summary>

		Waiting = 4

	}
}
