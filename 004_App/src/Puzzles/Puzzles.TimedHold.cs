using System.Collections.Generic;
using Exercises;
using Game;
using Microsoft.Xna.Framework;

namespace Puzzles {
	/// <summary>
	/// Keeps an inner menu open for a fixed time.
	/// </summary>
	class TimedHold : Component2 {
		/// <summary>
		/// The menu to keep open.
		/// </summary>
		readonly IGameMenu inner;
		/// <summary>
		/// Keeps track of the time before completion.
		/// </summary>
		long elapsedTicks;
		/// <summary>
		/// The total pause time in ticks.
		/// </summary>
		readonly long durationTicks;

		/// <summary>
		/// Keeps an inner menu open for a fixed time.
		/// </summary>
		public TimedHold(double pause, IGameMenu menu) {
			// The timer starts at zero through Refresh; the menu is not opened until Open or
			// Update.
			durationTicks = (long)(pause * 10000000);
			inner = menu;

			Refresh();
		}

		protected override IEnumerable<IGameMenu> GetChildren() {
			yield return inner;
		}

		/// <summary>
		/// Continues the pause timer and keeps the inner menu open.
		/// </summary>
		public override void Update(GameTime gameTime) {
			if (elapsedTicks < durationTicks) {
				// The inner menu is reopened each frame while the timer runs, so closing it from
				// outside does not shorten the pause.
				if (!inner.IsVisible()) {
					inner.Open();
				}

				elapsedTicks += gameTime.ElapsedGameTime.Ticks;
			}
			else {
				Close();
			}
		}

		/// <summary>
		/// Resets the timer and inner menu.
		/// </summary>
		public override void Open() {
			// The hold itself is opened here, and the inner menu is reset and
			// opened.
			base.Open();
			if (inner.IsVisible()) {
				inner.Close();
			}

			elapsedTicks = 0;
			inner.Open();
		}

		/// <summary>
		/// Stops the timer and closes the inner menu.
		/// </summary>
		public override void Close() {
			base.Close();
			if (inner.IsVisible()) {
				inner.Close();
			}
		}

		/// <summary>
		/// Resets the timer.
		/// </summary>
		public override void Refresh() {
			elapsedTicks = 0;
		}

		/// <summary>
		/// Outputs current timer status.
		/// </summary>
		public override string ToString() {
			return string.Format("Delay: {0}/{1}", elapsedTicks, durationTicks);
		}
	}
}
