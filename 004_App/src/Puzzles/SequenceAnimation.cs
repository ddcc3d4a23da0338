using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using NumberWords;
using Game;

namespace Puzzles {
    /// <summary>
    /// A set of sequenced animations.
    /// </summary>
    class SequenceAnimation : Exercises.Component2{
        /// <summary>
        /// The animations in sequence
        /// </summary>
        private List<IGameMenu> animations;

        /// <summary>
        /// The current animation
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// The identifier of the animation set
        /// </summary>
        private readonly string name;

        /// <summary>
        /// Constructor for SequenceAnimation.
        /// </summary>
        public SequenceAnimation()
            : this(null, Core2.EmptyArrayCache<IGameMenu>.Items) {
        }

        public SequenceAnimation(string name)
            : this(name, Core2.EmptyArrayCache<IGameMenu>.Items) {
        }

        /// <summary>
        /// Constructor for SequenceAnimation.
        /// </summary>
        /// <param name="animations">The animations to play in sequence</param>
        public SequenceAnimation(params IGameMenu[] animations)
            : this(null, animations) {
        }

        /// <summary>
        /// Constructor for SequenceAnimation.
        /// </summary>
        /// <param name="name">The identifier of the animation set</param>
        /// <param name="animations">The animations to play in sequence</param>
        public SequenceAnimation(string name, params IGameMenu[] animations) {
            currentIndex = 0;
            this.animations = new List<IGameMenu>(animations);
            this.name = name;
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(GameTime gameTime) {
            // An index at or past the end, including an empty sequence, means the sequence is
            // done.
            if (currentIndex < animations.Count) {
                if (!animations[currentIndex].IsVisible()) {
                    // The next animation opens in the same Update in which the previous one ends,
                    // so no frame is left empty.
                    currentIndex++;
                    if (currentIndex < animations.Count) {
                        animations[currentIndex].Open();
                    } else
                        Close();
                }
            }
            else
                Close();
        }

        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            return animations;
        }

        /// <summary>
        /// Adds an animation to the sequence, as the last one.
        /// </summary>
        /// <param name="animation">The animation to add</param>
        public void Add(IGameMenu animation) {
            if (animation.IsVisible())
                animation.Close();
            animations.Add(animation);
            // Items are passed on so the child matches this set; the tween and delay helpers do
            // the same.
            animation.SetItems(Items());
        }

        /// <summary>
        /// Adds a tween of the given value to the sequence.
        /// </summary>
        /// <param name="element">The value to tween</param>
        /// <param name="from">The start value</param>
        /// <param name="to">The end value</param>
        /// <param name="t">The time in seconds for the tween</param>
        public void AddTween(Scalar element, float from, float to, double t) {
            ScalarTween tween = new ScalarTween(element, from, to, t, false);
            tween.SetItems(Items());
            animations.Add(tween);
        }

        /// <summary>
        /// Adds an pasing by animation to the sequence, which is the last one.
        /// </summary>
        /// <param name="t">The time in seconds to pass by</param>
        public void AddDelay(double t) {
            DelayAnimation delay = new DelayAnimation(t);
            delay.SetItems(Items());
            animations.Add(delay);
        }

        /// <summary>
        /// Removes all animations from the set.
        /// </summary>
        public void Clear() {
            Close();
            animations.Clear();
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            currentIndex = 0;
            if (animations.Count > 0) {
                foreach (var animation in animations) {
                    // Every child is closed and rewound so a replay does not carry over state from
                    // the last run.
                    animation.Close();
                    animation.Refresh();
                }
                animations[0].Open();
            }
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            foreach (var animation in animations)
                animation.Close();
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            foreach (var animation in animations)
                animation.Refresh();
        }
    }
}
