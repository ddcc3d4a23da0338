/*
 * Produces timed items that show two factors and a product, and the layout read from Parent
 * decides whether the statement holds. A Wide layout gets a true pair. Any other layout gets a
 * pair whose second factor was moved after the product was computed. In both cases the two factors
 * may be swapped for display. Each accepted pair is added to recentPairs, which is created with
 * size 5, and a pair found there is drawn again.
 */
using App.Strings;
using Core2;

namespace App.Quizzes
{
    internal class RatioQuiz : Game.TimedExerciseBase
    {
        private const Layout wideLayout = Layout.Wide;

        private const Layout stackedLayout = Layout.Stacked;
        private readonly Core2.BoundedList<Core2.FactorPair> recentPairs;
        private int[] levels;

        public RatioQuiz()
        {
            Category = Strings.StringTable.Text2462();
            Title4 = Strings.StringTable.Text2463();
            Pacer = new Core2.AdaptiveLevel(Stage, Tier);
            recentPairs = new Core2.BoundedList<Core2.FactorPair>(5);
            levels = DefaultLevels();
            Hint = Owner();
            Explanation = GetTimeLimit();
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
            // levels is not readonly, so it is refilled from DefaultLevels if it is null when a
            // round starts.
            if (levels == null)
            {
                levels = DefaultLevels();
            }
            SetModel(BuildPlacement(levels));
            ((Core2.Question)this).Model(Game.TimedExerciseBase.Model(roundChoice));
        }

        private NumberWords.Placement BuildPlacement(int[] choices)
        {
            var placement = new NumberWords.Placement();
            placement.Position = ((Core2.Question)this).Parent();
            if (placement.Position == Layout.Wide)
            {
                Core2.FactorPair pair = default(Core2.FactorPair);
                do
                {
                    pair.FirstFactor = RandomUtil.RandomItem(choices);
                    pair.SecondFactor = RandomUtil.GetRandom().Next(1, 13);
                    pair.Product = pair.FirstFactor * pair.SecondFactor;
                } while (recentPairs.Contains(pair));
                recentPairs.Add(pair);
                // The swap happens after the pair is recorded, so recentPairs keeps the order in
                // which the factors were drawn.
                if (RandomUtil.NextBool())
                {
                    RandomUtil.Swap(ref pair.FirstFactor, ref pair.SecondFactor);
                }
                placement.Content(FormatItem(pair.FirstFactor, pair.SecondFactor, pair.Product));
                return placement;
            }
            Core2.FactorPair shifted = default(Core2.FactorPair);
            do
            {
                shifted.FirstFactor = RandomUtil.RandomItem(choices);
                shifted.SecondFactor = RandomUtil.GetRandom().Next(1, 13);
                shifted.Product = shifted.FirstFactor * shifted.SecondFactor;
                // The product stays from the first draw, while SecondFactor is moved by NextSign()
                // times 1 to 4 and redrawn until it lies in 1 to 10. Example: 2 × 7 = 14 moved by
                // -3 is shown as 2, 4, 14, or as 4, 2, 14 after a swap.
                int original = shifted.SecondFactor;
                do
                {
                    shifted.SecondFactor = original + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                } while (shifted.SecondFactor < 1 || shifted.SecondFactor > 10);
            } while (recentPairs.Contains(shifted));
            recentPairs.Add(shifted);
            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref shifted.FirstFactor, ref shifted.SecondFactor);
            }
            placement.Content(FormatItem(shifted.FirstFactor, shifted.SecondFactor, shifted.Product));
            return placement;
        }

        [MethodMarker]
        protected virtual string FormatItem(int first, int second, int product)
        {
            return string.Format(StringTable.Text1233(), first, second, product);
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
