using System.Collections.Generic;
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 挥手方向检测
    /// </summary>
    internal class SwipeDetector : ISwipeDetector
    {
        /// <summary>
        /// At most this many X samples are kept per hand, which is a fixed frame count rather than
        /// a time span.
        /// </summary>
        private const int HistorySize = 60;

        private SkeletonTracker tracker;
        private SwipeState leftState;
        private SwipeState rightState;
        private bool isComplete;
        private bool isSucceeded;

        public bool IsComplete => isComplete;

        public bool IsSucceeded => isSucceeded;

        public SwipeState LeftState => leftState;

        public SwipeState RightState => rightState;

        /// <summary>
        /// There is one window per player per hand. The primary player is treated as the left
        /// player and the secondary as the right player.
        /// </summary>
        private List<float> leftPlayerLeftHand = new List<float>(HistorySize);
        private List<float> leftPlayerRightHand = new List<float>(HistorySize);
        private List<float> rightPlayerLeftHand = new List<float>(HistorySize);
        private List<float> rightPlayerRightHand = new List<float>(HistorySize);

        public SwipeDetector(SkeletonTracker tracker)
        {
            this.tracker = tracker;
            Reset();
        }

        public void Reset()
        {
            leftState = SwipeState.None;
            rightState = SwipeState.None;
            isSucceeded = false;
            isComplete = false;
            leftPlayerLeftHand.Clear();
            leftPlayerRightHand.Clear();
            rightPlayerLeftHand.Clear();
            rightPlayerRightHand.Clear();
        }

        /// <summary>
        /// Call once per frame. Each player's state is set at most once until Reset, so a later
        /// swipe cannot overwrite the first one.
        /// </summary>
        public void Update(SwipeState target)
        {
            Skeleton primary = TrackedSkeleton.ToRawSkeleton(tracker.PrimarySkeleton);
            Skeleton secondary = TrackedSkeleton.ToRawSkeleton(tracker.SecondarySkeleton);

            // A missing player adds no samples, and that player's history stays as it was.
            TrackSkeleton(primary, true);
            TrackSkeleton(secondary, false);
            Evaluate(target, primary, secondary);
        }

        private void TrackSkeleton(Skeleton skeleton, bool isLeftPlayer)
        {
            if (skeleton == null)
            {
                return;
            }

            SkeletonPoint leftHand = skeleton.Joints[JointType.HandLeft].Position;
            SkeletonPoint rightHand = skeleton.Joints[JointType.HandRight].Position;

            if (isLeftPlayer)
            {
                TrackAxis(leftPlayerLeftHand, leftHand, isLeftPlayer, true);
                TrackAxis(leftPlayerRightHand, rightHand, isLeftPlayer, false);
                return;
            }

            TrackAxis(rightPlayerLeftHand, leftHand, isLeftPlayer, true);
            TrackAxis(rightPlayerRightHand, rightHand, isLeftPlayer, false);
        }

        /// <summary>
        /// Slides the window, then looks at the span of X. A span over 0.4 m counts as a swipe. The
        /// order of the extremes gives the direction: max before min means moving toward -X, and
        /// min before max means moving toward +X.
        /// </summary>
        public void TrackAxis(List<float> positions, SkeletonPoint point, bool isLeftPlayer, bool isLeftHand)
        {
            if (positions.Count == HistorySize)
            {
                positions.RemoveAt(0);
            }

            positions.Add(point.X);

            int minIndex = 0;
            // Starting values that any real X inside ±5 m will replace on the first sample.
            float min = 5f;
            float max = -5f;
            int maxIndex = 0;

            for (int index = 0; index < positions.Count; index++)
            {
                if (positions[index] < min)
                {
                    minIndex = index;
                    min = positions[index];
                }

                if (positions[index] > max)
                {
                    maxIndex = index;
                    max = positions[index];
                }
            }

            if (max - min > 0.4f)
            {
                if (minIndex > maxIndex)
                {
                    // Only the right hand can register a Left swipe, and only the left hand a
                    // Right swipe. Motion in the other direction is consumed without setting
                    // state.
                    if (isLeftPlayer)
                    {
                        if (leftState == SwipeState.None && !isLeftHand)
                        {
                            leftState = SwipeState.Left;
                        }
                    }
                    else if (rightState == SwipeState.None && !isLeftHand)
                    {
                        rightState = SwipeState.Left;
                    }
                }
                else if (minIndex < maxIndex)
                {
                    if (isLeftPlayer)
                    {
                        if (leftState == SwipeState.None && isLeftHand)
                        {
                            leftState = SwipeState.Right;
                        }
                    }
                    else if (rightState == SwipeState.None && isLeftHand)
                    {
                        rightState = SwipeState.Right;
                    }
                }

                // The window is cleared after any qualifying span, so one movement is not counted
                // again on the next frames.
                positions.Clear();
            }
        }

        private void Evaluate(SwipeState target, Skeleton primary, Skeleton secondary)
        {
            bool leftDone = leftState != SwipeState.None;
            bool rightDone = rightState != SwipeState.None;

            // Finishes once every present player has swiped. With one player, that player's swipe
            // is enough.
            if (leftDone && secondary == null || rightDone && primary == null || leftDone && rightDone)
            {
                isComplete = true;

                // Succeeds only if each completed player's direction equals the target. Both
                // players must match when both are present.
                if (target == leftState && secondary == null || target == rightState && primary == null || target == leftState && target == rightState)
                {
                    isSucceeded = true;
                    return;
                }

                isSucceeded = false;
            }
        }
    }
}
