using System;
using Exercises;
using Microsoft.Xna.Framework;
using Puzzles;

namespace NumberWords {
	/// <summary>
	/// Change position with a Lerp interpolation method.
	/// </summary>
	class PointTween : TimedAnimation<Vector2> {
		/// <summary>
		/// The result from interpolation.
		/// </summary>
		Vector2 current;
		/// <summary>
		/// The starting position.
		/// </summary>
		Vector2 startPosition;
		/// <summary>
		/// The end position.
		/// </summary>
		Vector2 destination;
		/// <summary>
		/// A container with interpolation capabilities.
		/// </summary>
		Point2 target;
		/// <summary>
		/// An array of numbers or floats to apply interpolation upon.
		/// </summary>
		Scalar[] sources;
		/// <summary>
		/// Determines if position should start from current position.
		/// </summary>
		bool retain;

		/// <summary>
		/// The result from interpolation.
		/// </summary>
		public override Vector2 Caption => current;
		/// <summary>
		/// The end position.
		/// </summary>
		public Vector2 Destination { get => destination; set => destination = value; }

		/// <summary>
		/// The end x position.
		/// </summary>
		public float DestinationX { get => destination.X; set { destination.X = value; if (retain) destination.Y = target.Y(); else destination.Y = startPosition.Y; } }

		/// <summary>
		/// A container with interpolation capabilities.
		/// </summary>
		public Point2 Target { get => target; set => target = value; }

		/// <summary>
		/// Retain is set, so the start is read from the two sources on each rewind.
		/// </summary>
		public PointTween(Scalar[] sources, Vector2 end, double period) : this(null, sources, Vector2.Zero, end, period, true) {
			// Nothing to do here.
		}

		public PointTween(Scalar[] sources, Vector2 start, Vector2 end, double period) : this(null, sources, start, end, period, false) {
			// Nothing to do here.
		}

		public PointTween(Point2 source, Vector2 end, double period) : this(source, (Scalar[])null, source.Position(), end, period, true) {
			// Nothing to do here.
		}

		public PointTween(Point2 source, Vector2 start, Vector2 end, double period) : this(source, (Scalar[])null, start, end, period, false) {
			// Nothing to do here.
		}

		public PointTween(Vector2 start, Vector2 end, double period) : this(null, (Scalar[])null, start, end, period, false) {
			// Nothing to do here.
		}

		/// <summary>
		/// Change position with a Lerp interpolation method.
		/// </summary>
		/// <param name="source">The container with interpolation capabilities.</param>
		/// <param name="period">How long the interpolation should take, in seconds.</param>
		/// <param name="retain">Determines if position should start from current position.</param>
		public PointTween(Point2 source, double period = 0d, bool retain = true) : this(source, null, Vector2.Zero, Vector2.Zero, period, retain) {
			// Nothing to do here.
		}

		private PointTween(Point2 source, Scalar[] sources, Vector2 current, Vector2 end, double period, bool retain) : base(period) {
			// Check for expected state.
			if (this.sources != null && this.sources.Length != 2) {
				throw new ArgumentException("Multiple sources requires 2 sources only!");
			}
			if (this.sources != null && (this.sources[0] == null || this.sources[1] == null)) {
				throw new ArgumentNullException("Multiple sources cannot be null!");
			}

			// Set local variables.
			this.sources = sources;
			this.current = current;
			destination = end;
			startPosition = current;
			target = source;
			this.retain = retain;
		}

		/// <summary>
		/// Position should start from the beginning.
		/// </summary>
		protected override void OnRewind() {
			// Check for non-relative values.
			if (!retain) {
				// Fixed starts are applied at once; retained starts are only read here and applied
				// on the first progress.
				current = startPosition;
				ApplyPosition();
			}
			else {
				if (target != null) {
					// Reading the start on each rewind lets the tween continue from wherever the
					// point was moved to.
					startPosition = target.Position();
				}
				else {
					// Needs two sources when no target is given; with neither a retained rewind
					// throws.
					startPosition.X = sources[0].Value();
					startPosition.Y = sources[1].Value();
				}
				current = startPosition;
			}
		}

		/// <summary>
		/// Position should follow the given tick point.
		/// </summary>
		/// <param name="t">The ratio of the total runtime.</param>
		protected override void OnProgress(double t) {
			// A linear blend per axis: from (0,0) to (10,20) at progress 0.25 gives (2.5,5).
			current.X = startPosition.X + (float)((destination.X - startPosition.X) * t);
			current.Y = startPosition.Y + (float)((destination.Y - startPosition.Y) * t);

			ApplyPosition();
		}

		/// <summary>
		/// Position should end at the end position.
		/// </summary>
		protected override void OnComplete() {
			// Move the position to its end.
			current = destination;
			ApplyPosition();
		}

		/// <summary>
		/// Update position in any bound systems.
		/// </summary>
		private void ApplyPosition() {
			// Update the bounding box.
			if (target != null) {
				target.SetPosition(current);
			}

			// Update any sources.
			if (sources != null) {
				sources[0].SetValue(current.X);
				sources[1].SetValue(current.Y);
			}
		}

		/// <summary>
		/// Returns a string representation of this matcher.
		/// </summary>
		public override string ToString() {
			return string.Format("{0} -> {1}-{2}, {3}", ((Component2)this).Caption(), startPosition, destination, retain);
		}
	}
}
