/*
 * Holds the parts of an on-screen figure: an optional animation, an optional motion tween, fade-in
 * and fade-out tweens with their alpha values, and a shared position, surface and texture holder.
 * A nested fluent builder creates these parts. ActorBuilder collects motion and fade settings, and
 * Configure hands out an ActorOptions that writes animation settings straight into the builder.
 * Finish marks the animation as wanted and returns the builder. Build creates each requested part,
 * adds it to the group, and gives the Actor the builder's own position, surface, timeline and
 * alpha objects, so the tweens and the Actor share them. Slide later retargets the motion tween
 * horizontally.
 */
using System;
using Game;
using Microsoft.Xna.Framework;
using NumberWords;
using Puzzles;

namespace Core
{
    class Actor
    {
        /// <summary>
        /// Action, MotionPlan, FadeIn and FadeOut are null when the builder was not asked for the
        /// matching part.
        /// </summary>
        public readonly IGameMenu Action;
        public readonly PointTween MotionPlan;
        public readonly ScalarTween FadeIn;
        public readonly ScalarTween FadeOut;
        public readonly TextureHolder Timeline;
        public readonly Point2 Position;
        public readonly RectangleBox Surface;
        public readonly NumberWords.Scalar AlphaIn;
        public readonly NumberWords.Scalar AlphaOut;
        public readonly Vector2 Origin;

        public Actor(
            IGameMenu action,
            PointTween motionPlan,
            ScalarTween fadeIn,
            ScalarTween fadeOut,
            TextureHolder timeline,
            Point2 position,
            RectangleBox surface,
            NumberWords.Scalar alphaIn,
            NumberWords.Scalar alphaOut,
            Vector2 origin)
        {
            this.Action = action;
            this.MotionPlan = motionPlan;
            this.FadeIn = fadeIn;
            this.FadeOut = fadeOut;
            this.Timeline = timeline;
            this.Position = position;
            this.Surface = surface;
            this.AlphaIn = alphaIn;
            this.AlphaOut = alphaOut;
            this.Origin = origin;
        }

        /// <summary>
        /// This method needs an Actor built with a motion setting, because MotionPlan is null
        /// otherwise. It keeps the current Y from Position and changes only the target X. The
        /// duration is replaced only when one is passed; otherwise the tween keeps its earlier
        /// duration, and Open is then called on it.
        /// </summary>
        public void Slide(float x, double? duration = null)
        {
            this.MotionPlan.Destination = new Vector2(x, this.Position.Y());

            if (duration.HasValue)
            {
                ((TimedAnimation<Vector2>)this.MotionPlan).Duration = duration.Value;
            }

            this.MotionPlan.Open();
        }

        /// <summary>
        /// The builder keeps its state, and Build reads its current fields. Calling Build twice
        /// adds a new set of tweens and animation to the group each time, but both Actors share the
        /// same position, surface, timeline and alpha objects.
        /// </summary>
        public class ActorBuilder
        {
            private NumberWords.Scalar alphaIn;
            private double? fadeInDuration;
            private float? fadeInFrom;
            private float? fadeInTo;
            private NumberWords.Scalar alphaOut;
            private double? fadeOutDuration;
            private float? fadeOutFrom;
            private float? fadeOutTo;
            private Vector2? moveStart;
            private Vector2? moveEnd;
            private Point2 position;
            private double? moveDuration;
            private ComponentGroup group;
            private System.Action onComplete;
            private System.Collections.Generic.List<ImageSource2> frames;
            private SheetCell grid;
            private bool looping;
            private RectangleBox surface;
            private TextureHolder timeline;
            private double frameDelay;
            private Vector2 origin;
            /// <summary>
            /// The has flags decide which parts Build creates. They are only ever set, never
            /// cleared, so a later MoveFor replaces earlier start and end points while motion stays
            /// requested.
            /// </summary>
            private bool hasMotion;
            private bool hasAnimation;
            private bool hasFadeOut;
            private bool hasFadeIn;

