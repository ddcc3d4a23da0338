/*
 * Produces one integer comparison per question. SetValue picks a generator and a Question limit by
 * level, then keeps regenerating until the text differs from the last few, which recentTexts
 * stores. Each generator sets a layout, Wide or Stacked, and chooses which of two format templates
 * gets the numbers. The number order is tied to that choice. In Wide layout FormatAlternate gets
 * the smaller number first and FormatPrimary the larger first. In Stacked layout it is the
 * reverse, and at levels 0 and 1 equal numbers can occur there.
 */
namespace Exercises2 {
    using App.Strings;
    using Core;
    using Core2;
    using Game;
    using NumberWords;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Question that involves comparing integer numbers.
    /// </summary>
    internal class ComparisonExercise : TimedExerciseBase {
        /// <summary>
        /// Amount of questions to generate.
        /// </summary>
        private const int QuestionCount = 5;

        /// <summary>
        /// Layout for the first kind of comparison.
        /// </summary>
        private const Layout PositiveLayout = Layout.Wide;

        /// <summary>
        /// Layout for the second kind of comparison.
        /// </summary>
        private const Layout NegativeLayout = Layout.Stacked;

        /// <summary>
        /// Past numbers.
        /// </summary>
        private List<string> recentTexts;

        /// <summary>
        /// Initializes a new instance of the <see cref="ComparisonExercise"/> class.
        /// </summary>
        public ComparisonExercise() {
            Category = StringTable.Text2404();
            Title4 = StringTable.Text2405();
            Pacer = new AdaptiveLevel(Stage, Tier);

            // GetTitle and GetPrompt are virtual and called from the constructor, so an override
            // in a subclass runs before that subclass's own constructor body.
            Hint = GetTitle();
            Explanation = GetPrompt();

            // Holds recent question texts; SetValue keeps at most four of them.
            recentTexts = new System.Collections.Generic.List<string>(5);
        }

        /// <inheritdoc />
        public override void SetValue(int level) {
            // Level 0 uses numbers from -10 to -1 with LongLimit. Level 1 uses -20 to -1 with
            // MediumLimit. Any higher level mixes a negative and a positive number under
            // ShortLimit.
            System.Func<Placement> generator;
            if (level == 0) {
                generator = GenerateEasy;
                ((Question)this).Model(Question.LongLimit);
            } else if (level == 1) {
                generator = GenerateMedium;
                ((Question)this).Model(Question.MediumLimit);
            } else {
                generator = GenerateMixed;
                ((Question)this).Model(Question.ShortLimit);
            }

            // Regenerates while no model is set or its text matches a stored one, ignoring case,
            // so a comparison cannot return within the next four questions.
            do {
                SetModel(Model(generator));
            } while (((Stopwatch<Placement>)this).Model() == null || recentTexts.Contains(((ContentItem)((Stopwatch<Placement>)this).Model()).Content(), System.StringComparer.OrdinalIgnoreCase));

            // Removing the oldest entry when four are stored, before the add, caps the list at
            // four. Example: after questions one to four the list is full; on the fifth, the first
            // text is dropped and the fifth is added.
            if (recentTexts.Count + 1 == 5) {
                recentTexts.RemoveAt(0);
            }

            if (((Stopwatch<Placement>)this).Model() != null) {
                recentTexts.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
            }
        }

