/*
 * Produces timed items made of a product, a factor and a multiplier, with the layout read from
 * Parent. A Wide layout gets a true triple. Any other layout gets a triple whose multiplier was
 * moved after the product was computed. Before a triple is accepted it is checked against
 * recentTriples, which is created with size 5, and it is added there once accepted.
 */
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class FractionQuiz : Game.TimedExerciseBase
    {
        private const Layout wideLayout = Layout.Wide;

        private const Layout stackedLayout = Layout.Stacked;
        private readonly Core2.BoundedList<Core2.ProductTriple> recentTriples;
        private readonly int[] levels;

        public FractionQuiz()
        {
            Category = Strings.StringTable.Text2458();
            Title4 = Strings.StringTable.Text2459();
            Hint = Owner();
            Explanation = GetTimeLimit();
            Pacer = new Core2.AdaptiveLevel(Stage, Tier);
            recentTriples = new Core2.BoundedList<Core2.ProductTriple>(5);
            levels = DefaultLevels();
        }

        protected virtual int[] DefaultLevels()
        {
            return new int[3]
            {
                2,
                5,
                10
            };
        }

        public override void SetValue(int roundChoice)
        {
            SetModel(BuildPlacement(levels));
            ((Core2.Question)this).Model(Game.TimedExerciseBase.Model(roundChoice));
        }

        private NumberWords.Placement BuildPlacement(int[] choices)
        {
            var placement = new NumberWords.Placement();
            placement.Position = ((Core2.Question)this).Parent();
            // Wide branch: redraws until the triple is absent from recentTriples, then records it.
            // Example: 5 and 7 give 35, shown as 35, 5, 7.
            if (placement.Position == wideLayout)
            {
                Core2.ProductTriple triple = default(Core2.ProductTriple);
                do
                {
                    triple.FirstFactor = RandomUtil.RandomItem(choices);
                    triple.SecondFactor = RandomUtil.GetRandom().Next(1, 13);
                    triple.Product = triple.FirstFactor * triple.SecondFactor;
                } while (recentTriples.Contains(triple));
                recentTriples.Add(triple);
                placement.Content(FormatItem(triple.Product, triple.FirstFactor, triple.SecondFactor));
                return placement;
            }
            Core2.ProductTriple shifted = default(Core2.ProductTriple);
            do
            {
                shifted.FirstFactor = RandomUtil.RandomItem(choices);
                shifted.SecondFactor = RandomUtil.GetRandom().Next(1, 13);
                shifted.Product = shifted.FirstFactor * shifted.SecondFactor;
                // The product is fixed from the first multiplier. The inner loop then moves
                // SecondFactor by NextSign() times 1 to 4, redrawing until it lies in 1 to 12.
                // Example: 5 × 7 = 35 moved by -2 is shown as 35, 5, 5.
                int original = shifted.SecondFactor;
                do
                {
                    shifted.SecondFactor = original + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                } while (shifted.SecondFactor < 1 || shifted.SecondFactor > 12);
            } while (recentTriples.Contains(shifted));
            // The triple is stored with its moved multiplier, so its Product no longer has to
            // equal FirstFactor times SecondFactor.
            recentTriples.Add(shifted);
            placement.Content(FormatItem(shifted.Product, shifted.FirstFactor, shifted.SecondFactor));
            return placement;
        }

        [MethodMarker]
        protected virtual string FormatItem(int product, int factor, int multiplier)
        {
            return string.Format(StringTable.Text432(), product, factor, multiplier);
        }

        [MethodMarker]
        protected virtual string Owner()
        {
            return StringTable.Text680();
        }

        [MethodMarker]
        protected virtual string GetTimeLimit()
        {
            return StringTable.Text681();
        }
    }
}
