/*
 * Watches up to two players for a sideways hand swipe and checks the result against a requested
 * Layout. Each SetState call samples both hands of the Hint (left) player and the Target (right)
 * player into four X-coordinate histories. TrackAxis turns a large enough sweep into Wide or
 * Stacked for that player. Evaluate then decides whether every present player has answered and
 * whether the answers match the target. Results are read through IsLoaded, IsReady, Content and
 * Resource, and Release clears everything for a new round.
 */
using System.Collections.Generic;
using Core;
using Core2;
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 挥手方向检测
    /// </summary>
    internal class SwipeDetector : IContentSlot
    {
        /// <summary>
        /// Each history holds at most 60 samples, one per SetState call.
        /// </summary>
        private const int HistorySize = 60;

        private SkeletonTracker tracker;
        private Layout leftState;
        private Layout rightState;
        private bool isComplete;
        private bool isSucceeded;

        public bool IsLoaded() => isComplete;

        public bool IsReady() => isSucceeded;

        public Layout Content() => leftState;

        public Layout Resource() => rightState;

        private List<float> leftPlayerLeftHand = new List<float>(HistorySize);
        private List<float> leftPlayerRightHand = new List<float>(HistorySize);
        private List<float> rightPlayerLeftHand = new List<float>(HistorySize);
        private List<float> rightPlayerRightHand = new List<float>(HistorySize);

        public SwipeDetector(SkeletonTracker tracker)
        {
            this.tracker = tracker;
            // The constructor calls Release, so a new detector starts in the same empty state as a
            // reset one.
            Release();
        }

        public void Release()
        {
            leftState = Layout.Compact;
            rightState = Layout.Compact;
            isSucceeded = false;
            isComplete = false;
            leftPlayerLeftHand.Clear();
            leftPlayerRightHand.Clear();
            rightPlayerLeftHand.Clear();
            rightPlayerRightHand.Clear();
        }

        public void SetState(Layout target)
        {
            Skeleton primary = TrackedSkeleton.ToRawSkeleton(tracker.Hint());
            Skeleton secondary = TrackedSkeleton.ToRawSkeleton(tracker.Target());

            // Both players' hands are recorded before Evaluate, so a swipe finished this frame
            // counts at once. An absent player's histories are left untouched.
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

        public void TrackAxis(List<float> positions, SkeletonPoint point, bool isLeftPlayer, bool isLeftHand)
        {
            if (positions.Count == HistorySize)
            {
                positions.RemoveAt(0);
            }

            positions.Add(point.X);

            int minIndex = 0;
            // The ±5 starting bounds assume X stays inside that range, so the first sample
            // replaces both bounds.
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

            // A sweep counts once the history spans more than 0.4 in X, in either direction.
            if (max - min > 0.4f)
            {
                // If the minimum comes later than the maximum, the hand moved toward smaller X,
                // which counts as Wide only for a right hand. If the minimum comes earlier, the
                // hand moved toward larger X, which counts as Stacked only for a left hand. A
                // player's first result sticks, because only Compact can be changed.
                if (minIndex > maxIndex)
                {
                    if (isLeftPlayer)
                    {
                        if (leftState == Layout.Compact && !isLeftHand)
                        {
                            leftState = Layout.Wide;
                        }
                    }
                    else if (rightState == Layout.Compact && !isLeftHand)
                    {
                        rightState = Layout.Wide;
                    }
                }
                else if (minIndex < maxIndex)
                {
                    if (isLeftPlayer)
                    {
                        if (leftState == Layout.Compact && isLeftHand)
                        {
                            leftState = Layout.Stacked;
                        }
                    }
                    else if (rightState == Layout.Compact && isLeftHand)
                    {
                        rightState = Layout.Stacked;
                    }
                }

                // The history is cleared after any qualifying sweep, even one made by the hand
                // that does not count, so the next swipe is measured from fresh samples.
                positions.Clear();
            }
        }

        private void Evaluate(Layout target, Skeleton primary, Skeleton secondary)
        {
            // Compact doubles as the "no answer yet" value.
            bool leftDone = leftState != Layout.Compact;
            bool rightDone = rightState != Layout.Compact;

            // The round is complete when every present player has answered: the left player alone,
            // the right player alone, or both. For example, with only the Hint player tracked and
            // leftState Wide, the round completes.
            if (leftDone && secondary == null || rightDone && primary == null || leftDone && rightDone)
            {
                isComplete = true;

                // Success needs each present player's answer to equal the target. Once set,
                // isComplete stays true until Release, while isSucceeded is judged again on every
                // call.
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
