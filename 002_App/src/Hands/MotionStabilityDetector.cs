/*
 * Tracks how one player's spine depth changes, to tell forward or backward movement apart from
 * standing still. Every 0.25 seconds of game time, the current spine Z is compared with the
 * previous sample, and a change over 0.1 counts as moving. Staying still for more than one second
 * sets IsPressed.
 */
using System;
using App.Cursors;
using Core;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Hands
{
    /// <summary>
    /// 前后移动与静止检测
    /// </summary>
    internal class MotionStabilityDetector : IInteractive
    {
        private const float MovementThreshold = 0.1f;
        private TimeSpan sampleTime;
        private TimeSpan stillTime;
        private float lastDepth;
        private float depthDelta;
        private bool hasBaseline;
        private bool isMoving;
        private bool isStill;
        private bool hasChangedState;

        public bool IsEnabled() => isMoving;

        /// <summary>
        /// A negative delta means Z shrank, so IsVisible reports movement toward the sensor and
        /// IsHovered reports movement away from it.
        /// </summary>
        public bool IsVisible() => isMoving && depthDelta < 0f;

        public bool IsHovered() => isMoving && depthDelta > 0f;

        public bool IsPressed() => isStill;

        public bool IsSelected() => hasChangedState;

        private readonly TimeSpan sampleInterval = TimeSpan.FromSeconds(0.25);
        private readonly TimeSpan stillDuration = TimeSpan.FromSeconds(1d);

        public void Interact(IPositioned input, GameTime gameTime)
        {
            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);

            if (skeleton == null)
            {
                // Only the baseline is dropped; the flags keep their last values, and the next
                // skeleton starts a new baseline from its own depth.
                hasBaseline = false;
                return;
            }

            float depth = skeleton.Joints[JointType.Spine].Position.Z;

            if (!hasBaseline)
            {
                lastDepth = depth;
                hasBaseline = true;
            }

            sampleTime += gameTime.ElapsedGameTime;

            if (sampleTime >= sampleInterval)
            {
                sampleTime = TimeSpan.Zero;
                depthDelta = depth - lastDepth;
                lastDepth = depth;
                bool wasMoving = isMoving;
                isMoving = Math.Abs(depthDelta) > MovementThreshold;
                // hasChangedState stays true for the whole sample period after moving turns on or
                // off.
                hasChangedState = isMoving != wasMoving;
            }

            if (isMoving)
            {
                stillTime = TimeSpan.Zero;
                isStill = false;
                return;
            }

            // Still time builds only while no change is flagged. After the player stops, the
            // one-second count therefore begins once the next sample confirms there is no
            // movement.
            if (!hasChangedState)
            {
                stillTime += gameTime.ElapsedGameTime;
                isStill = stillTime > stillDuration;
            }
        }
    }
}
