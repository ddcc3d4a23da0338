/*
 * Detects one arm held in a fixed pose and reports hold progress to subscribers added through
 * AddClicked. Each Update checks the left arm and then the right arm with UpdateHold, which keeps
 * a timer per arm. After a one-second grace period, progress rises from 0, and Update returns true
 * once the pose has lasted 3.5 seconds. Breaking the pose resets that arm's timer and sends zero
 * progress.
 */
using System;
using App.Cursors;
using Core;
using Core2;
using NumberWords;
using Microsoft.Kinect;
using Microsoft.Xna.Framework;

namespace App.Hands
{
    /// <summary>
    /// 单臂姿势保持检测
    /// </summary>
    internal class PoseHoldDetector : IClickable, IUpdatable
    {
        private TimeSpan leftHoldTime;
        private TimeSpan rightHoldTime;
        private EventHandler<ProgressEventArgs> progressHandler;

        public void AddClicked(EventHandler<ProgressEventArgs> handler)
        {
            progressHandler += handler;
        }

        public void RemoveClicked(EventHandler<ProgressEventArgs> handler)
        {
            progressHandler -= handler;
        }

        public PoseHoldDetector()
        {
            Initialize();
        }

        private void OnProgress(ProgressEventArgs args)
        {
            // The handler is copied first, so a removal between the null check and the call cannot
            // leave it null.
            EventHandler<ProgressEventArgs> handler = progressHandler;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        public void Initialize()
        {
            leftHoldTime = TimeSpan.Zero;
            rightHoldTime = TimeSpan.Zero;
        }

        public bool Update(IPositioned input, GameTime gameTime)
        {
            // Losing the player clears both timers and tells subscribers that progress is back to
            // zero.
            if (input == null)
            {
                Initialize();
                OnProgress(new ProgressEventArgs(0f, false));
                return false;
            }

            Skeleton skeleton = TrackedSkeleton.ToRawSkeleton(input);
            bool completed;

            // The left arm has priority: while its pose holds, the right arm's timer is neither
            // advanced nor reset. When neither arm holds, subscribers can get zero progress up to
            // three times in one frame, once from each UpdateHold and once from the final call.
            if (UpdateHold(skeleton, LeftArm, ref leftHoldTime, gameTime, out completed))
            {
                return completed;
            }

            if (UpdateHold(skeleton, RightArm, ref rightHoldTime, gameTime, out completed))
            {
                return completed;
            }

            OnProgress(new ProgressEventArgs(0f, false));
            return false;
        }

        private bool UpdateHold(Skeleton skeleton, JointType[] arm, ref TimeSpan holdTime, GameTime gameTime, out bool completed)
        {
            if (!IsPoseHeld(skeleton, arm))
            {
                OnProgress(new ProgressEventArgs(0f, false));
                holdTime = TimeSpan.Zero;
                completed = false;
                return false;
            }

            holdTime += gameTime.ElapsedGameTime;

            if (holdTime > HoldDelay)
            {
                // Progress is the seconds past the delay divided by 2.5 seconds: a 2.25-second
                // hold gives (2.25 - 1) / 2.5 = 0.5. Nothing caps the value, so it goes above 1
                // when the pose is held beyond 3.5 seconds.
                float progress = (float)((holdTime - HoldDelay).TotalSeconds / HoldDuration.TotalSeconds);
                OnProgress(new ProgressEventArgs(progress, true));
            }

            // Completion is neither latched nor reset here, so Update keeps returning true on
            // every frame the pose continues after 3.5 seconds.
            completed = holdTime - HoldDelay >= HoldDuration;
            return true;
        }

        private static bool IsPoseHeld(Skeleton skeleton, JointType[] arm)
        {
            if (skeleton == null)
            {
                return false;
            }

            Joint hand = skeleton.Joints[arm[HandIndex]];
            Joint hip = skeleton.Joints[arm[HipIndex]];
            Joint shoulder = skeleton.Joints[arm[ShoulderIndex]];
            Joint elbow = skeleton.Joints[arm[ElbowIndex]];

            if (hand.TrackingState != JointTrackingState.Tracked ||
                hip.TrackingState != JointTrackingState.Tracked ||
                shoulder.TrackingState != JointTrackingState.Tracked ||
                elbow.TrackingState != JointTrackingState.Tracked)
            {
                return false;
            }

            // The hand must not be more than 0.1 nearer the sensor than the skeleton's own
            // position.
            if (hand.Position.Z < skeleton.Position.Z - 0.1f)
            {
                return false;
            }

            // The elbow angle between the elbow-to-hand and elbow-to-shoulder directions is
            // checked with RandomUtil.IsWithin against 180 and 30; 180 degrees is a straight arm.
            if (!RandomUtil.IsWithin(Angle(Direction(elbow, hand), Direction(elbow, shoulder)), 180f, 30f))
            {
                return false;
            }

            // The shoulder angle between the arm and the shoulder-to-hip line is checked the same
            // way, against 60 and 15.
            return RandomUtil.IsWithin(Angle(Direction(shoulder, hand), Direction(shoulder, hip)), 60f, 15f);
        }

        private static float Angle(Vector2 a, Vector2 b)
        {
            // Angles use only X and Y, ignoring depth, and come out in degrees from 0 to 180.
            return (float)(Math.Acos(Vector2.Dot(a, b) / (a.Length() * b.Length())) * 180d / Math.PI);
        }

        private static Vector2 Direction(Joint from, Joint to)
        {
            return new Vector2(to.Position.X - from.Position.X, to.Position.Y - from.Position.Y);
        }

        private static readonly TimeSpan HoldDelay = TimeSpan.FromSeconds(1d);
        private static readonly TimeSpan HoldDuration = TimeSpan.FromSeconds(2.5);
        /// <summary>
        /// These constants give each joint's slot in the LeftArm and RightArm arrays below, which
        /// must list hand, hip, shoulder and elbow in that order.
        /// </summary>
        private static readonly int HandIndex = 0;
        private static readonly int HipIndex = 1;
        private static readonly int ShoulderIndex = 2;
        private static readonly int ElbowIndex = 3;
        private static readonly JointType[] LeftArm = { JointType.HandLeft, JointType.HipLeft, JointType.ShoulderLeft, JointType.ElbowLeft };
        private static readonly JointType[] RightArm = { JointType.HandRight, JointType.HipRight, JointType.ShoulderRight, JointType.ElbowRight };
    }
}
