/*
 * Moves a shared point along a sampled path. X eases in and out from its current value to the X of
 * the last path point, and on every step Y is read from the path by inverse-distance interpolation
 * at the new X. The duration is given in seconds and counted in ticks.
 */
using Exercises;
using Microsoft.Xna.Framework;
using NumberWords;
namespace Puzzles
{
    internal class PathTween : Component2
    {
        private Point2 point;
        private Vector2[] path;
        private float startX;
        private float deltaX;
        private long durationTicks;
        private long elapsedTicks;

        public PathTween(Point2 p)
        {
            this.point = p;
        }
        public void Play(double p, Vector2[] q)
        {
            // Restarting closes the running move first. That fires its back callback and may
            // remove it from its group if its flag is set.
            if (this.IsVisible())
            {
                this.Close();
            }
            this.path = q;
            this.startX = this.point.X();
            // The path must be non-empty. The target X is always the last point's X, whatever
            // order the points are in.
            this.deltaX = q[q.Length - 1].X - this.point.X();
            this.durationTicks = (long)(10000000.0 * p);
            this.Open();
        }
        public override void Update(GameTime p)
        {
            if (this.elapsedTicks < this.durationTicks)
            { 
                // Progress uses elapsed ticks before this frame is added, so the first step writes
                // the start X. A zero duration goes straight to the end.
                float p2 = (float)this.elapsedTicks / (float)this.durationTicks;
                this.point.SetX(Easing.EaseInOutQuad(p2, this.startX, this.deltaX, 1f));//mueve x
                this.point.SetY(Easing.InterpolateInverseDistance(this.point.X(), this.path));//mueve Y
                this.elapsedTicks += p.ElapsedGameTime.Ticks;
                return;
            }
            // Once elapsed reaches duration the last path X, and its Y, are written exactly.
            this.point.SetX(this.startX + this.deltaX);
            this.point.SetY(Easing.InterpolateInverseDistance(this.point.X(), this.path));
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
            this.elapsedTicks = this.durationTicks;//segni come finiti
        }
    }
}
