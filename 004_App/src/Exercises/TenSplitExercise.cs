namespace Exercises {
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions that ask for the number completing another one to ten.
    /// </summary>
    internal class TenSplitExercise : Game.CoreBalloonSelector {
        private BoundedList<int> usedFirsts;

        /// <summary>
        /// Initializes a new instance of the <see cref="TenSplitExercise"/> class.
        /// </summary>
        public TenSplitExercise() {
            this.category = StringTable.TenSplitCategory();
            this.leafName = StringTable.TenSplitTitle();
            this.usedFirsts = new BoundedList<int>(5);
            this.SetModel(new QuizContent());
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            ((Stopwatch<QuizContent>)this).Model().Content().Clear();
            int first = 0;
            int second = 0;
            RandomUtil.RetryWhile<int>(() => {
                // First is 2 to 9, so the complement is 8 down to 1.
                first = RandomUtil.GetRandom().Next(2, 10);
                second = 10 - first;
                return first;
            },
            (int candidate) => {
                return this.usedFirsts.Contains(candidate);
            }, 20);
            // Only the first number is tracked, which is enough because it fixes the second.
            this.usedFirsts.Add(first);
            if (RandomUtil.NextBool()) {
                ((Core.ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(first + StringTable.TenSplitSuffix());
            }
            else {
                ((Core.ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(StringTable.TenSplitPrefix() + first + StringTable.TenSplitSuffixAlt());
            }
            // Fills 3 to 5 options around the correct complement.
            RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(3, 6), ((Stopwatch<QuizContent>)this).Model().Content(), second, 1, 10, 1, 6, null, null);
        }
    }
}
