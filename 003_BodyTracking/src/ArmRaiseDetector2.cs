/*
 * Each Run recomputes three flags from one frame: raised or lowered when the spine base moves well
 * above or below a slowly smoothed baseline, and otherwise a stance check on the feet and spine. A
 * DepthMotionDetector gates all of it, so nothing is set unless that detector reports the body as
 * settled. A null frame resets the baseline and both cooldown timestamps. The IGameScreen queries
 * only expose these flags, which hold until the next Run clears them.
 */
using Microsoft.Kinect;
using Microsoft.Xna.Framework;
using System;

namespace BodyTracking
{
    class ArmRaiseDetector2 : Core.IGameScreen
    {
        public bool IsActive()
        {
            return this.lowered;
        }

        public bool IsPaused()
        {
            return this.raised;
        }

        public bool IsExiting()
        {
            return this.armsCrossed;
        }

        private bool lowered;

        private bool raised;

        private bool armsCrossed;

        private DepthMotionDetector motionDetector;

        /// <summary>
        /// A small factor lets the baseline follow slow drift in spine-base height rather than
        /// quick jumps.
        /// </summary>
        private const float SmoothingFactor = 0.01f;

        private Core2.Smoother baseline;

        private DateTime lastRaise;

        private DateTime lastLower;

        private readonly TimeSpan raiseCooldown = TimeSpan.FromSeconds(0.3);

        private readonly TimeSpan lowerCooldown = TimeSpan.FromSeconds(0.3);

        public ArmRaiseDetector2()
        {
            this.motionDetector = new DepthMotionDetector();
            this.baseline = new Core2.Smoother(SmoothingFactor);
            return;
        }

        public void Run(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            // The flags describe only the current frame, so they are cleared before any early
            // return.
            this.raised = false;
            this.lowered = false;
            this.armsCrossed = false;
            // The motion detector sees every frame, null ones included, so its timers stay
            // current.
            this.motionDetector.Interact(frame, gameTime);
            if (frame == null)
            {
                this.baseline.Reset();
                DateTime now = DateTime.Now;
                this.lastLower = now;
                this.lastRaise = now;
                return;
            }
            Body body = TrackedBody.ToSensorBody(frame);
            if (!this.motionDetector.IsPressed())
            {
                return;
            }
            float y = body.Joints[JointType.SpineBase].Position.Y;
            this.baseline.Add(y);
            // The baseline already includes y at this point, because Add runs first.
            if (this.IsAboveBaseline(y))
            {
                this.raised = true;
                return;
            }
            if (this.IsBelowBaseline(y))
            {
                this.lowered = true;
                return;
            }
            this.armsCrossed = this.CheckStance(body);
        }

        /// <summary>
        /// True only when y is more than 0.25 below the baseline and the previous below-baseline
        /// frame was at least 0.3 s ago. The timestamp is refreshed on every such frame, so at 30
        /// fps a sustained drop is true on its first frame and false afterwards, since frames are
        /// about 33 ms apart.
        /// </summary>
        private bool IsBelowBaseline(float y)
        {
            if (y >= this.baseline.Value - 0.25f)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            TimeSpan diff = now - this.lastLower;
            this.lastLower = now;
            return diff >= this.lowerCooldown;
        }

        /// <summary>
        /// Uses the same cooldown scheme as IsBelowBaseline, with a smaller 0.12 margin above the
        /// baseline.
        /// </summary>
        private bool IsAboveBaseline(float y)
        {
            if (y <= this.baseline.Value + 0.12f)
            {
                return false;
            }
            DateTime now = DateTime.Now;
            TimeSpan diff = now - this.lastRaise;
            this.lastRaise = now;
            return diff >= this.raiseCooldown;
        }

        private JointReading ReadJoint(Body body, JointType jointType)
        {
            Joint joint = body.Joints[jointType];
            return new JointReading
            {
                IsTracked = (joint.TrackingState == TrackingState.Tracked),
                PositionY = joint.Position.Y
            };
        }

        /// <summary>
        /// Requires both feet and the spine base to be tracked, then treats the foot with the
        /// smaller Z, closer to the sensor, as the front foot. Example: front Z 2.0, back Z 2.4 and
        /// spine Z 2.2 pass the depth tests (0.2 ≥ 0.1 and 0.4 ≥ 0.3) if the front foot is also at
        /// least 0.1 higher and the feet are more than 0.5 apart.
        /// </summary>
        private bool CheckStance(Body body)
        {
            Joint footLeft = body.Joints[JointType.FootLeft];
            Joint footRight = body.Joints[JointType.FootRight];
            Joint spineBase = body.Joints[JointType.SpineBase];
            if (footLeft.TrackingState != TrackingState.Tracked || footRight.TrackingState != TrackingState.Tracked || spineBase.TrackingState != TrackingState.Tracked)
            {
                return false;
            }
            CameraSpacePoint footLeftPos = footLeft.Position;
            CameraSpacePoint footRightPos = footRight.Position;
            CameraSpacePoint footBackPos;
            CameraSpacePoint footFrontPos;
            if (footLeftPos.Z <= footRightPos.Z)
            {
                footBackPos = footRightPos;
                footFrontPos = footLeftPos;
            }
            else
            {
                footBackPos = footLeftPos;
                footFrontPos = footRightPos;
            }
            return spineBase.Position.Z - footFrontPos.Z >= 0.1f && footBackPos.Z - footFrontPos.Z >= 0.3f && footFrontPos.Y - footBackPos.Y >= 0.1f && GeometryHelpers.Distance3D(footLeftPos, footRightPos) > 0.5f;
        }
    }
}
