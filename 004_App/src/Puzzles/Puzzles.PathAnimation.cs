using System;
using System.Collections.Generic;
using System.Linq;
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;

namespace Puzzles {
	/// <summary>
	/// An item which moves position along a swinging interpolation curve.
	/// </summary>
	class PathAnimation : Component2 {
		/// <summary>
		/// The container whose position will be influenced.
		/// </summary>
		Point2 target;
		/// <summary>
		/// How many parts the distance between start and end value is divided into.
		/// </summary>
		int segmentCount;
		/// <summary>
		/// The position to start at upon activation.
		/// </summary>
		Vector2 startPosition;
		/// <summary>
		/// The current position.
		/// </summary>
		Vector2 currentPosition;
		/// <summary>
		/// The curve nodes.
		/// </summary>
		List<PathSegment> segments;
		/// <summary>
		/// The runtime of the curve in ticks.
		/// </summary>
		long durationTicks;
		/// <summary>
		/// Keeps track of where in the current node we're at in ticks.
		/// </summary>
		long elapsedTicks;
		/// <summary>
		/// The x position the swing ends at.
		/// </summary>
		float endValue;
		/// <summary>
		/// The x position the swing starts at.
		/// </summary>
		float startValue;
		/// <summary>
		/// Keeps track of what node is being traversed.
		/// </summary>
		int segmentIndex;
		/// <summary>
		/// Determines if the nodes must be calculated again.
		/// </summary>
		bool rebuild;

		/// <summary>
		/// The current position of this item.
		/// </summary>
		public Vector2 CurrentPosition => currentPosition;

		/// <summary>
		/// The container whose position will be influenced.
		/// </summary>
		public Point2 Target { get => target; set => target = value; }

		/// <summary>
		/// How many parts the distance between start and end value is divided into.
		/// </summary>
		public int SegmentCount { get => segmentCount; set { segmentCount = value; rebuild = true; } }

		/// <summary>
		/// The local position.
		/// </summary>
		public Vector2 StartPosition { get => startPosition; set { startPosition = value; rebuild = true; } }

		/// <summary>
		/// The x position the swing ends at.
		/// </summary>
		public float EndValue { get => endValue; set { endValue = value; rebuild = true; } }

		/// <summary>
		/// The x position the swing starts at.
		/// </summary>
		public float StartValue { get => startValue; set { startValue = value; rebuild = true; } }

		/// <summary>
		/// The runtime of the curve in seconds.
		/// </summary>
		public double Duration { get => durationTicks / 10000000d; set { durationTicks = (long)(10000000d * value); rebuild = true; } }

		/// <summary>
		/// An item which moves position along a swinging interpolation curve.
		/// </summary>
		public PathAnimation() : this(new Point2(), Vector2.Zero, 0, 0, 0) {
			// Nothing to do here.
		}

		/// <summary>
		/// An item which swings back and forth. Use <see cref="Update(GameTime)"/> to apply calculation over a given time.
		/// </summary>
		/// <param name="target">The container to affect.</param>
		/// <param name="start">The local position to start at.</param>
		/// <param name="startValue">The x position the swing starts at.</param>
		/// <param name="endValue">The x position the swing ends at.</param>
		/// <param name="duration">The runtime of the curve in seconds.</param>
		/// <param name="limit">How many parts the distance between start and end value is divided into.</param>
		public PathAnimation(Point2 target, Vector2 start, float startValue, float endValue, double duration, int limit = 5) {
			// The list is only filled by BuildSegments, which runs on Open; until then Update
			// finds it empty and closes at once.
			segments = new List<PathSegment>();

			// Update some local variables.
			this.target = target;
			this.startValue = startValue;
			this.endValue = endValue;
			startPosition = start;
			// One tick is 100 nanoseconds, so 1.5 seconds becomes 15,000,000 ticks.
			durationTicks = (long)(duration * 10000000);
			segmentCount = limit;
			currentPosition = start;
			segmentIndex = 0;
			rebuild = true;
		}

		/// <summary>
		/// Moves the position along the curve.
		/// </summary>
		/// <param name="gameTime">Time details about the game loop.</param>
		public override void Update(GameTime gameTime) {
			// Position the item if we have not reached the end yet.
			if (segmentIndex < segments.Count) {
				PathSegment segment = segments[segmentIndex];
				// Progress is the elapsed share of this node, so it can pass 1 for one frame when
				// a large time step overshoots the node's end.
				currentPosition.X = segment.DurationTicks == 0 ? segment.To : segment.From + segment.Delta * ((float)elapsedTicks / segment.DurationTicks);

				if (target != null) {
					target.SetPosition(currentPosition);
				}

				// The node only advances after its last position was drawn, so each node ends
				// exactly on its To value.
				if (elapsedTicks >= segment.DurationTicks) {
					elapsedTicks = 0;
					segmentIndex++;
				}

				// Time is added after the check, so the first frame of each node always draws its
				// From value.
				elapsedTicks += gameTime.ElapsedGameTime.Ticks;
			}
			else {
				// Stop the item at the start position.
				Close();
				// When the curve is done the item snaps back to its start, not to EndValue.
				currentPosition = startPosition;

				if (target != null) {
					target.SetPosition(startPosition);
				}
			}
		}

