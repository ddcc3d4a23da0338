/*
 * Turns hand positions from up to two tracked skeletons into arm angles around the shoulder
 * center, and writes them back through the ref parameters. The Hint skeleton supplies the left
 * angle and the Target skeleton supplies the right angle. When only one skeleton is present, that
 * one supplies both angles. When neither is present, the caller's values are left unchanged.
 */
using System;
using Core;
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 左右手相对肩中心的角度
    /// </summary>
    internal class ArmAngleTracker : IOffsetAdjustable
    {
        private SkeletonTracker tracker;

        public ArmAngleTracker(SkeletonTracker tracker)
        {
            this.tracker = tracker;
        }

        public void Adjust(ref float leftAngle, ref float rightAngle)
        {
            Skeleton primary = TrackedSkeleton.ToRawSkeleton(tracker.Hint());
            Skeleton secondary = TrackedSkeleton.ToRawSkeleton(tracker.Target());

            if (primary != null)
            {
                SkeletonPoint hand = primary.Joints[JointType.HandLeft].Position;
                SkeletonPoint shoulder = primary.Joints[JointType.ShoulderCenter].Position;
                // Math.Atan2 gives radians in -π..π in the sensor's X-Y plane. A hand level with
                // the shoulder center and to its right gives 0, one straight above gives π/2, and
                // one level to its left gives π.
                leftAngle = (float)Math.Atan2(hand.Y - shoulder.Y, hand.X - shoulder.X);

                if (secondary == null)
                {
                    SkeletonPoint otherHand = primary.Joints[JointType.HandRight].Position;
                    rightAngle = (float)Math.Atan2(otherHand.Y - shoulder.Y, otherHand.X - shoulder.X);
                }
            }

            if (secondary != null)
            {
                SkeletonPoint hand = secondary.Joints[JointType.HandRight].Position;
                SkeletonPoint shoulder = secondary.Joints[JointType.ShoulderCenter].Position;
                rightAngle = (float)Math.Atan2(hand.Y - shoulder.Y, hand.X - shoulder.X);

                if (primary == null)
                {
                    SkeletonPoint otherHand = secondary.Joints[JointType.HandLeft].Position;
                    leftAngle = (float)Math.Atan2(otherHand.Y - shoulder.Y, otherHand.X - shoulder.X);
                }
            }
        }
    }
}
