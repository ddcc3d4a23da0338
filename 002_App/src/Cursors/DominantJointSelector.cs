/*
 * Picks which tracked player and which of that player's hands steer the cursor, then maps that
 * hand onto the inherited Position and Alpha. Each hold check runs SelectSide to choose the nearer
 * skeleton and fetches it through GetSkeleton. SelectHand then chooses that skeleton's nearer
 * hand. Both choices are sticky: the previous choice, kept in Style and selectedJoint, stays until
 * the other candidate is clearly nearer.
 */
using System;
using Core;
using Exercises;
using Game;
using Microsoft.Kinect;

namespace App.Cursors
{
    /// <summary>
    /// 选择控制光标的玩家与手
    /// </summary>
    internal class DominantJointSelector : CursorSprite
    {
        private JointType selectedJoint;
        private ILevelController source;
        private CursorMapper mapper;

        public DominantJointSelector(ILevelController source)
        {
            // SelectHand never returns AnkleLeft, so this value marks that no hand has been chosen
            // yet and turns off the stickiness for the first pick.
            selectedJoint = JointType.AnkleLeft;
            this.source = source;
            mapper = new CursorMapper(0);
        }

        protected override bool ShouldStartHold(out bool isLeftHand)
        {
            Skeleton skeleton = GetSkeleton(SelectSide());

            if (skeleton == null)
            {
                isLeftHand = false;
                return false;
            }

            JointType joint = SelectHand(skeleton);
            mapper.UpdateCursor(skeleton, joint, ref Position, ref Alpha);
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
            float difference = leftHand.Z - rightHand.Z;

            // Smaller Z is nearer the sensor, so the more forward hand wins; a tie goes to the
            // right hand.
            JointType joint = difference < 0f ? JointType.HandLeft : JointType.HandRight;

            // Switching hands needs a depth gap of at least 0.2. For example, with the left hand
            // selected, left Z 1.50 and right Z 1.40 give a difference of 0.1, which is under 0.2,
            // so the left hand stays.
            if (joint != selectedJoint && selectedJoint != JointType.AnkleLeft && Math.Abs(difference) < 0.2f)
            {
                joint = selectedJoint;
            }

            selectedJoint = joint;
            return joint;
        }

        private Skeleton GetSkeleton(Orientation side)
        {
            // Both here means no skeleton is tracked, so the caller gets null and reports no hold.
            if (side == Orientation.Both)
            {
                return null;
            }

            if (side == Orientation.Horizontal)
            {
                return TrackedSkeleton.ToRawSkeleton(source.Hint());
            }

            return TrackedSkeleton.ToRawSkeleton(source.Target());
        }

        /// <summary>
        /// 选择更靠前的玩家
        /// </summary>
        private Orientation SelectSide()
        {
            Skeleton primary = TrackedSkeleton.ToRawSkeleton(source.Hint());
            Skeleton secondary = TrackedSkeleton.ToRawSkeleton(source.Target());
            Orientation side;

            if (primary == null && secondary != null)
            {
                side = Orientation.Vertical;
            }
            else if (secondary == null && primary != null)
            {
                side = Orientation.Horizontal;
            }
            else if (primary == null && secondary == null)
            {
                side = Orientation.Both;
            }
            else
            {
                // Compares whole-skeleton depths; the player nearer the sensor becomes Horizontal,
                // which GetSkeleton maps to the Hint skeleton.
                float difference = primary.Position.Z - secondary.Position.Z;
                side = difference < 0f ? Orientation.Horizontal : Orientation.Vertical;

                // Switching players needs a depth gap of at least 0.3. After a frame with no
                // players, Style is Both, so the next pick follows depth alone.
                if (side != Style && Style != Orientation.Both && Math.Abs(difference) < 0.3)
                {
                    side = Style;
                }
            }

            Style = side;
            return side;
        }
    }
}