		/// <summary>
		/// Create the curve nodes. Executed when <see cref="Open"/> is called.
		/// </summary>
		private void BuildSegments() {
			// Clear the list for new nodes.
			segments.Clear();
			// With no time every node would need a division by zero, so the list is left empty and
			// the next Update ends the curve.
			if (durationTicks == 0) {
				// No use in calculating nodes over 0 time.
				return;
			}

			// Create outer vars (placement use only):
			PathSegment start = default;

			// With SegmentCount 0 this is infinity and the loop below never stops adding nodes; it
			// must be at least 1.
			float distance = 1f / segmentCount;                   // The share of one part.
			// For start 0, end 100 and 5 parts each step is 20. If end is below start the step
			// is still positive, so the swings shrink the same way.
			float amount = Math.Abs(endValue - startValue) * distance;    // The length of one part.

			// The first node moves from the local x to where the swing begins.
			start.From = startPosition.X;                         // The starting position on x axis.
			start.To = startValue;                                // The x position the swing starts at.
			segments.Add(start);

			start.From = startValue;
			start.To = endValue;

			// Add nodes until as close as possible to the end position.
			while (true) {
				// Each swing is one step shorter than the last, so a swing of 100 with step 20
				// runs 0→100, 100→20, 20→80, 80→40, 40→60, then 60 returns to the start x.
				if (Math.Abs(start.Delta) > amount) {
					segments.Add(start);
				}
				else {
					start.To = startPosition.X;  // The end x.
					segments.Add(start);
					break;
				}

				float i = start.To;
				// The new end lies one step back toward the old start, which shrinks the swing by
				// one step each time.
				start.To = start.From + Math.Sign(start.Delta) * amount;
				start.From = i;
			}

			// Calculate times:
			float total = segments.Sum(i => Math.Abs(i.Delta));

			for (int i = 0; i < segments.Count; i++) {
				// Time is shared by length, so every node moves at the same speed; casting to long
				// drops fractions, so the sum can fall a few ticks short of the duration.
				float time = Math.Abs(segments[i].Delta) / total * durationTicks;
				segments[i] = new PathSegment(segments[i], (long)time);
			}

			rebuild = false;
		}

		/// <summary>
		/// Resets the curve.
		/// </summary>
		public override void Open() {
			base.Open();
			elapsedTicks = 0;
			Refresh();

			// Check for calculation updates.
			if (rebuild) {
				BuildSegments();
			}
		}

		/// <summary>
		/// Stops the curve.
		/// </summary>
		public override void Close() {
			base.Close();
			// Setting the elapsed time to the full duration does not move to the end; Update still
			// plays from the current node until the list runs out.
			elapsedTicks = durationTicks;
		}

		/// <summary>
		/// Moves the item instantly to its start position and starts over from the first node.
		/// </summary>
		public override void Refresh() {
			base.Refresh();
			currentPosition = startPosition;

			if (target != null) {
				target.SetPosition(currentPosition);
			}

			// The elapsed time is not reset here, so the first node may start part way through.
			segmentIndex = 0;
		}

		/// <summary>
		/// A curve node with its start, end and time.
		/// </summary>
		private struct PathSegment {
			/// <summary>
			/// A node in the curve.
			/// </summary>
			/// <param name="start">The start of the node.</param>
			/// <param name="end">The end of the node.</param>
			public PathSegment(float start, float end) {
				From = start;
				To = end;
				DurationTicks = 0;
			}

			/// <summary>
			/// A node in the curve.
			/// </summary>
			/// <param name="node">The node to clone.</param>
			/// <param name="time">The time this node will take in ticks.</param>
			public PathSegment(PathSegment node, long time) {
				From = node.From;
				To = node.To;
				DurationTicks = time;
			}

			/// <summary>
			/// The start of this node.
			/// </summary>
			public float From;

			/// <summary>
			/// The end of this node.
			/// </summary>
			public float To;

			/// <summary>
			/// The time this node takes in ticks.
			/// </summary>
			public long DurationTicks;

			/// <summary>
			/// The distance between this node's start and end value.
			/// </summary>
			public float Delta {
				get {
					return To - From;
				}
			}

			/// <summary>
			/// Returns a string representation of this node.
			/// </summary>
			public override string ToString() {
				return string.Format("{0} -> {1}, {2}", From, To, Delta);
			}
		}
	}
}
