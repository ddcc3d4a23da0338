namespace Exercises {
    using System.Text;
    using App.Strings;
    using Core2;
    using NumberWords;

    /// <summary>
    /// Creates questions that compare two rows of symbols.
    /// </summary>
    internal class ColumnSpanExercise : Game.CoreNestedSelector, ICounter {
        /// <summary>
        /// The relation between the first and the second row.
        /// </summary>
        private enum ColumnKind {
            Descending = 0,
            Equal = 1,
            Ascending = 2
        }

        private WeightedSelector symbolSelector;
        private ShuffledCycle<ColumnKind> kinds;
        private BoundedList<RandomUtil.UnorderedPair<int, int>> usedPairs;
        private ColumnKind[] kindOrder;
        private Pattern[] patterns;
        private string[] labels;
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnSpanExercise"/> class.
        /// </summary>
        public ColumnSpanExercise() {
            this.category = StringTable.ColumnCategory();
            this.leafName = StringTable.ColumnTitle();
            // Labels are indexed by ColumnKind value: 0 is greater, 1 equal, 2 less.
            this.labels = new string[3];
            this.labels[1] = StringTable.EqualLabel();
            this.labels[2] = StringTable.LessLabel();
            this.labels[0] = StringTable.GreaterLabel();
            var picked = ActionPicker.PickPatterns(3);
            this.kindOrder = new ColumnKind[]{ColumnKind.Equal, ColumnKind.Ascending, ColumnKind.Descending};
            this.kinds = new ShuffledCycle<ColumnKind>(new ColumnKind[0]);
            this.patterns = new Pattern[3];
            // Shuffles which picked pattern each relation gets; patterns stays indexed by
            // ColumnKind so Generate can look it up.
            RandomUtil.Shuffle<ColumnKind>(this.kindOrder);
            for (int r = 0; r < 3; r++) {
                this.patterns[(int)this.kindOrder[r]] = picked[r];
                this.Items().Add(new ActionItem(this.labels[(int)this.kindOrder[r]], picked[r]));
            };
            // The range is built from maximum and minimum, so those must be set before this line
            // runs.
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.symbolSelector = new WeightedSelector(RandomUtil.Symbols.Length);
            this.SetModel(new ActionContent());
            this.usedPairs = new BoundedList<RandomUtil.UnorderedPair<int, int>>(5);
        }
        /// <summary>
        /// Makes this instance to be formatted to a string.
        /// </summary>
        /// <param name="level">The difficulty.</param>
        public override void SetValue(int level) {
            // Level 0 mixes a long row with a short one, 1 uses short rows and 2 long rows; other
            // levels fall back to short rows.
            switch (level)
            {
                case 0:
                    this.GenerateMixed();
                    break;
                case 1:
                    this.GenerateSmall();
                    break;
                case 2:
                    this.GenerateLarge();
                    break;
                default:
                    this.GenerateSmall();
                    break;
            }
        }

        /// <summary>
        /// Generates a question with two rows whose lengths have the given relation.
        /// </summary>
        /// <param name="kind">The relation between the rows.</param>
        /// <param name="minLeft">The lower bound of the first range.</param>
        /// <param name="maxLeft">The upper bound of the first range.</param>
        /// <param name="minRight">The lower bound of the second range.</param>
        /// <param name="maxRight">The upper bound of the second range.</param>
        private void Generate(ColumnKind kind, int minLeft, int maxLeft, int minRight, int maxRight) {
            var pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
            RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(() => {
                switch (kind) {
                    // Redraws until the first row is strictly longer than the second.
                    case ColumnKind.Descending:
                        do {
                            pair.First = RandomUtil.GetRandom().Next(minLeft, maxLeft + 1);
                            pair.Second = RandomUtil.GetRandom().Next(minRight, maxRight + 1);
                        } while (pair.First <= pair.Second);
                        break;
                    case ColumnKind.Ascending:
                        do {
                            // The ranges are swapped here, so the second draw uses the left bounds
                            // and must end strictly longer.
                            pair.First = RandomUtil.GetRandom().Next(minRight, maxRight + 1);
                            pair.Second = RandomUtil.GetRandom().Next(minLeft, maxLeft + 1);
                        } while (pair.First >= pair.Second);
                        break;
                    case ColumnKind.Equal:
                        // The equal case draws from the right range only.
                        pair.Second = pair.First = RandomUtil.GetRandom().Next(minRight, maxRight + 1);
                        break;
                }
                return pair;
            },
            (RandomUtil.UnorderedPair<int, int> candidate) => {
                return this.usedPairs.Contains(candidate);
            }, 20);
            this.usedPairs.Add(pair);
            // Symbol weights come from symbolSelector, sized to RandomUtil.Symbols.
            char symbol = RandomUtil.Symbols[this.symbolSelector.Pick()];
            ((Stopwatch<ActionContent>)this).Model().Action(this.patterns[(int)kind]);
            ((Stopwatch<ActionContent>)this).Model().Content(BuildColumns(symbol, pair.First, pair.Second));
        }

        /// <summary>
        /// Builds two lines of repeated characters.
        /// </summary>
        /// <param name="symbol">The character that was chosen.</param>
        /// <param name="first">The number of a character that will be appended in the first result line.</param>
        /// <param name="second">The number of a character that will be appended in the second result line.</param>
        /// <returns>A result encapsuled in <see cref="string"/> object.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when one of the arguments is negative.</exception>
        private static string BuildColumns(char symbol, int first, int second) {
            var sb = new StringBuilder();
            // A negative count throws ArgumentOutOfRangeException from StringBuilder.Append.
            sb.Append(symbol, first);
            sb.AppendLine();
            sb.Append(symbol, second);
            return sb.ToString();
        }

        /// <summary>
        /// Generates a question with one row of 5~10 and one of 1~5.
        /// </summary>
        private void GenerateMixed() {
            var kind = this.kinds.Next();
            // With 5 to 10 against 1 to 5, the equal case can only be 1 to 5.
            this.Generate(kind, 5, 10, 1, 5);
        }

        /// <summary>
        /// Generates a question with both rows of 1~5.
        /// </summary>
        private void GenerateSmall() {
            var kind = this.kinds.Next();
            this.Generate(kind, 1, 5, 1, 5);
        }

        /// <summary>
        /// Generates a question with both rows of 4~10.
        /// </summary>
        private void GenerateLarge() {
            var kind = this.kinds.Next();
            this.Generate(kind, 4, 10, 4, 10);
        }
    }
}
