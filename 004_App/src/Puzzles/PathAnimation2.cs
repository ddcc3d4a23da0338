using System;
using System.Linq;
using NumberWords;
using Microsoft.Xna.Framework;

namespace Puzzles {
    /// <summary>
    /// An animation to move an objects property on a graph.
    /// </summary>
    class PathAnimation2 : Exercises.Component2{
        /// <summary>
        /// Specifies if the path starts at the current position of the object
        /// </summary>
        private readonly bool fromCurrentPosition;

        /// <summary>
        /// A backup of the path array given to the constructor
        /// </summary>
        private readonly Vector2[] originalPath;

        /// <summary>
        /// The time in ticks for the animation to complete its path
        /// </summary>
        private readonly long totalTicks;

        /// <summary>
        /// The array with the positions to move to
        /// </summary>
        private Vector2[] path;

        /// <summary>
        /// The vector2 on the graph to move there
        /// </summary>
        private Vector2 currentPosition;

        /// <summary>
        /// The current position in the path
        /// </summary>
        private int segmentIndex;

        /// <summary>
        /// The point to position on the current position
        /// </summary>
        private Point2 target;

        /// <summary>
        /// One or two properties to position on the current X and Y
        /// </summary>
        private Scalar[] properties;

        /// <summary>
        /// The array with the lenghts for the path positions
        /// </summary>
        private long[] segmentTicks;

        /// <summary>
        /// The current time in the animation
        /// </summary>
        private long elapsedTicks;

        /// <summary>
        /// The current position of the animation
        /// </summary>
        public Vector2 CurrentPoint() {
            // This returns the interpolated position last applied by the animation.
            return currentPosition;
        }

        /// <summary>
        /// Constructor for PathAnimation2.
        /// </summary>
        /// <param name="properties">One or two built properties</param>
        /// <param name="fromCurrentPosition">Specifies if the path starts at the current position</param>
        /// <param name="t">The total time in seconds for the animation</param>
        /// <param name="path">The path to move alongside</param>
        public PathAnimation2(Scalar[] properties, bool fromCurrentPosition, double t, params Vector2[] path)
            : this(null, properties, fromCurrentPosition, t, path) {
        }

        /// <summary>
        /// Constructor for PathAnimation2.
        /// </summary>
        /// <param name="target">The point to move alongside</param>
        /// <param name="fromCurrentPosition">Specifies if the path starts at the current position</param>
        /// <param name="t">The total time in seconds for the animation</param>
        /// <param name="path">The path to move alongside</param>
        public PathAnimation2(Point2 target, bool fromCurrentPosition, double t, params Vector2[] path)
            : this(target, null, fromCurrentPosition, t, path) {
        }

        /// <summary>
        /// Constructor for PathAnimation2.
        /// </summary>
        /// <param name="target">The point to move alongside</param>
        /// <param name="properties">One or two built properties</param>
        /// <param name="fromCurrentPosition">Specifies if the path starts at the current position</param>
        /// <param name="t">The total time in seconds for the animation</param>
        /// <param name="path">The path to move alongside</param>
        private PathAnimation2(Point2 target, Scalar[] properties, bool fromCurrentPosition, double t, Vector2[] path) {
            // A path needs two points. When it starts from the current position, one point is
            // enough, because the source is prepended on Open.
            if (!fromCurrentPosition && path.Length < 2 || fromCurrentPosition && path.Length < 1)
                throw new ArgumentOutOfRangeException(
                    App.Strings.StringTable.yf()
                );
            // Properties are mapped in order: the first takes X, an optional second takes Y.
            if (properties != null && properties.Length != 1 && properties.Length != 2)
                throw new ArgumentException(
                    App.Strings.StringTable.yG()
                );
            this.path = path;
            // This unmodified copy is kept so every Open can rebuild the prefixed path from it.
            originalPath = path;
            this.target = target;
            this.properties = properties;
            // 2 s gives 20,000,000 ticks, which are shared out across segments by length.
            totalTicks = (long)(10000000 * t);
            this.fromCurrentPosition = fromCurrentPosition;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            if (segmentIndex < path.Length - 1) {
                // A segment ends once its elapsed time exceeds its share. The next Update snaps to
                // the segment end and switches segment, and any leftover time is dropped.
                if (elapsedTicks <= segmentTicks[segmentIndex]) {
                    // d runs from 0 at the segment start to about 1 at its end. It can overshoot 1
                    // slightly by one frame's ticks.
                    float d = segmentTicks[segmentIndex] > 0 ? (float)elapsedTicks / (float)segmentTicks[segmentIndex] : 1f;
                    currentPosition.X = path[segmentIndex].X + (path[segmentIndex + 1].X - path[segmentIndex].X) * d;
                    currentPosition.Y = path[segmentIndex].Y + (path[segmentIndex + 1].Y - path[segmentIndex].Y) * d;
                    elapsedTicks += gameTime.ElapsedGameTime.Ticks;
                    ApplyPosition();
                } else {
                    currentPosition = path[segmentIndex + 1];
                    ApplyPosition();
                    elapsedTicks = 0;
                    segmentIndex++;
                }
            }
            else
                Close();
        }

        /// <summary>
        ///  Builds the array with the lenghts of the path positions
        /// </summary>
        private void BuildSegmentLengths() {
            // Segment lengths are Euclidean distances between consecutive path points.
            float[] lengths = new float[path.Length - 1];
            float totalLength;
            for (int i = 0; i < lengths.Length; i++)
                lengths[i] = (path[i+1] - path[i]).Length();

            totalLength = lengths.Sum();
            segmentTicks = new long[path.Length - 1];
            for (int i = 0; i < segmentTicks.Length; i++)
                segmentTicks[i] = (long)((float)lengths[i] / totalLength * totalTicks);
        }

        /// <summary>
        /// Prefixes the source position at the start of the path
        /// </summary>
        private void PrependSource() {
            // The path is rebuilt from originalPath on every Open, so the prepended source does
            // not pile up over replays.
            path = new Vector2[originalPath.Length + 1];
            Array.Copy(originalPath, 0, path, 1, originalPath.Length);

            if (target != null)
                path[0] = target.Position();
            else {
                Vector2 pos = new Vector2(0, 0);
                // With a single property, its value becomes X and Y is 0.
                pos.X = properties[0].Value();
                if (properties.Length == 2)
                    pos.Y = properties[1].Value();
                else
                    pos.Y = 0;
                path[0] = pos;
            }
        }

        /// <summary>
        /// Sets the current position to the point and the properties
        /// </summary>
        private void ApplyPosition() {
            if (target != null)
                target.SetPosition(currentPosition);
            if (properties != null) {
                properties[0].SetValue(currentPosition.X);
                if (properties.Length == 2)
                    properties[1].SetValue(currentPosition.Y);
            }
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            segmentIndex = 0;
            elapsedTicks = 0;
            if (!fromCurrentPosition) {
                // Snap to the first point immediately so the object does not show its old position
                // for one frame.
                currentPosition = path[0];
                ApplyPosition();
            } else
                PrependSource();

            // Segment timings are computed on the first Open and kept for all later runs.
            if (segmentTicks == null)
                BuildSegmentLengths();
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            elapsedTicks = totalTicks;
            // An index past the last segment makes any later Update take the Close branch.
            segmentIndex = path.Length;
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            if (!fromCurrentPosition) {
                // Only a path with fixed points is reset here. Starting from the current position
                // is resolved on Open.
                currentPosition = path[0];
                ApplyPosition();
            }
        }
    }
}
