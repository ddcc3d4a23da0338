/*
 * Builds a sprite animation at a fixed origin and registers it with a component group. Every
 * constructor passes its arguments to the last one. That constructor creates a new surface and
 * texture holder and builds a SpriteAnimation from the image sources, with or without a grid. It
 * wraps the animation in a HoldAnimation when looping is requested, and then in a two-entry
 * TimelineAnimation when a completion callback is given. Only the outermost result is stored in
 * Action and added to the group.
 */
using Game;
using Microsoft.Xna.Framework;
using NumberWords;
using Puzzles;

namespace Core
{
    class ActionSequence
    {
        public readonly Vector2 Origin;
        public readonly TextureHolder Timeline;
        public readonly RectangleBox Surface;
        public readonly IGameMenu Action;

        /// <summary>
        /// The single-sheet overloads wrap the asset name and its column and row counts in a
        /// one-element ImageSource2 array. The null callback and null grid then select the plain
        /// path in the full constructor.
        /// </summary>
        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, string assetName, int columns, int rows)
            : this(x, y, group, looping, delay, (System.Action)null, (SheetCell)null, new ImageSource2[] { new ImageSource2(assetName, columns, rows) })
        {
        }

        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, params ImageSource2[] files)
            : this(x, y, group, looping, delay, (System.Action)null, (SheetCell)null, files)
        {
        }

        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, SheetCell grid, params ImageSource2[] files)
            : this(x, y, group, looping, delay, (System.Action)null, grid, files)
        {
        }

        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, System.Action onComplete, string assetName, int columns, int rows)
            : this(x, y, group, looping, delay, onComplete, (SheetCell)null, new ImageSource2[] { new ImageSource2(assetName, columns, rows) })
        {
        }

        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, System.Action onComplete, params ImageSource2[] files)
            : this(x, y, group, looping, delay, onComplete, (SheetCell)null, files)
        {
        }

        public ActionSequence(float x, float y, ComponentGroup group, bool looping, double delay, System.Action onComplete, SheetCell grid, params ImageSource2[] files)
        {
            // Origin is a readonly struct field, so its X and Y can only be assigned inside a
            // constructor like this one.
            this.Origin.X = x;
            this.Origin.Y = y;
            this.Surface = new RectangleBox();
            this.Timeline = new TextureHolder();

            if (grid == null)
            {
                this.Action = new SpriteAnimation(this.Surface, this.Timeline, delay, files);
            }
            else
            {
                this.Action = new SpriteAnimation(this.Surface, this.Timeline, delay, grid, files);
            }

            // The wrapping order matters: looping wraps the raw sprite animation, and the
            // completion timeline wraps that result, so the callback entry comes after the
            // HoldAnimation rather than after a single pass of frames.
            if (looping)
            {
                this.Action = new HoldAnimation(this.Action);
            }

            if (onComplete != null)
            {
                // Action is reassigned, so it always holds the outermost wrapper. The callback
                // becomes the second TimedEntry, placed after the animation entry.
                this.Action = new TimelineAnimation(new TimedEntry[]
            {
                new TimedEntry(this.Action),
                new TimedEntry((IGameMenu)new ActionTask(onComplete)),
            });
            }

            // Only the outermost wrapper is registered with the group; the inner animations are
            // not added separately.
            group.Add<IGameMenu>(this.Action);
        }
    }
}
