using System;
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 选择控制光标的玩家与手
    /// </summary>
    internal class DominantJointSelector : HandCursorBase
    {
        private JointType selectedJoint;
        private ISkeletonProvider source;
        private CursorMapper mapper;

        public DominantJointSelector(ISkeletonProvider source)
        {
            // Starts on a joint that is neither hand, so the first pick always takes whichever
            // hand is in front.
            selectedJoint = JointType.AnkleLeft;
            this.source = source;
            mapper = new CursorMapper(0);
        }

        /// <summary>
        /// Returns false with no usable skeleton. Otherwise it moves the cursor from the chosen
        /// hand before reporting which hand it is.
        /// </summary>
        protected override bool TryGetSelectedHand(out bool isLeftHand)
        {
            Skeleton skeleton = GetSkeleton(SelectSide());

            if (skeleton == null)
            {
                isLeftHand = false;
                return false;
            }

            JointType joint = SelectHand(skeleton);
            mapper.UpdateCursor(skeleton, joint, ref cursorPosition, ref cursorDepth);
            isLeftHand = joint == JointType.HandLeft;
            return true;
        }

        /// <summary>
        /// 选择更靠前的手
        /// </summary>
        private JointType SelectHand(Skeleton skeleton)
        {
            SkeletonPoint leftHand = skeleton.Joints[JointType.HandLeft].Position;
            SkeletonPoint rightHand = skeleton.Joints[JointType.HandRight].Position;
            // Smaller Z is nearer the sensor, so a negative difference means the left hand is in
            // front.
            float difference = leftHand.Z - rightHand.Z;

            JointType joint = difference < 0f ? JointType.HandLeft : JointType.HandRight;

            // Switching hands needs more than 0.2 m of depth difference, which stops the cursor
            // flickering between hands held at similar depth.
            if (joint != selectedJoint && Math.Abs(difference) < 0.2f)
            {
                joint = selectedJoint;
            }

            selectedJoint = joint;
            return joint;
        }

        private Skeleton GetSkeleton(SkeletonSide side)
        {
            if (side == SkeletonSide.None)
            {
                return null;
            }

            if (side == SkeletonSide.Primary)
            {
                return TrackedSkeleton.ToRawSkeleton(source.PrimarySkeleton);
            }

            return TrackedSkeleton.ToRawSkeleton(source.SecondarySkeleton);
        }

        /// <summary>
        /// 选择更靠前的玩家
        /// </summary>
        private SkeletonSide SelectSide()
        {
            Skeleton primary = TrackedSkeleton.ToRawSkeleton(source.PrimarySkeleton);
            Skeleton secondary = TrackedSkeleton.ToRawSkeleton(source.SecondarySkeleton);
            SkeletonSide side;

            if (primary == null && secondary != null)
            {
                side = SkeletonSide.Secondary;
            }
            else if (secondary == null && primary != null)
            {
                side = SkeletonSide.Primary;
            }
            else if (primary == null && secondary == null)
            {
                side = SkeletonSide.None;
            }
            else
            {
                // The nearer player wins. Switching players needs more than 0.3 m of depth
                // difference, unless there was no active side before.
                float difference = primary.Position.Z - secondary.Position.Z;
                side = difference < 0f ? SkeletonSide.Primary : SkeletonSide.Secondary;

                if (side != activeSide && activeSide != SkeletonSide.None && Math.Abs(difference) < 0.3)
                {
                    side = activeSide;
                }
            }

            activeSide = side;
            return side;
        }
    }
}
