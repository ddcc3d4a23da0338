using Exercises;
using Microsoft.Xna.Framework;

namespace Puzzles {
	/// <summary>
	/// Applies interpolation to a matcher of type <typeparamref name="T"/>.
	/// </summary>
	abstract class TimedAnimation<T> : Component2 {
		/// <summary>
		/// Keeps track of where in the curve we're at in ticks.
		/// </summary>
		long elapsedTicks;
		/// <summary>
		/// The runtime of the animation in ticks.
		/// </summary>
		long durationTicks;
		/// <summary>
		/// The ratio of the total runtime.
		/// </summary>
		double progress;

		/// <summary>
		/// The result from the interpolation.
		/// </summary>
		public abstract new T Caption { get; }

		/// <summary>
		/// What the matcher should look like at the beginning of the animation.
		/// </summary>
		protected abstract void OnRewind();

		/// <summary>
		/// What the matcher should look like to follow the current tick placement.
		/// </summary>
		/// <param name="progress">The ratio of the total runtime.</param>
		protected abstract void OnProgress(double progress);

		/// <summary>
		/// What the matcher should look like at the end of the animation.
		/// </summary>
		protected abstract void OnComplete();

		/// <summary>
		/// The total runtime of the animation in seconds.
		/// </summary>
		public double Duration { get => durationTicks / 10000000d; set => durationTicks = (long)(10000000d * value); }

		/// <summary>
		/// Applies interpolation to a matcher of type <typeparamref name="T"/>.
		/// </summary>
		/// <param name="period">The total runtime of the animation in seconds.</param>
		public TimedAnimation(double period) {
			// A zero period makes the first Update go straight to completion.
			durationTicks = (long)(10000000 * period);
			elapsedTicks = 0;
			progress = 0;
		}

		/// <summary>
		/// Moves the interpolation along the tick.
		/// </summary>
		/// <param name="gameTime">Time details about the game loop.</param>
		public override void Update(GameTime gameTime) {
			if (elapsedTicks < durationTicks) {
				// Progress runs from 0 up to just under 1 here; exactly 1 is only reached through
				// OnComplete.
				progress = (double)elapsedTicks / durationTicks;
				OnProgress(progress);

				// Time is added after OnProgress, so the first frame after Open always shows
				// progress 0.
				elapsedTicks += gameTime.ElapsedGameTime.Ticks;
			}
			else {
				progress = 1;
				// Completion is applied before Close, so the end state is set even if Close is
				// overridden.
				OnComplete();
				Close();
			}
		}

		/// <summary>
		/// Starts a fresh animation curve from the beginning.
		/// </summary>
		public override void Open() {
			base.Open();
			elapsedTicks = 0;
			progress = 0;
			OnRewind();
		}

		/// <summary>
		/// Stops the animation by moving the elapsed time to its end.
		/// </summary>
		public override void Close() {
			base.Close();
			// The next Update then takes the completion branch and calls OnComplete again.
			elapsedTicks = durationTicks;
		}

		/// <summary>
		/// Moves the matcher to its start position.
		/// </summary>
		public override void Refresh() {
			base.Refresh();
			// The elapsed time is not reset, so only the look is rewound, not the timer.
			progress = 0;
			OnRewind();
		}
	}
}