            /// <summary>
            /// Alpha-in starts at 1 and alpha-out at 0. The builder creates its own position,
            /// surface and timeline here, and the built Actor receives these same objects.
            /// </summary>
            public ActorBuilder(ComponentGroup group)
            {
                this.alphaIn = new NumberWords.Scalar(1f);
                this.alphaOut = new NumberWords.Scalar(0f);
                this.position = new Point2();
                this.frames = new System.Collections.Generic.List<ImageSource2>();
                this.group = group;
                this.origin = Vector2.Zero;
                this.timeline = new TextureHolder();
                this.surface = new RectangleBox();
            }

            /// <summary>
            /// This writes into the shared Point2. A motion that has a start point overwrites these
            /// coordinates when Build runs.
            /// </summary>
            public ActorBuilder SetPosition(float x, float y)
            {
                this.position.SetX(x);
                this.position.SetY(y);
                return this;
            }

            /// <summary>
            /// The callback is only attached inside BuildAnimation, so it has no effect unless
            /// Configure().Finish() was also called.
            /// </summary>
            public ActorBuilder OnComplete(System.Action onComplete)
            {
                this.onComplete = onComplete;
                return this;
            }

            /// <summary>
            /// All three fade values are set here, so Build reaches the ScalarTween constructor
            /// that takes a start, an end and a duration.
            /// </summary>
            public ActorBuilder FadeIn(float from, float to, double duration)
            {
                this.hasFadeIn = true;
                this.fadeInFrom = from;
                this.fadeInTo = to;
                this.fadeInDuration = duration;

                return this;
            }

            public ActorBuilder FadeOut(float from, float to, double duration)
            {
                this.hasFadeOut = true;
                this.fadeOutFrom = from;
                this.fadeOutTo = to;
                this.fadeOutDuration = duration;

                return this;
            }

            /// <summary>
            /// When Build runs, the position is first moved to start, and the tween then heads for
            /// end.
            /// </summary>
            public ActorBuilder MoveBetween(Vector2 start, Vector2 end, double duration)
            {
                this.hasMotion = true;
                this.moveStart = start;
                this.moveEnd = end;
                this.moveDuration = duration;

                return this;
            }

            /// <summary>
            /// The end point keeps the start's Y; for example, start (10, 40) with endX 200 gives
            /// an end of (200, 40).
            /// </summary>
            public ActorBuilder MoveFrom(Vector2 start, float endX, double duration)
            {
                this.hasMotion = true;
                this.moveStart = start;
                this.moveEnd = new Vector2(endX, start.Y);
                this.moveDuration = duration;

                return this;
            }

            /// <summary>
            /// Clearing start and end means the tween is built from the current position with only
            /// the duration.
            /// </summary>
            public ActorBuilder MoveFor(double duration)
            {
                this.hasMotion = true;
                this.moveStart = null;
                this.moveEnd = null;
                this.moveDuration = duration;

                return this;
            }

            /// <summary>
            /// The returned options object writes directly into this builder's private fields. No
            /// animation is created until Finish is called.
            /// </summary>
            public ActorOptions Configure()
            {
                return new ActorOptions(this);
            }

            /// <summary>
            /// Requested parts are added to the group in this order: motion, animation, fade-out,
            /// fade-in. Parts that were not requested stay null in the Actor.
            /// </summary>
            public Actor Build()
            {
                PointTween motion = null;

                if (this.hasMotion)
                {
                    motion = this.group.Add<PointTween>(this.BuildMotion());
                }

                IGameMenu animation = null;

                if (this.hasAnimation)
                {
                    animation = this.group.Add<IGameMenu>(this.BuildAnimation());
                }

                ScalarTween fadeOut = null;

                if (this.hasFadeOut)
                {
                    fadeOut = this.group.Add<ScalarTween>(ActorBuilder.CreateFade(this.alphaOut, this.fadeOutFrom, this.fadeOutTo, this.fadeOutDuration));
                }

                ScalarTween fadeIn = null;

                if (this.hasFadeIn)
                {
                    fadeIn = this.group.Add<ScalarTween>(ActorBuilder.CreateFade(this.alphaIn, this.fadeInFrom, this.fadeInTo, this.fadeInDuration));
                }

                // Arguments are passed in the constructor's order: fadeIn then fadeOut.
                return new Actor(animation, motion, fadeIn, fadeOut, this.timeline, this.position, this.surface, this.alphaIn, this.alphaOut, this.origin);
            }

