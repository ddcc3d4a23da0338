/*
 * Picks which of two tracked bodies, and which hand of that body, drives a cursor sprite, then
 * maps that hand to screen coordinates. Both choices use depth with hysteresis, so the selection
 * flips only when the other candidate is clearly closer. The chosen orientation is stored in the
 * base class's Style and read again on the next call.
 */
using Microsoft.Kinect;
using System;

namespace BodyTracking
{
    class HandSideDetector : Exercises.CursorSprite
    {
        private JointType activeHand;
        private Game.ILevelController bodyProvider;
        private ScreenMapperBase screenMapper;

        public HandSideDetector(Game.ILevelController provider)
        {
            // AnkleLeft marks that no hand has been chosen yet, which turns off the hysteresis on
            // the first call.
            this.activeHand = JointType.AnkleLeft;
            this.bodyProvider = provider;
            this.screenMapper = new ScreenMapperBase(0);
            return;
        }

        /// <summary>
        /// Returns false when no body is chosen; otherwise writes the mapped position and alpha
        /// into the sprite's fields.
        /// </summary>
        protected override bool ShouldStartHold(out bool isLeftHand)
        {
            Core.Orientation side = this.DetermineSide();
            Body body = this.GetBody(side);
            if (body == null)
            {
                isLeftHand = false;
                return false;
            }
            JointType joint = this.SelectHand(body);
            this.screenMapper.MapJointToScreen(body, joint, ref this.Position, ref this.Alpha);
            isLeftHand = (joint == JointType.HandLeft);
            return true;
        }

        /// <summary>
        /// The hand with the smaller Z, closer to the sensor, wins, but switching away from the
        /// current hand needs a depth gap of at least 0.2. Example: left 1.50 and right 1.40 choose
        /// right; if left was active and the gap were 0.1, left would stay.
        /// </summary>
        private JointType SelectHand(Body body)
        {
            CameraSpacePoint left = body.Joints[JointType.HandLeft].Position;
            CameraSpacePoint right = body.Joints[JointType.HandRight].Position;
            float diff = left.Z - right.Z;
            JointType joint = (diff < 0f) ? JointType.HandLeft : JointType.HandRight;
            if (joint != this.activeHand && this.activeHand != JointType.AnkleLeft && Math.Abs(diff) < 0.2f)
            {
                joint = this.activeHand;
            }
            if (this.activeHand != joint)
            {
                this.activeHand = joint;
            }
            return joint;
        }

        private Body GetBody(Core.Orientation side)
        {
            // Both means no single body is chosen, so none is used.
            if (side == Core.Orientation.Both)
            {
                return null;
            }
            if (side == Core.Orientation.Horizontal)
            {
                return TrackedBody.ToSensorBody(this.bodyProvider.Hint());
            }
            return TrackedBody.ToSensorBody(this.bodyProvider.Target());
        }

        /// <summary>
        /// Horizontal selects the Hint body and Vertical the Target body. With only one body
        /// present that one wins, and with none the result is Both. With both present, the closer
        /// spine wins unless Style is not Both and the depth gap is under 0.3, in which case Style
        /// is kept.
        /// </summary>
        private Core.Orientation DetermineSide()
        {
            Body firstBody = TrackedBody.ToSensorBody(this.bodyProvider.Hint());
            Body secondBody = TrackedBody.ToSensorBody(this.bodyProvider.Target());
            Core.Orientation sight = Core.Orientation.Both;
            if (firstBody == null && secondBody != null)
            {
                sight = Core.Orientation.Vertical;
            }
            else
            {
                if (secondBody == null && firstBody != null)
                {
                    sight = Core.Orientation.Horizontal;
                }
                else
                {
                    if (firstBody == null && secondBody == null)
                    {
                        sight = Core.Orientation.Both;
                    }
                    else
                    {
                        float diff = firstBody.Joints[JointType.SpineMid].Position.Z - secondBody.Joints[JointType.SpineMid].Position.Z;
                        if (diff < 0f)
                        {
                            sight = Core.Orientation.Horizontal;
                        }
                        else
                        {
                            sight = Core.Orientation.Vertical;
                        }
                        if (sight != this.Style && this.Style != Core.Orientation.Both && Math.Abs((double)(diff)) < 0.3)
                        sight = this.Style;
                    }
                }
            }
            if (sight != this.Style)
            {
                this.Style = sight;
            }
            return sight;
        }
    }
}
