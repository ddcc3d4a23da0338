/*
 * Tracks each arm through a small state machine driven by hand, shoulder and head heights, and
 * reports a raise when either arm goes from lowered to above the head. Initialize must run first
 * to put both arms in Neutral, and a frame with no body leaves both states unchanged.
 */
using Microsoft.Kinect;

namespace BodyTracking
{
    class ArmRaiseDetector : Core.IUpdatable
    {
        private ArmRaiseDetector.ArmPhase leftArm;

        private ArmRaiseDetector.ArmPhase rightArm;

        public void Initialize()
        {
            this.leftArm = ArmRaiseDetector.ArmPhase.Neutral;
            this.rightArm = ArmRaiseDetector.ArmPhase.Neutral;

            return;
        }

        public bool Update(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            Body body = TrackedBody.ToSensorBody(frame);
            if (body == null)
            {
                return false;
            }
            this.leftArm = this.NextPhase(body, JointType.HandLeft, JointType.ShoulderLeft, this.leftArm);
            this.rightArm = this.NextPhase(body, JointType.HandRight, JointType.ShoulderRight, this.rightArm);
            // True only on the frame where an arm reaches Raised, because NextPhase moves Raised
            // back to Neutral on the next call.
            return this.leftArm == ArmRaiseDetector.ArmPhase.Raised || this.rightArm == ArmRaiseDetector.ArmPhase.Raised;
        }

        /// <summary>
        /// Neutral becomes Lowered once the hand is below the shoulder, Lowered becomes Raised once
        /// the hand is above the head, and Raised always falls back to Neutral; otherwise the phase
        /// is kept.
        /// </summary>
        private ArmRaiseDetector.ArmPhase NextPhase(Body body, JointType hand, JointType shoulder, ArmRaiseDetector.ArmPhase phase)
        {
            if (phase == ArmRaiseDetector.ArmPhase.Neutral)
            {
                if (body.Joints[hand].Position.Y < body.Joints[shoulder].Position.Y)
                {
                    return ArmRaiseDetector.ArmPhase.Lowered;
                }
            }
            else
            {
                if (phase != ArmRaiseDetector.ArmPhase.Lowered)
                {
                    return ArmRaiseDetector.ArmPhase.Neutral;
                }
                if (body.Joints[hand].Position.Y > body.Joints[JointType.Head].Position.Y)
                {
                    return ArmRaiseDetector.ArmPhase.Raised;
                }
            }
            return phase;
        }

        private enum ArmPhase
        {
            Neutral,

            Lowered,

            Raised
        }
    }
}
