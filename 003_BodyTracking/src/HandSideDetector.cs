using Microsoft.Kinect;
using System;

namespace BodyTracking
{
    /// <summary>
    /// Picks the active player by depth and the active hand by depth, with hysteresis so small
    /// differences do not flip the choice.
    /// </summary>
    class HandSideDetector : L.TrackedGesture
    {
        private JointType activeHand;
        private D.BodyProvider bodyProvider;
        private ScreenMapperBase screenMapper;

        public HandSideDetector(D.BodyProvider provider)
        {
            // AnkleLeft matches neither hand, so the first SelectHand call always adopts whichever
            // hand it computes.
            this.activeHand = JointType.AnkleLeft;
            this.bodyProvider = provider;
            this.screenMapper = new ScreenMapperBase(0);
            return;
        }

        protected override bool TryGetHandSide(out bool isLeftHand)
        {
            A.BodySide side = this.DetermineSide();
            Body body = this.GetBody(side);
            if (body == null)
            {
                isLeftHand = false;
                return false;
            }
            JointType joint = this.SelectHand(body);
            this.screenMapper.MapJointToScreen(body, joint, ref this.ScreenPosition, ref this.Opacity);
            isLeftHand = (joint == JointType.HandLeft);
            return true;
        }

        private JointType SelectHand(Body body)
        {
            CameraSpacePoint left = body.Joints[JointType.HandLeft].Position;
            CameraSpacePoint right = body.Joints[JointType.HandRight].Position;
            // Negative means the left hand is closer to the camera, so the nearer hand wins.
            float diff = left.Z - right.Z;
            JointType joint = (diff < 0f) ? JointType.HandLeft : JointType.HandRight;
            // Within 0.2 m the previous hand is kept, which prevents flicker when both hands are
            // at similar depth.
            if (joint != this.activeHand && Math.Abs(diff) < 0.2f)
            {
                joint = this.activeHand;
            }
            if (this.activeHand != joint)
            {
                this.activeHand = joint;
            }
            return joint;
        }

        private Body GetBody(A.BodySide side)
        {
            if (side == A.BodySide.None)
            {
                return null;
            }
            if (side == A.BodySide.Left)
            {
                return TrackedBody.ToSensorBody(this.bodyProvider.FirstPrimaryBody());
            }
            return TrackedBody.ToSensorBody(this.bodyProvider.SecondPrimaryBody());
        }

        private A.BodySide DetermineSide()
        {
            Body firstBody = TrackedBody.ToSensorBody(this.bodyProvider.FirstPrimaryBody());
            Body secondBody = TrackedBody.ToSensorBody(this.bodyProvider.SecondPrimaryBody());
            A.BodySide sight = A.BodySide.None;
            // With one body present that body is chosen without comparing depth.
            if (firstBody == null && secondBody != null)
            {
                sight = A.BodySide.Right;
            }
            else
            {
                if (secondBody == null && firstBody != null)
                {
                    sight = A.BodySide.Left;
                }
                else
                {
                    if (firstBody == null && secondBody == null)
                    {
                        sight = A.BodySide.None;
                    }
                    else
                    {
                        float diff = firstBody.Joints[JointType.SpineMid].Position.Z - secondBody.Joints[JointType.SpineMid].Position.Z;
                        // The body whose spine is nearer the camera becomes active.
                        if (diff < 0f)
                        {
                            sight = A.BodySide.Left;
                        }
                        else
                        {
                            sight = A.BodySide.Right;
                        }
                        // Under 0.3 m of depth difference the current side is kept, unless no side
                        // was active yet.
                        if (sight != this.ActiveSide && this.ActiveSide != A.BodySide.None && Math.Abs((double)(diff)) < 0.3)
                        sight = this.ActiveSide;
                    }
                }
            }
            if (sight != this.ActiveSide)
            {
                this.ActiveSide = sight;
            }
            return sight;
        }
    }
}
