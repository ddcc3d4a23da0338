/*
 * Content item carrying a Pose, plus a duration, a delay and a scale. Content() hides the base
 * string and returns the pose, which Ease sets. Equality and hashing use only the pose and the
 * inherited string, compared without regard to case; duration, delay and scale are ignored. The ==
 * operator calls Equals when both sides are non-null and falls back to comparing references
 * otherwise.
 */
using System;
using Core;
using Core2;

namespace NumberWords
{
    class TweenSettings : ContentItem
    {
        private Pose ease;
        private int duration;
        private int delay;
        private float scale;

        [global::System.Runtime.CompilerServices.SpecialName]
        public new Pose Content()
        {
            return ease;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Ease(Pose value)
        {
            ease = value;
        }

        #region Properties

        [global::System.Runtime.CompilerServices.SpecialName]
        public int Duration()
        {
            return duration;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Duration(int value)
        {
            duration = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public int Delay()
        {
            return delay;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Delay(int value)
        {
            delay = value;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public float Scale()
        {
            return scale;
        }

        [global::System.Runtime.CompilerServices.SpecialName]
        public void Scale(float value)
        {
            scale = value;
        }

        #endregion 


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the TweenSettings class.
        /// </summary>
        public TweenSettings()
        {
            // Scale is not set here, so it stays 0 by default.
            this.Ease(Pose.Standing);
            this.Duration(0);
            this.Delay(0);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        public static bool operator ==(TweenSettings left, TweenSettings right)
        {
            // An is-check is false for null, so two nulls compare equal and a single null compares
            // unequal.
            if (left is System.Object && right is System.Object)
            {
                return left.Equals(right);
            }

            return (Object)left == right;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is unequal to a specified object.
        /// </summary>
        public static bool operator !=(TweenSettings left, TweenSettings right)
        {
            return !(left == right);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Because obj is typed as object, this is a reference comparison rather than a call to
            // the overloaded operator, so it does not recurse.
            if (this == obj)
            {
                return true;
            }

            if (!(obj is TweenSettings))
            {
                return false;
            }

            var other = (TweenSettings)obj;

            // this.Content() is the Pose, while base.Content() and the cast other's Content() are
            // the strings, compared ignoring case so that "Walk" equals "walk".
            return this.Content() == other.Content() &&
                   string.Equals(base.Content(), ((ContentItem)other).Content(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The string hash uses the same case-insensitive comparer as Equals, so equal
                // items hash equally. With pose value 2, the first step gives 31 * 17 + 2 = 529,
                // which is then multiplied by 17 to give 8993 before the string's hash is added.
                int result = 31;
                result = result * 17 + (int)this.Content();
                result = result * 17 + (base.Content() != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(base.Content()) : 0);
                return result;
            }
        }

        #endregion Methods
    }
}