        /// <summary>
        /// Generates a comparison of two negative numbers from -10 to -1.
        /// </summary>
        private Placement GenerateEasy() {
            var placement = new Placement();

            // form picks the template in both layouts: 0 goes to FormatAlternate and 1 to
            // FormatPrimary.
            var form = RandomUtil.GetRandom().Next(0, 2);

            if (RandomUtil.NextBool()) {
                placement.Position = Layout.Wide;

                int first, second;
                // Next(-10, 0) yields -10 to -1. The loop redraws until form 0 has first below
                // second and form 1 has first above second, so Wide never shows equal values.
                // Example: with form 0, a draw of -3 and -7 is redrawn, while -7 and -3 is kept.
                do {
                    first = RandomUtil.GetRandom().Next(-10, 0);
                    second = RandomUtil.GetRandom().Next(-10, 0);
                } while ((form == 0 && first >= second) || (form == 1 && first <= second));

                if (form == 0) {
                    placement.Content(FormatAlternate(first, second));
                } else {
                    placement.Content(FormatPrimary(first, second));
                }
            } else {
                placement.Position = Layout.Stacked;

                int first, second;
                // Stacked reverses the rule: form 0 keeps first at least second and form 1 keeps
                // first at most second, so equal values pass.
                do {
                    first = RandomUtil.GetRandom().Next(-10, 0);
                    second = RandomUtil.GetRandom().Next(-10, 0);
                } while ((form == 0 && first < second) || (form == 1 && first > second));

                if (form == 0) {
                    placement.Content(FormatAlternate(first, second));
                } else {
                    placement.Content(FormatPrimary(first, second));
                }
            }

            return placement;
        }

        /// <summary>
        /// Generates a comparison of two negative numbers from -20 to -1.
        /// </summary>
        private Placement GenerateMedium() {
            var placement = new Placement();

            var form = RandomUtil.GetRandom().Next(0, 2);

            if (RandomUtil.NextBool()) {
                placement.Position = Layout.Wide;

                int first, second;
                // Same rules as GenerateEasy, with the range widened to -20 to -1.
                do {
                    first = RandomUtil.GetRandom().Next(-20, 0);
                    second = RandomUtil.GetRandom().Next(-20, 0);
                } while ((form == 0 && first >= second) || (form == 1 && first <= second));

                if (form == 0) {
                    placement.Content(FormatAlternate(first, second));
                } else {
                    placement.Content(FormatPrimary(first, second));
                }
            } else {
                placement.Position = Layout.Stacked;

                int first, second;
                do {
                    first = RandomUtil.GetRandom().Next(-20, 0);
                    second = RandomUtil.GetRandom().Next(-20, 0);
                } while ((form == 0 && first < second) || (form == 1 && first > second));

                if (form == 0) {
                    placement.Content(FormatAlternate(first, second));
                } else {
                    placement.Content(FormatPrimary(first, second));
                }
            }

            return placement;
        }

        /// <summary>
        /// Generates a comparison of a negative and a positive number.
        /// </summary>
        private Placement GenerateMixed() {
            var placement = new Placement();

            // negative is -20 to -1 and positive is 1 to 19, so they can never be equal and no
            // redraw loop is needed.
            var negative = RandomUtil.GetRandom().Next(-20, 0);
            var positive = RandomUtil.GetRandom().Next(1, 20);

            var wide = RandomUtil.NextBool();
            var swapped = RandomUtil.NextBool();
            placement.Position = wide ? Layout.Wide : Layout.Stacked;

            // These branches keep the other generators' pairing: Wide puts the smaller number
            // first in FormatAlternate, and Stacked puts it first in FormatPrimary. Example: -5
            // and 8, wide and swapped, gives FormatPrimary(8, -5).
            if (!swapped && wide) {
                placement.Content(FormatAlternate(negative, positive));
            } else if (!swapped && !wide) {
                placement.Content(FormatPrimary(negative, positive));
            } else if (swapped && wide) {
                placement.Content(FormatPrimary(positive, negative));
            } else {
                placement.Content(FormatAlternate(positive, negative));
            }

            return placement;
        }

        /// <summary>
        /// Gets the title of the question.
        /// </summary>
        [MethodMarker]
        protected virtual string GetTitle() {
            return StringTable.Text680();
        }

        /// <summary>
        /// Gets the prompt of the question.
        /// </summary>
        [MethodMarker]
        protected virtual string GetPrompt() {
            return StringTable.Text681();
        }

        /// <summary>
        /// Gets the text for the first form of the comparison.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatPrimary(int first, int second) {
            // Fills the template's first two placeholders in argument order; the caller decides
            // which number comes first.
            return string.Format(StringTable.Text1185(), first, second);
        }

        /// <summary>
        /// Gets the text for the second form of the comparison.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatAlternate(int first, int second) {
            return string.Format(StringTable.Text1186(), first, second);
        }
    }
}
