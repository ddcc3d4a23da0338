/*
 * Detects one arm held straight out to the side for a set time and reports progress through an
 * event while the pose is held. The left arm is checked first and, when extended, decides the
 * result alone; the right arm is considered only when the left is not. After a one-second delay,
 * progress events carry the fraction of the 2.5-second hold completed, and Update returns true
 * once the whole hold is done. A null frame resets both timers and reports zero progress.
 */
using Microsoft.Kinect;
using Microsoft.Xna.Framework;
using System;
using System.Linq;

namespace BodyTracking
{
    class PoseHoldDetector : NumberWords.IClickable, Core.IUpdatable
    {
        public event EventHandler<Core.ProgressEventArgs> Progress;

        /// <summary>
        /// AddClicked and RemoveClicked are how IClickable callers attach to and detach from
        /// Progress.
        /// </summary>
        public void AddClicked(EventHandler<Core.ProgressEventArgs> handler)
        {
            this.Progress += handler;
        }

        public void RemoveClicked(EventHandler<Core.ProgressEventArgs> handler)
        {
            this.Progress -= handler;
        }

        private void OnProgress(Core.ProgressEventArgs args)
        {
            // Reading the field once means the null check and the call use the same delegate.
            EventHandler<Core.ProgressEventArgs> eventHandler = this.Progress;

            if (eventHandler != null)
            {
                eventHandler(this, args);
            }

            return;
        }

        /// <summary>
        /// Time the pose must be held before any progress is reported.
        /// </summary>
        private static readonly TimeSpan HoldDelay = TimeSpan.FromSeconds(1.0);

        private static readonly TimeSpan HoldDuration = TimeSpan.FromSeconds(2.5);

        /// <summary>
        /// These indices into LeftArmJoints and RightArmJoints require both arrays to keep the
        /// hand, hip, shoulder, elbow order.
        /// </summary>
        private static readonly int HandIndex = 0;

        private static readonly int HipIndex = 1;

        private static readonly int ShoulderIndex = 2;

        private static readonly int ElbowIndex = 3;

        private static readonly JointType[] LeftArmJoints = new JointType[]
        {
            JointType.HandLeft,
            JointType.HipLeft,
            JointType.ShoulderLeft,
            JointType.ElbowLeft
        };

        private static readonly JointType[] RightArmJoints = new JointType[]
        {
            JointType.HandRight,
            JointType.HipRight,
            JointType.ShoulderRight,
            JointType.ElbowRight
        };

        private TimeSpan leftHoldTime;
        private TimeSpan rightHoldTime;

        public PoseHoldDetector()
        {
            this.Initialize();
        }

        public void Initialize()
        {
            this.leftHoldTime = TimeSpan.Zero;
            this.rightHoldTime = TimeSpan.Zero;
            return;
        }

        public bool Update(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            if (frame == null)
            {
                this.Initialize();
                this.OnProgress(new Core.ProgressEventArgs(0f, false));
                return false;
            }
            Body body = TrackedBody.ToSensorBody(frame);
            if (PoseHoldDetector.IsArmExtended(body, PoseHoldDetector.LeftArmJoints))
            {
                this.leftHoldTime += gameTime.ElapsedGameTime;
                if (this.leftHoldTime > PoseHoldDetector.HoldDelay)
                {
                    // Example: after 2.25 s held, (2.25 − 1.0) / 2.5 = 0.5. The ratio is not
                    // clamped, so it goes above 1 after 3.5 s.
                    float progressRatio = (float)((this.leftHoldTime - PoseHoldDetector.HoldDelay).TotalSeconds / PoseHoldDetector.HoldDuration.TotalSeconds);
                    this.OnProgress(new Core.ProgressEventArgs(progressRatio, true));
                }
                // Keeps returning true on every frame after completion until the arm drops or
                // Initialize is called.
                return this.leftHoldTime - PoseHoldDetector.HoldDelay >= PoseHoldDetector.HoldDuration;
            }
            // The left arm is not extended, so its timer starts again from zero.
            this.OnProgress(new Core.ProgressEventArgs(0f, false));
            this.leftHoldTime = TimeSpan.Zero;
            if (PoseHoldDetector.IsArmExtended(body, PoseHoldDetector.RightArmJoints))
            {
                this.rightHoldTime += gameTime.ElapsedGameTime;
                if (this.rightHoldTime > PoseHoldDetector.HoldDelay)
                {
                    float progressRatio = (float)((this.rightHoldTime - PoseHoldDetector.HoldDelay).TotalSeconds / PoseHoldDetector.HoldDuration.TotalSeconds);
                    this.OnProgress(new Core.ProgressEventArgs(progressRatio, true));
                }
                return this.rightHoldTime - PoseHoldDetector.HoldDelay >= PoseHoldDetector.HoldDuration;
            }
            // Neither arm is extended: the right timer also starts again and listeners see zero
            // progress.
            this.OnProgress(new Core.ProgressEventArgs(0f, false));
            this.rightHoldTime = TimeSpan.Zero;
            this.OnProgress(new Core.ProgressEventArgs(0f, false));
            return false;
        }

        /// <summary>
        /// Needs all four arm joints tracked, the hand no more than 0.1 behind the spine in depth,
        /// the elbow angle checked by IsWithin against center 180 and width 30, and the hand-to-hip
        /// angle at the shoulder against center 60 and width 15. The angles use only X and Y.
        /// </summary>
        private static bool IsArmExtended(Body body, JointType[] joints)
        {
            if (body == null)
            {
                return false;
            }
            Joint hand = body.Joints[joints[HandIndex]];
            Joint hip = body.Joints[joints[HipIndex]];
            Joint shoulder = body.Joints[joints[ShoulderIndex]];
            Joint elbow = body.Joints[joints[ElbowIndex]];
            Joint spine = body.Joints[JointType.SpineMid];
            return hand.TrackingState == TrackingState.Tracked && hip.TrackingState == TrackingState.Tracked && shoulder.TrackingState == TrackingState.Tracked && elbow.TrackingState == TrackingState.Tracked && hand.Position.Z >= spine.Position.Z - 0.1f && Core2.RandomUtil.IsWithin(AngleBetween(Direction(elbow, hand), Direction(elbow, shoulder)), 180f, 30f) && Core2.RandomUtil.IsWithin(AngleBetween(Direction(shoulder, hand), Direction(shoulder, hip)), 60f, 15f);
        }

        /// <summary>
        /// Angle in degrees between two 2D vectors, from their dot product divided by their
        /// lengths; a zero-length vector yields NaN.
        /// </summary>
        private static float AngleBetween(Microsoft.Xna.Framework.Vector2 first, Microsoft.Xna.Framework.Vector2 second)
        {
            return (float)(Math.Acos((double)(Microsoft.Xna.Framework.Vector2.Dot(first, second) / (first.Length() * second.Length()))) * 180.0 / 3.1415926535897931);
        }

        /// <summary>
        /// Projects onto the X-Y plane and drops depth.
        /// </summary>
        private static Microsoft.Xna.Framework.Vector2 Direction(Joint from, Joint to)
        {
            return new Microsoft.Xna.Framework.Vector2(to.Position.X - from.Position.X, to.Position.Y - from.Position.Y);
        }
    }
}
