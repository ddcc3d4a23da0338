/*
 * Moves a position from a start point to an end point with constant acceleration from rest on each
 * axis. It mirrors each position into an optional Point2 and closes itself when the duration, in
 * seconds, has passed. Setting the duration, start or end recomputes the acceleration, so these
 * may be set in any order before Open.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
namespace Puzzles
{
    internal class PointAccelerateTween : Component2
    {
        private double duration;
        private double elapsed;
        private Vector2 acceleration;
        private Point2 target;
        private Vector2 endPoint;
        private Vector2 startPoint;
        private Vector2 currentPoint;
        public Vector2 CurrentPoint()
        {
            return this.currentPoint;
        }

        public double Duration()
        {
            return this.duration;
        }
        public void Duration(double p)
        {
            // Recomputes the acceleration so later updates use the new time; elapsed time is not
            // reset.
            this.duration = p;
            this.ComputeAcceleration();
        }

        public Point2 Target()
        {
            return this.target;
        }
        public void Target(Point2 p)
        {
            // Setting the target alone does not write to it; the next Open, Update or Refresh
            // does.
            this.target = p;
        }

        public Vector2 StartPoint()
        {
            return this.startPoint;
        }
        public void StartPoint(Vector2 p)
        {
            this.startPoint = p;
            this.ComputeAcceleration();
        }
        public Vector2 EndPoint()
        {
            return this.endPoint;
        }

        public void EndPoint(Vector2 p)
        {
            this.endPoint = p;
            this.ComputeAcceleration();
        }

        /// <summary>
        /// Leaves the duration and both points at zero, so Update jumps to the end point until they
        /// are set.
        /// </summary>
        public PointAccelerateTween()
        {

        }

        public PointAccelerateTween(Vector2 p, Vector2 q, double r) : this(null, p, q, r)
        {
        }

        public PointAccelerateTween(Point2 p, Vector2 q, Vector2 r, double s)
        {
            this.target = p;
            this.currentPoint = q;
            this.startPoint = q;
            this.endPoint = r;
            this.duration = s;
            this.ComputeAcceleration();
        }

        private void SetCurrent(Vector2 p)
        {
            this.currentPoint = p;
            if (this.target != null)
            {
                this.target.SetPosition(p);
            }
        }

        private void ComputeAcceleration()
        {
            // Per axis, a = 2·(end − start)/T². Moving from (0,0) to (100,40) in 2 seconds gives
            // (50,20), so after one second the point is at (25,10). With zero duration the
            // division gives non-finite values, but Update then never uses them.
            float num = (float)(this.duration * this.duration);
            this.acceleration = default(Vector2);
            this.acceleration.X = 2f * (this.endPoint.X - this.startPoint.X) / num;
            this.acceleration.Y = 2f * (this.endPoint.Y - this.startPoint.Y) / num;
        }

        public override void Update(GameTime p)
        {
            if (this.elapsed < this.duration)
            {
                // The position is computed before this frame's time is added, so the first update
                // after Open writes the start point.
                float num = (float)(this.elapsed * this.elapsed);
                this.SetCurrent(this.startPoint + this.acceleration * num / 2f);
                this.elapsed += p.ElapsedGameTime.TotalSeconds;
                return;
            }
            this.SetCurrent(this.endPoint);
            this.Close();
        }
        public override void Open()
        {
            base.Open();
            this.elapsed = 0.0;
            this.SetCurrent(this.startPoint);
        }

        public override void Close()
        {
            base.Close();
            // Setting elapsed to the duration makes any later Update take the end branch.
            this.elapsed = this.duration;
        }

        public override void Refresh()
        {
            // Moves back to the start point without resetting elapsed time.
            this.SetCurrent(this.startPoint);
        }
    }
}
