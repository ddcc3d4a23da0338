/*
 * Reports a hands-together gesture from one skeleton. Each update appends both hand positions to
 * ten-sample sliding windows, averages each window, and measures the 3D distance between the two
 * averages. A two-state machine with separate enter and leave thresholds makes Update return true
 * only on the frame the hands first come together, not while they stay together. Initialize resets
 * the state but keeps the sample history.
 */
using System.Collections.Generic;
using App.Hands;
using Core;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Cursors
{
    /// <summary>
    /// 双手合拢检测
    /// </summary>
    internal class HandsTogetherDetector : IUpdatable
    {
        private HandsTogetherState state;
        private List<SkeletonPoint> leftHandPositions;
        private List<SkeletonPoint> rightHandPositions;

        public HandsTogetherDetector()
        {
            state = HandsTogetherState.Idle;
            leftHandPositions = new List<SkeletonPoint>(10);
            rightHandPositions = new List<SkeletonPoint>(10);
        }

        public void Initialize()
        {
            state = HandsTogetherState.Idle;
        }

        public bool Update(IPositioned input, GameTime gameTime)
        {
            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);

            if (skeleton == null)
            {
                return false;
            }

            // Capacity stays 10 because the oldest sample is removed before a new one is added,
            // which keeps Count at or under 10 and stops the list from growing.
            if (leftHandPositions.Count == leftHandPositions.Capacity)
            {
                leftHandPositions.RemoveAt(0);
            }

            if (rightHandPositions.Count == rightHandPositions.Capacity)
            {
                rightHandPositions.RemoveAt(0);
            }

            leftHandPositions.Add(skeleton.Joints[JointType.HandLeft].Position);
            rightHandPositions.Add(skeleton.Joints[JointType.HandRight].Position);

            // No judgement is made until there are at least five samples (Capacity / 2).
            if (leftHandPositions.Count < leftHandPositions.Capacity / 2 || leftHandPositions.Count != rightHandPositions.Count)
            {
                return false;
            }

            float distance = SkeletonMath.Distance(Average(leftHandPositions), Average(rightHandPositions));

            switch (state)
            {
                case HandsTogetherState.Idle:
                    // Entering needs an average gap of 0.07 or less, but leaving needs more than
                    // 0.09. A gap of 0.08 keeps whichever state is current, which stops flicker
                    // near the border.
                    state = distance <= 0.07f ? HandsTogetherState.Active : HandsTogetherState.Idle;
                    return state == HandsTogetherState.Active;
                case HandsTogetherState.Active:
                    if (distance > 0.09f)
                    {
                        state = HandsTogetherState.Idle;
                    }
                    return false;
                default:
                    return false;
            }
        }

        private static SkeletonPoint Average(List<SkeletonPoint> positions)
        {
            SkeletonPoint average = default(SkeletonPoint);
            int count = positions.Count;

            foreach (SkeletonPoint position in positions)
            {
                average.X += position.X;
                average.Y += position.Y;
                average.Z += position.Z;
            }

            // Count is at least one here because the caller has just added a sample.
            average.X /= count;
            average.Y /= count;
            average.Z /= count;
            return average;
        }

        private enum HandsTogetherState
        {
            Idle,
            Active,
        }
    }
}
