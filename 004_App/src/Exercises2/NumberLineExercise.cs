namespace Exercises2 {
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;
    using Choice = Core.Choice;

    /// <summary>
    /// Question that involves groups of numbers.
    /// </summary>
    internal class NumberLineExercise : CoreBasketSelector {
        /// <summary>
        /// Amount of questions to generate.
        /// </summary>
        private const int QuestionCount = 5;

        /// <summary>
        /// Past numbers.
        /// </summary>
        private System.Collections.Generic.List<string> recentNumbers;

        /// <summary>
        /// Defines the number groups.
        /// </summary>
        private int[,] groups;

        /// <summary>
        /// Keeps track of the next number group to use.
        /// </summary>
        private WeightedSelector groupSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberLineExercise"/> class.
        /// </summary>
        public NumberLineExercise() {
            category = StringTable.Text2406();
            leafName = StringTable.Text2407();

            // Holds the last five numbers asked, so a number is not repeated too soon.
            recentNumbers = new System.Collections.Generic.List<string>(5);

            // 3 or 4 bounded groups plus one open group above them, so 4 or 5 rows in all.
            var groupCount = RandomUtil.GetRandom().Next(3, 5);
            groups = new int[groupCount + 1, 2];
            // Start is -50 to -30; row 0 runs from minus infinity up to it.
            var start = RandomUtil.GetRandom().Next(-50, -29);
            // int.MinValue and int.MaxValue mark an open end; they are never used as actual
            // numbers.
            groups[0, 0] = int.MinValue;
            groups[0, 1] = start;

            for (var index = 1; index < groupCount + 1; index++) {
                var width = RandomUtil.GetRandom().Next(7, 10);
                // Each group starts where the last one ends, so the groups touch and do not
                // overlap.
                groups[index, 0] = groups[index - 1, 1];
                // The last row is open above; the others are 7 to 9 wide, e.g. start -40, widths 8
                // and 9 give -40..-32 and -32..-23, then -23 upward.
                if (index != groupCount) {
                    groups[index, 1] = groups[index, 0] + width;
                } else {
                    groups[index, 1] = int.MaxValue;
                }
            }

            // Sets the question count on the base before the group choices are added.
            base.SetCorrectIndex(QuestionCount);

            string text;
            text = StringTable.Text163();
            // The text chosen follows which end of the row is open: both bounded, open below or
            // open above.
            for (var index = 0; index < groups.GetLength(0); index++) {
                if (groups[index, 0] != int.MinValue && groups[index, 1] != int.MaxValue) {
                    text = this.FormatBetween(groups[index, 0], groups[index, 1]);
                } else if (groups[index, 0] == int.MinValue) {
                    text = this.Model(groups[index, 1]);
                } else if (groups[index, 1] == int.MaxValue) {
                    text = this.StepCount(groups[index, 0]);
                }

                this.Choices().Add(new Choice(text));
            }

            // One weighted entry per shown group, so the index it picks matches the choice order.
            groupSelector = new WeightedSelector(this.Choices().Count);
        }

        /// <inheritdoc />
        public override void SetValue(int level) {
            // Repeats until the number differs from the recent ones; there are at least 20 values
            // per group, so this ends.
            do {
                SetModel(GenerateNumber());
            } while (recentNumbers.Contains(((ContentItem)((Stopwatch<ChoiceAnswer>)this).Model()).Content()));

            // Keeps the history at five entries.
            if (recentNumbers.Count == 5) {
                recentNumbers.RemoveAt(0);
            }

            recentNumbers.Add(((ContentItem)((Stopwatch<ChoiceAnswer>)this).Model()).Content());
        }

        /// <summary>
        /// Generates a number inside of a given number group.
        /// </summary>
        private ChoiceAnswer GenerateNumber() {
            var answer = new ChoiceAnswer();

            var group = groupSelector.Pick();
            var lower = groups[group, 0];
            // Open-below group: draws from the 20 numbers just under its upper bound, e.g. upper
            // -40 gives -60..-41.
            if (lower == int.MinValue) {
                lower = groups[group, 1] - 20;
            } else {
                // The lower bound belongs to the group below, so it is excluded here; Next already
                // excludes the upper bound.
                lower++;
            }

            var upper = groups[group, 1];
            // Open-above group: draws from lower to lower + 19, which includes the lower bound
            // itself.
            if (upper == int.MaxValue) {
                upper = groups[group, 0] + 20;
            }

            answer.Content(RandomUtil.GetRandom().Next(lower, upper).ToString());
            // The group index marks which choice is correct.
            answer.Index(group);

            return answer;
        }

        /// <summary>
        /// Gets the text for a number group with two bounds.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatBetween(int lower, int upper) {
            return string.Format(StringTable.Text1181(), lower, upper);
        }

        /// <summary>
        /// Gets the text for the lowest number group.
        /// </summary>
        [MethodMarker]
        protected virtual string Model(int upper) {
            return string.Format(StringTable.Text707(), upper);
        }

        /// <summary>
        /// Gets the text for the highest number group.
        /// </summary>
        [MethodMarker]
        protected virtual string StepCount(int lower) {
            return string.Format(StringTable.Text708(), lower);
        }
    }
}
