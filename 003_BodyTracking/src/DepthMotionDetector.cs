/*
 * Samples the spine-mid depth every 0.25 s and classifies the body as moving when the depth
 * changes by more than 0.1 between samples, and as idle after more than a second without movement.
 * The IInteractive queries expose these results: direction of movement by the sign of deltaZ, idle
 * as IsPressed, and a change in the moving state as IsSelected.
 */
using Microsoft.Kinect;
using Microsoft.Xna.Framework;
using System;

namespace BodyTracking
{
    class DepthMotionDetector : Core.IInteractive
    {
        public bool IsEnabled()
        {
            return this.moving;
        }

        public bool IsVisible()
        {
            // A negative deltaZ means the spine moved closer to the sensor.
            return this.moving && this.deltaZ < 0f;
        }

        public bool IsHovered()
        {
            return this.moving && this.deltaZ > 0f;
        }

        public bool IsPressed()
        {
            return this.idle;
        }

        public bool IsSelected()
        {
            return this.changed;
        }

        private readonly TimeSpan sampleInterval = TimeSpan.FromSeconds(0.25);

        private TimeSpan sampleTimer;

        private float lastZ;

        private const float MovementThreshold = 0.1f;

        private readonly TimeSpan idleDelay = TimeSpan.FromSeconds(1.0);

        private TimeSpan idleTimer;

        private float deltaZ;

        private bool hasBaseline;

        private bool moving;

        private bool idle;

        private bool changed;

        public DepthMotionDetector()
        {
        }

        public void Interact(Core.IPositioned frame, Microsoft.Xna.Framework.GameTime gameTime)
        {
            Body body = TrackedBody.ToSensorBody(frame);
            if (body == null)
            {
                // After the body is lost, the next body's first depth becomes the reference, so
                // the gap is not read as movement.
                this.hasBaseline = false;
                return;
            }
            float spineZ = body.Joints[JointType.SpineMid].Position.Z;
            if (!this.hasBaseline)
            {
                this.lastZ = spineZ;
                this.hasBaseline = true;
            }
            this.sampleTimer += gameTime.ElapsedGameTime;
            if (this.sampleTimer >= this.sampleInterval)
            {
                this.sampleTimer = TimeSpan.Zero;
                this.deltaZ = spineZ - this.lastZ;
                this.lastZ = spineZ;
                bool wasMoving = this.moving;
                this.moving = (Math.Abs(this.deltaZ) > MovementThreshold);
                // changed stays set until the next sample, up to 0.25 s later.
                this.changed = (this.moving != wasMoving);
            }
            if (this.moving)
            {
                this.idleTimer = TimeSpan.Zero;
                this.idle = false;
            }
            else
            {
                // The idle timer does not advance while changed is set, so idle needs more than
                // one second counted from the sample after movement stopped.
                if (!this.changed && !this.moving)
                {
                    this.idleTimer += gameTime.ElapsedGameTime;
                    this.idle = (this.idleTimer > this.idleDelay);
                }
            }
            return;
        }
    }
}
