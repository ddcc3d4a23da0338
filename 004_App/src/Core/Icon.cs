/*
 * An image that loads its texture by asset name and moves through a PointTween registered with the
 * group at construction. The starting position is used only when both x and y are given; otherwise
 * a default Point2 is used.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using NumberWords;
using Puzzles;

namespace Core
{
    class Icon
    {
        public readonly Point2 Layout;

        public readonly string AssetName;

        public Texture2D Texture;

        public readonly PointTween MotionPlan;

        public Icon(ComponentGroup group, string assetName, float? x = null, float? y = null, float? targetX = null, float? targetY = null, double? duration = null)
        {
            if (x.HasValue && y.HasValue)
            {
                this.Layout = new Point2(x.Value, y.Value);
            }
            else
            {
                this.Layout = new Point2();
            }

            this.AssetName = assetName;

            // With a duration and both targets, the tween runs to the target, and it also gets the
            // current position as an explicit start when both x and y were given. With a duration
            // but an incomplete target, it gets only the duration, so x, y and targetX alone give
            // a duration-only tween. With no duration, it gets zero.
            if (duration.HasValue)
            {
                if (targetX.HasValue && targetY.HasValue)
                {
                    if (x.HasValue && y.HasValue)
                    {
                        this.MotionPlan = new PointTween(this.Layout, this.Layout.Position(), new Vector2(targetX.Value, targetY.Value), duration.Value);
                    }
                    else
                    {
                        this.MotionPlan = new PointTween(this.Layout, new Vector2(targetX.Value, targetY.Value), duration.Value);
                    }
                }
                else
                {
                    this.MotionPlan = new PointTween(this.Layout, duration.Value, true);
                }
            }
            else
            {
                this.MotionPlan = new PointTween(this.Layout, 0D, true);
            }

            group.Add<PointTween>(this.MotionPlan);
        }

        /// <summary>
        /// Texture stays null until this method is called.
        /// </summary>
        public void LoadTexture(ContentManager content)
        {
            this.Texture = content.Load<Texture2D>(this.AssetName);
        }
    }
}
