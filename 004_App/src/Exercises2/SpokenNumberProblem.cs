/*
 * Shows two three-digit numbers as hundreds, tens and ones parts, one above the other, for a timed
 * comparison. SetValue sets the question model from the pacer level and puts the layout from
 * Parent into a Placement. SpokenPairBuilder then draws a pair, ordered by that layout, while the
 * text is in the recorded list. The final text is recorded and set as the model.
 */
using Core2;
using Core;
using App.Strings;
using System;

namespace Exercises2 {
    internal class SpokenNumberProblem : Game.TimedExerciseBase {

        private const Layout WideLayout = Layout.Wide;
        private const Layout StackedLayout = Layout.Stacked;

        private BoundedList<string> recorded = null;

        public SpokenNumberProblem() : base() {
            this.Category = StringTable.wD();
            this.Title4 = StringTable.wE();
            this.Pacer = new AdaptiveLevel(2, 1);
            recorded = new BoundedList<string> ( 50 );
            this.Hint = StringTable.LQ();
            this.Explanation = StringTable.Lq();
        }

        public override void SetValue(int level) {
            SpokenNumberProblem.SpokenPairBuilder builder = new SpokenNumberProblem.SpokenPairBuilder();
            builder.owner = this;

            ((Question)this).Model(Game.TimedExerciseBase.Model(this.Pacer.GetLevel()));
            builder.pair = new NumberWords.Placement();
            builder.pair.Position = ((Question)this).Parent();

            RandomUtil.RetryWhile<string> ( builder.Generate, builder.IsRecorded, 20 );

            recorded.Add ( ((ContentItem)builder.pair).Content() );

            base.SetModel(builder.pair);
        }

        private string DescribeNumber(int number) {
            // Splits the number into three digits and joins their texts. Example: 352 gives 3, 5
            // and 2, with suffix strings on the first two.
            int hundreds = number / 100;
            int tens = number % 100 / 10;
            int ones = number % 10;

            string[] parts = new string[3];
            parts[0] = hundreds + StringTable.we();
            parts[1] = tens + StringTable.Ef();
            parts[2] = ones.ToString();
            return string.Join(StringTable.Text329(), parts);
        }

        private sealed class SpokenPairBuilder {
            public NumberWords.Placement pair;
            public SpokenNumberProblem owner;

            public string Generate() {
                int first, second;
                // A Wide layout makes the first number larger; any other layout makes the second
                // larger. The larger number is 101 to 999, so the smaller one, drawn from 100 up
                // to just below it, is always three-digit.
                if ( pair.Position == Layout.Wide ) {
                    first = RandomUtil.GetRandom().Next ( 101, 1000 );
                    second = RandomUtil.GetRandom().Next ( 100, first );
                } else {
                    second = RandomUtil.GetRandom().Next ( 101, 1000 );
                    first = RandomUtil.GetRandom().Next ( 100, second );
                }

                string firstText = owner.DescribeNumber(first);
                string secondText = owner.DescribeNumber(second);
                // The second number goes on a new line, after seven spaces and a prefix string.
                this.pair.Content(firstText + '\n' + new string ( ' ', 7 ) + StringTable.wf() + secondText);

                return ((ContentItem)this.pair).Content();
            }

            public bool IsRecorded(string text) {
                return this.owner.recorded.Contains ( text );
            }
        }

    }
}