            /// <summary>
            /// Chooses the ScalarTween constructor from the settings that exist. Without a
            /// duration, the tween only wraps the alpha value. With a duration but no start value,
            /// only its Duration is set.
            /// </summary>
            private static ScalarTween CreateFade(NumberWords.Scalar value, float? from, float? to, double? duration)
            {
                if (!duration.HasValue)
                {
                    return new ScalarTween(value);
                }

                if (!from.HasValue)
                {
                    ScalarTween tween = new ScalarTween(value);
                    ((TimedAnimation<float>)tween).Duration = duration.Value;
                    return tween;
                }

                if (!to.HasValue)
                {
                    return new ScalarTween(value, to.Value, duration.Value);
                }

                // With a start, an end and a duration all present, the tween runs the value from
                // start to end over the duration.
                return new ScalarTween(value, from.Value, to.Value, duration.Value);
            }

            /// <summary>
            /// Follows the same steps as the ActionSequence constructor. ToArray copies the frame
            /// list at build time, so frames added afterwards do not change this animation.
            /// </summary>
            private IGameMenu BuildAnimation()
            {
                IGameMenu animation;

                if (this.grid == null)
                {
                    animation = new SpriteAnimation(this.surface, this.timeline, this.frameDelay, this.frames.ToArray());
                }
                else
                {
                    animation = new SpriteAnimation(this.surface, this.timeline, this.frameDelay, this.grid, this.frames.ToArray());
                }

                if (this.looping)
                {
                    animation = new HoldAnimation(animation);
                }

                if (this.onComplete != null)
                {
                    animation = new TimelineAnimation(new TimedEntry[]
            {
                new TimedEntry(animation),
                new TimedEntry((IGameMenu)new ActionTask(this.onComplete)),
            });
                }

                return animation;
            }

            private PointTween BuildMotion()
            {
                PointTween motion;

                // When a start point is given, the builder's position is moved there first.
                if (this.moveStart.HasValue)
                {
                    this.position.SetX(this.moveStart.Value.X);
                    this.position.SetY(this.moveStart.Value.Y);
                }

                // With an end point, the tween runs from the position to that end. Without one, it
                // gets only the duration and a true flag; when no duration was stored, a duration
                // of zero is used.
                if (this.moveDuration.HasValue)
                {
                    if (this.moveEnd.HasValue)
                    {
                        motion = new PointTween(this.position, this.moveEnd.Value, this.moveDuration.Value);
                    }
                    else
                    {
                        motion = new PointTween(this.position, this.moveDuration.Value, true);
                    }
                }
                else
                {
                    motion = new PointTween(this.position, 0D, true);
                }

                return motion;
            }

            /// <summary>
            /// As a nested type, this class can write the builder's private fields directly; every
            /// call returns the same options object for chaining.
            /// </summary>
            public class ActorOptions
            {
                private ActorBuilder builder;

                public ActorOptions(ActorBuilder builder)
                {
                    this.builder = builder;
                }

                public ActorOptions WithDelay(double delay)
                {
                    this.builder.frameDelay = delay;
                    return this;
                }

                /// <summary>
                /// Each grid call replaces any earlier grid, so the last call wins, and a non-null
                /// grid selects the grid overload of SpriteAnimation.
                /// </summary>
                public ActorOptions WithGrid(int columns, int rows)
                {
                    this.builder.grid = new SheetCell(columns, rows);
                    return this;
                }

                public ActorOptions WithGridDepth(int columns, int rows, int depth)
                {
                    this.builder.grid = new SheetCell(columns, rows, depth);
                    return this;
                }

                /// <summary>
                /// Frames are appended, and the animation uses them in the order they were added.
                /// </summary>
                public ActorOptions AddFrame(string assetName, int columns, int rows)
                {
                    this.builder.frames.Add(new ImageSource2(assetName, columns, rows));
                    return this;
                }

                public ActorOptions WithLooping(bool looping)
                {
                    this.builder.looping = looping;
                    return this;
                }

                /// <summary>
                /// Only this call sets hasAnimation; without it, Build creates no animation even
                /// when frames were added.
                /// </summary>
                public ActorBuilder Finish()
                {
                    this.builder.hasAnimation = true;
                    return this.builder;
                }
            }
        }
    }
}
