namespace Exercises2 {
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;
    using System.Linq;

    /// <summary>
    /// Question that involves judging whether a multiplication statement is true.
    /// </summary>
    internal class AreaChoiceExercise : CoreNestedSelector, ICounter {
        /// <summary>
        /// Gets the truth option.
        /// </summary>
        private readonly Pattern trueAction;

        /// <summary>
        /// Gets the false option.
        /// </summary>
        private readonly Pattern falseAction;

        /// <summary>
        /// Keeps track of the correct option.
        /// </summary>
        private WeightedSelector answerSelector;

        /// <summary>
        /// Initializes a new instance of the <see cref="AreaChoiceExercise"/> class.
        /// </summary>
        public AreaChoiceExercise() {
            category = StringTable.Text2412();
            leafName = StringTable.Text2413();
            // Two actions are taken, one for true and one for false, used to mark the correct
            // choice.
            var actions = ActionPicker.PickPatterns(2);
            trueAction = actions[0];
            falseAction = actions[1];
            range = new AdaptiveLevel(maximum, minimum);

            // The selector picks index 0 for a true statement and 1 for a false one.
            answerSelector = new WeightedSelector(2);
            this.SetItems(new System.Collections.Generic.List<ActionItem>());
            this.Items().Add(new ActionItem(GetPrimaryLabel(), trueAction));
            this.Items().Add(new ActionItem(GetAlternateLabel(), falseAction));
        }

        /// <inheritdoc />
        public override void SetValue(int level) {
            if (level == 0) {
                SetModel(GenerateEasy());
            } else if (level == 1) {
                SetModel(GenerateMedium());
            } else {
                SetModel(GenerateHard());
            }
        }

        /// <summary>
        /// Generates a statement of the form a x 10 = c with a three-digit number.
        /// A false statement has its product multiplied by 10 or 100.
        /// The factors are shown in random order.
        /// </summary>
        private ActionContent GenerateEasy() {
            var content = new ActionContent();

            var factor = 10;
            // A three-digit number times 10; the product stays well inside int.
            var number = (int)RandomUtil.RandomNumberOfLength(3);

            var isTrue = answerSelector.Pick() == 0;

            // False statements multiply the true product by 10 or 100, e.g. 347 × 10 shown as
            // 34700.
            var wrongFactors = new int[] {
                10,
                100
            };

            BuildStatement(content, factor, number, isTrue, wrongFactors);

            return content;
        }

        /// <summary>
        /// Generates a statement of the form a x b = c,
        /// a is 30 or 40 and b a three-digit number.
        /// A false statement has its product multiplied by 10 or 40.
        /// The factors are shown in random order.
        /// </summary>
        private ActionContent GenerateMedium() {
            var content = new ActionContent();

            // Factor is 30 or 40, e.g. 512 × 30 = 15360.
            var factor = RandomUtil.RandomItem(mediumFactors);
            var number = (int)RandomUtil.RandomLeadingDigitNumber(3);

            var isTrue = answerSelector.Pick() == 0;

            var wrongFactors = new int[] {
                10,
                40
            };

            BuildStatement(content, factor, number, isTrue, wrongFactors);

            return content;
        }

        /// <summary>
        /// Generates a statement of the form a x b = c,
        /// a is a multiple of ten from 50 to 90 and b a four-digit number.
        /// A false statement has its product multiplied by a - 10 or a + 10.
        /// The factors are shown in random order.
        /// </summary>
        private ActionContent GenerateHard() {
            var content = new ActionContent();

            // Factor 50..90 with a four-digit number keeps the true product under 900000.
            var factor = RandomUtil.RandomItem(hardFactors);
            var number = (int)RandomUtil.RandomLeadingDigitNumber(4);

            var isTrue = answerSelector.Pick() == 0;

            // Here the wrong value is the product multiplied again by factor - 10 or factor + 10,
            // not a neighbouring multiple.
            var wrongFactors = new[] {
                factor - 10,
                factor + 10
            };

            this.BuildStatement(content, factor, number, isTrue, wrongFactors);

            return content;
        }

        /// <summary>
        /// Generates a statement of the form a x b = c.
        /// </summary>
        private void BuildStatement(ActionContent content, int factor, int number, bool isTrue, int[] wrongFactors) {
            var left = factor;
            var right = number;
            // The true product is computed before any change, so a false statement is always the
            // true product scaled.
            var product = left * right;
            if (!isTrue) {
                // Multiplying by a wrong factor above 1 changes the product, so a false statement
                // never equals the true one.
                product *= RandomUtil.RandomItem(wrongFactors);
            }

            // The factors may swap places, but the product and the answer stay the same.
            if (RandomUtil.NextBool()) {
                var swap = left;
                left = right;
                right = swap;
            }

            content.Content(this.FormatArea(left, right, product));

            // The answer action follows isTrue, independent of the shown factor order.
            content.Action(isTrue ? trueAction : falseAction);
        }

        /// <summary>
        /// Gets the label for the true option.
        /// </summary>
        [MethodMarker]
        protected virtual string GetPrimaryLabel() {
            return StringTable.Text680();
        }

        /// <summary>
        /// Gets the label for the false option.
        /// </summary>
        [MethodMarker]
        protected virtual string GetAlternateLabel() {
            return StringTable.Text681();
        }

        /// <summary>
        /// Gets the text for a statement with two factors and the product.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatArea(int first, int second, int product) {
            return string.Format(StringTable.Text1200(), RandomUtil.FormatDigits(first), RandomUtil.FormatDigits(second), RandomUtil.FormatDigits(product));
        }

        /// <summary>
        /// Factors for medium questions.
        /// </summary>
        private static readonly int[] mediumFactors = new System.Collections.Generic.List<int> {
            10 * 3,
            10 * 4
        }.ToArray();

        /// <summary>
        /// Factors for hard questions.
        /// </summary>
        private static readonly int[] hardFactors = new System.Collections.Generic.List<int> {
            10 * 5,
            10 * 6,
            10 * 7,
            10 * 8,
            10 * 9
        }.ToArray();
    }
}
