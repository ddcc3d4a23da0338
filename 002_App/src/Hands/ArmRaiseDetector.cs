/*
 * Detects an arm being raised after being lowered, tracking each arm of one skeleton separately.
 * An arm moves from Neutral to Lowered when its hand drops below its shoulder, and from Lowered to
 * Raised when the hand goes above the head. It returns from Raised to Neutral on the next update,
 * so Update returns true for a single frame per raise.
 */
using App.Cursors;
using Core;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Hands
{
    /// <summary>
    /// 放下后举手检测
    /// </summary>
    internal class ArmRaiseDetector : IUpdatable
    {
        private ArmRaiseState leftState;
        private ArmRaiseState rightState;

        public void Initialize()
        {
            leftState = ArmRaiseState.Neutral;
            rightState = ArmRaiseState.Neutral;
        }

        public bool Update(IPositioned input, GameTime gameTime)
        {
            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);
            // A missing skeleton leaves both arm states unchanged.
            if (skeleton == null)
            {
                return false;
            }
            leftState = Step(skeleton, JointType.HandLeft, JointType.ShoulderLeft, leftState);
            rightState = Step(skeleton, JointType.HandRight, JointType.ShoulderRight, rightState);
            return leftState == ArmRaiseState.Raised || rightState == ArmRaiseState.Raised;
        }

        private ArmRaiseState Step(Skeleton skeleton, JointType hand, JointType shoulder, ArmRaiseState state)
        {
            if (state == ArmRaiseState.Neutral)
            {
                if (skeleton.Joints[hand].Position.Y < skeleton.Joints[shoulder].Position.Y)
                {
                    return ArmRaiseState.Lowered;
                }
            }
            else if (state == ArmRaiseState.Lowered)
            {
                if (skeleton.Joints[hand].Position.Y > skeleton.Joints[JointType.Head].Position.Y)
                {
                    return ArmRaiseState.Raised;
                }
            }
            else
            {
                // Raised always falls back to Neutral, so after a raise the hand must go below the
                // shoulder again before another raise can count.
                return ArmRaiseState.Neutral;
            }

            return state;
        }

        private enum ArmRaiseState
        {
            Neutral,
            Lowered,
            Raised,
        }
    }
}
