/*
 * Moves a shared point along X at constant speed toward a target X, while Y swings on a sine wave
 * of the point's X around the Y it had when Start was called. Start sets the target and amplitude,
 * and Open restarts the clock.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
using System;
namespace Puzzles
{
    internal class WobbleMover : Component2
    {
        private Point2 point;
        private float amplitude;
        private Vector2 origin;
        private float speedX;
        private long durationTicks;
        private long elapsedTicks;

        public Vector2 Position()
        {
            return this.point.Position();
        }
        public double Duration()
        {
            return durationTicks / 10000000.0;
        }
        public void Duration(double p)
        {
            this.durationTicks = (long)(10000000.0 * p);
        }
        public WobbleMover(Point2 p, double q = 16.0)
        {
            this.point = p;
            this.durationTicks = (long)(10000000.0 * q);
        }
        public void Start(float p, float q)
        {
            this.amplitude = q;
            this.origin = this.point.Position();
            // The speed is spread over the duration in seconds at the time of this call: moving
            // from X 0 to 800 over the default 16 seconds gives 50 per second. A later Duration
            // change does not alter it.
            this.speedX = (p - this.point.X()) / (durationTicks / 10000000f);
        }
        public override void Open()
        {
            base.Open();
            this.elapsedTicks = 0L;
        }
        public override void Update(GameTime p)
        {
            // The inclusive test allows one extra step at the full duration, and nothing snaps X
            // to the target, so the final X depends on frame times.
            if (this.elapsedTicks <= this.durationTicks)
            {
                this.point.SetX(this.point.X() + (float)(p.ElapsedGameTime.TotalSeconds * (double)this.speedX));

                // Y depends on the point's present X, so one full swing spans about 471 units of
                // X, and any other writer to X shifts the phase.
                this.point.SetY(this.origin.Y + (float)((double)this.amplitude * Math.Sin((double)(this.point.X() / 75f))));

                this.elapsedTicks += p.ElapsedGameTime.Ticks;
                return;
            }
            this.Close();
        }
    }
}
