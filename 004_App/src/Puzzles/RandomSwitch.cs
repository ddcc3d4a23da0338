using System;
using System.Collections.Generic;
using Game;

namespace Puzzles {

    /// <summary>
    /// An animation playing animations in arbitary order.
    /// </summary>
    class RandomSwitch : Exercises.Component2{
        /// <summary>
        /// A random used for the animations
        /// </summary>
        private static readonly Random random = new Random();

        /// <summary>
        /// The animations to play with
        /// </summary>
        private List<IGameMenu> animations;

        /// <summary>
        /// The index of the animation currently played
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// The index of the animation that was played before
        /// </summary>
        private int previousIndex;

        /// <summary>
        /// Constructor for RandomSwitch.
        /// </summary>
        /// <param name="animations">The animations to play with</param>
        public RandomSwitch(params IGameMenu[] animations) {
            this.animations = new List<IGameMenu>(animations);
            // Both indices start out of range, so the first Open excludes no real animation.
            previousIndex = animations.Length + 1;
            currentIndex = animations.Length;
        }

        /// <summary>
        /// Adds a new animation to the arsenal
        /// </summary>
        /// <param name="animation">The animation to add</param>
        public void Add(IGameMenu animation) {
            if (animation.IsVisible())
                animation.Close();
            animations.Add(animation);
        }

        /// <see cref="Exercises.Component2.Update(GameTime)"/>
        public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
            // Only the chosen animation is watched. The switch closes when that animation stops
            // being visible.
            if (currentIndex >= animations.Count || !animations[currentIndex].IsVisible())
                Close();
        }

        /// <see cref="Exercises.Component2.GetChildren()"/>
        protected override IEnumerable<IGameMenu> GetChildren() {
            return animations;
        }

        /// <see cref="Exercises.Component2.Open()"/>
        public override void Open() {
            base.Open();
            // The previous pick is remembered so the next choice can differ from it.
            previousIndex = currentIndex;

            switch (animations.Count) {
                case 0: break;
                case 1:
                    currentIndex = 0;
                    animations[currentIndex].Open();
                    break;
                default:
                    do {
                        // With two or more animations, the same one is never chosen twice in a
                        // row.
                        currentIndex = random.Next(0, animations.Count);
                    } while (currentIndex == previousIndex);
                    animations[currentIndex].Open();
                    break;
            }
        }

        /// <see cref="Exercises.Component2.Close()"/>
        public override void Close() {
            base.Close();
            // The bounds check covers Close before the first Open, when currentIndex still equals
            // the original count.
            if (currentIndex < animations.Count && animations[currentIndex].IsVisible())
                animations[currentIndex].Close();
        }

        /// <see cref="Exercises.Component2.Refresh()"/>
        public override void Refresh() {
            base.Refresh();
            foreach (var animation in animations)
                animation.Refresh();
        }
    }
}
