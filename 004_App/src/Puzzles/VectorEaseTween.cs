/*
 * Eases a shared Point2 toward an end position along the quadratic in-out curve, on X, Y or both
 * as chosen by the two flags, over a duration kept in ticks. The start is read from the point
 * whenever a target is set through MoveTo or one of the End setters; Open only restarts the clock.
 * On finishing, the enabled axes are set to the exact end before closing.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
namespace Puzzles
{
    internal class VectorEaseTween : Component2
    {
        private Point2 point;
        private long elapsedTicks;
        private Vector2 delta;
        private long durationTicks;
        private bool animateX;
        private bool animateY;
        private Vector2 start;
        private Vector2 end;
        public float EndX()
        {
            return this.end.X;
        }
        public void EndX(float p)
        {
            // Keeps the current Y as the end Y, so the change on Y is zero and only X moves,
            // whatever the Y flag.
            this.start = this.point.Position();
            this.end.Y = this.start.Y;
            this.end.X = p;
            this.delta = this.end - this.start;
        }
        public float EndY()
        {
            return this.end.Y;
        }
        public void EndY(float p)
        {
            // Keeps the current X as the end X, so only Y moves.
            this.start = this.point.Position();
            this.end.X = this.start.X;
            this.end.Y = p;
            this.delta = this.end - this.start;
        }
        public Vector2 EndPosition()
        {
            return this.end;
        }
        public void EndPosition(Vector2 p)
        {
            // Same effect as MoveTo.
            this.start = this.point.Position();
            this.end = p;
            this.delta = this.end - this.start;
        }
        public double Duration()
        {
            return this.durationTicks / 10000000.0;
        }
        public void Duration(double p)
        {
            this.durationTicks = (long)(10000000.0 * p);
        }
        public VectorEaseTween(Point2 p, double q, bool r = true, bool s = true)
        {
            // Sets only the point, duration and axis flags; start and end stay zero until a target
            // is set.
            this.point = p;
            this.durationTicks = (long)(10000000.0 * q);
            this.animateX = r;
            this.animateY = s;
        }
        /// <summary>
        /// Chains through the next constructor with a zero target and zero duration. The point's
        /// current position is captured as the start, and a later Duration call is needed before
        /// the move takes any time.
        /// </summary>
        public VectorEaseTween(Point2 p, bool q = true, bool r = true) : this(p, Vector2.Zero, 0.0, q, r)
        {
        }
        public VectorEaseTween(Point2 p, Vector2 q, double r, bool s = true, bool t = true) : this(p, r, s, t)
        {
            this.MoveTo(q);
        }
        public void MoveTo(Vector2 p)
        {
            // If the point moves between this call and Open, the first step jumps it back to the
            // position captured here.
            this.start = this.point.Position();
            this.end = p;
            this.delta = this.end - this.start;
        }
        public override void Update(GameTime p)
        {
            if (this.elapsedTicks < this.durationTicks)
            {
                float p2 = (float)this.elapsedTicks / (float)this.durationTicks;
                // A disabled axis is never written by this tween. With start 0, change 100 and
                // progress 0.5, an enabled axis is put at 50.
                if (this.animateX)
                {
                    this.point.SetX(Easing.EaseInOutQuad(p2, this.start.X, this.delta.X, 1f));
                }
                if (this.animateY)
                {
                    this.point.SetY(Easing.EaseInOutQuad(p2, this.start.Y, this.delta.Y, 1f));
                }
                this.elapsedTicks += p.ElapsedGameTime.Ticks;
                return;
            }
            // Once elapsed reaches duration the end is written exactly before closing.
            if (this.animateX)
            {
                this.point.SetX(this.end.X);
            }
            if (this.animateY)
            {
                this.point.SetY(this.end.Y);
            }
            this.Close();
        }
        public override void Open()
        {
            base.Open();
            this.elapsedTicks = 0L;
        }
        public override void Close()
        {
            base.Close();
            this.elapsedTicks = this.durationTicks;
        }
    }
}
