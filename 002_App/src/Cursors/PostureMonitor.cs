/*
 * Classifies each frame of one skeleton as a drop, a rise or a forward lean, and exposes the
 * result as IsActive, IsPaused and IsExiting. Run must be called every frame. It clears all three
 * flags, feeds the MotionStabilityDetector, and judges posture only once that detector reports the
 * player standing still. Hip height is compared with a smoothed baseline. Rise is tested before
 * drop, and lean only when neither fires, so at most one flag is set per frame.
 */
using System;
using App.Hands;
using Core;
using Core2;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Cursors
{
    /// <summary>
    /// 跳起、蹲下与前倾检测
    /// </summary>
    internal class PostureMonitor : IGameScreen
    {
        private bool isDropping;
        private bool isRising;
        private bool isForwardLean;
        private MotionStabilityDetector motion;
        private const float SmoothingFactor = 0.01f;
        private Smoother hipSmoother;
        private DateTime lastRise;
        private DateTime lastDrop;

        public bool IsActive() => isDropping;

        public bool IsPaused() => isRising;

        public bool IsExiting() => isForwardLean;

        private readonly TimeSpan riseInterval = TimeSpan.FromSeconds(0.3);
        private readonly TimeSpan dropInterval = TimeSpan.FromSeconds(0.3);

        public PostureMonitor()
        {
            motion = new MotionStabilityDetector();
            hipSmoother = new Smoother(SmoothingFactor);
        }

        public void Run(IPositioned input, GameTime gameTime)
        {
            isRising = false;
            isDropping = false;
            isForwardLean = false;

            motion.Interact(input, gameTime);

            // Losing the player resets the baseline and stamps both timers with the current time.
            // The next rise or drop interval is therefore measured from the moment the player was
            // lost.
            if (input == null)
            {
                hipSmoother.Reset();
                DateTime now = DateTime.Now;
                lastDrop = now;
                lastRise = now;
                return;
            }

            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);

            // Posture is judged only while IsPressed is true, which the motion detector sets after
            // more than a second without depth movement.
            if (!motion.IsPressed())
            {
                return;
            }

            float hipY = skeleton.Joints[JointType.HipCenter].Position.Y;
            // The current sample goes into the smoother before the comparisons, so the baseline
            // already includes it.
            hipSmoother.Add(hipY);

            if (IsRise(hipY))
            {
                isRising = true;
                return;
            }

            if (IsDrop(hipY))
            {
                isDropping = true;
                return;
            }

            isForwardLean = IsLeaning(skeleton);
        }

        private bool IsDrop(float hipY)
        {
            if (!(hipY < hipSmoother.Value - 0.25f))
            {
                return false;
            }

            // lastDrop is restamped on every frame the hip is below the threshold. A drop lasting
            // many frames therefore reports only on its first frame, and only if at least 0.3
            // seconds have passed since the hip was last that low.
            DateTime now = DateTime.Now;
            TimeSpan elapsed = now - lastDrop;
            lastDrop = now;

            return elapsed >= dropInterval;
        }

        private bool IsRise(float hipY)
        {
            // Rise uses a smaller margin than drop: 0.12 above the baseline versus 0.25 below it.
            // Its timing works the same way as IsDrop.
            if (!(hipY > hipSmoother.Value + 0.12f))
            {
                return false;
            }

            DateTime now = DateTime.Now;
            TimeSpan elapsed = now - lastRise;
            lastRise = now;

            return elapsed >= riseInterval;
        }

        private bool IsLeaning(Skeleton skeleton)
        {
            Joint leftFoot = skeleton.Joints[JointType.FootLeft];
            Joint rightFoot = skeleton.Joints[JointType.FootRight];
            Joint hip = skeleton.Joints[JointType.HipCenter];

            if (leftFoot.TrackingState != JointTrackingState.Tracked ||
                rightFoot.TrackingState != JointTrackingState.Tracked ||
                hip.TrackingState != JointTrackingState.Tracked)
            {
                return false;
            }

            SkeletonPoint leftPoint = leftFoot.Position;
            SkeletonPoint rightPoint = rightFoot.Position;
            SkeletonPoint backFoot;
            SkeletonPoint frontFoot;

            // The foot with the smaller Z is nearer the sensor and counts as the front foot; equal
            // depths make the left foot the front one.
            if (leftPoint.Z <= rightPoint.Z)
            {
                backFoot = rightPoint;
                frontFoot = leftPoint;
            }
            else
            {
                backFoot = leftPoint;
                frontFoot = rightPoint;
            }

            // Four tests must all pass. The hip must be at least 0.1 behind the front foot, the
            // feet at least 0.3 apart in depth, the front foot at least 0.1 higher than the back
            // foot, and the feet more than 0.5 apart in 3D. For example, front Z 2.0, back Z 2.4
            // and hip Z 2.2 pass the first two tests.
            if (hip.Position.Z - frontFoot.Z < 0.1f)
            {
                return false;
            }

            if (backFoot.Z - frontFoot.Z < 0.3f)
            {
                return false;
            }

            if (frontFoot.Y - backFoot.Y < 0.1f)
            {
                return false;
            }

            return SkeletonMath.Distance(leftPoint, rightPoint) > 0.5f;
        }
    }
}
