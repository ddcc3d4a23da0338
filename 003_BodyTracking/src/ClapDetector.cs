/*
 * Detects a clap by keeping the last ten positions of each hand, averaging them, and watching the
 * distance between the two averages. A two-state machine with separate closing and opening
 * thresholds makes each clap return true once, on the frame the hands come together.
 */
using Microsoft.Kinect;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BodyTracking
{
    class ClapDetector : Core.IUpdatable
    {
        private ClapDetector.ClapState state;

        /// <summary>
        /// Rolling windows of at most ten samples; the capacity of 10 given in the constructor is
        /// what the trimming in Update compares against.
        /// </summary>
        private List<CameraSpacePoint> leftHands;

        private List<CameraSpacePoint> rightHands;

        public ClapDetector()
        {
            this.state = ClapDetector.ClapState.Apart;
            this.leftHands = new List<CameraSpacePoint>(10);
            this.rightHands = new List<CameraSpacePoint>(10);

            return;
        }

        /// <summary>
        /// Resets only the state; both windows keep their samples.
        /// </summary>
        public void Initialize()
        {
            this.state = ClapDetector.ClapState.Apart;

            return;
        }

        public bool Update(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            Microsoft.Kinect.Body body = TrackedBody.ToSensorBody(frame);
            if (body == null)
            {
                return false;
            }
            // Dropping the oldest sample before adding keeps Count at 10 or less, so Capacity
            // stays 10.
            if (this.leftHands.Count == this.leftHands.Capacity)
            {
                this.leftHands.RemoveAt(0);
            }
            if (this.rightHands.Count == this.rightHands.Capacity)
            {
                this.rightHands.RemoveAt(0);
            }
            this.leftHands.Add(body.Joints[JointType.HandLeft].Position);
            this.rightHands.Add(body.Joints[JointType.HandRight].Position);
            // No decision is made until there are at least five samples, half the capacity, and
            // both windows have the same length.
            if (this.leftHands.Count >= this.leftHands.Capacity / 2 && this.leftHands.Count == this.rightHands.Count)
            {
                CameraSpacePoint leftAverage = default(CameraSpacePoint);
                CameraSpacePoint rightAverage = default(CameraSpacePoint);
                int count = this.leftHands.Count;
                for (int num = 0; num < this.leftHands.Count; num++)
                {
                    CameraSpacePoint left = this.leftHands[num];
                    CameraSpacePoint right = this.rightHands[num];
                    leftAverage.X += left.X;
                    leftAverage.Y += left.Y;
                    leftAverage.Z += left.Z;
                    rightAverage.X += right.X;
                    rightAverage.Y += right.Y;
                    rightAverage.Z += right.Z;
                }
                leftAverage.X /= (float)count;
                leftAverage.Y /= (float)count;
                leftAverage.Z /= (float)count;
                rightAverage.X /= (float)count;
                rightAverage.Y /= (float)count;
                rightAverage.Z /= (float)count;
                float distance = GeometryHelpers.Distance3D(leftAverage, rightAverage);
                // Hysteresis: the hands count as together at 0.07 or less and as apart again only
                // above 0.09. An averaged gap of 0.08 keeps whichever state is current, so jitter
                // near one threshold does not produce repeated claps.
                switch (this.state)
                {
                    case ClapDetector.ClapState.Apart:
                        this.state = ((distance <= 0.07f) ? ClapDetector.ClapState.Together : ClapDetector.ClapState.Apart);
                        return this.state == ClapDetector.ClapState.Together;
                    case ClapDetector.ClapState.Together:
                        if (distance > 0.09f)
                        {
                            this.state = ClapDetector.ClapState.Apart;
                        }
                        return false;
                }
            }
            return false;
        }

        private enum ClapState
        {
            Apart,

            Together
        }
    }
}
