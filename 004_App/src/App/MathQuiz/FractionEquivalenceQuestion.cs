/*
 * Builds items showing two fractions that are either equivalent or off by one in a term, recording
 * which case it is in the item's Position. SetValue keeps building items through Model until it
 * gets a non-null one whose text is not in the repeated list, compared without regard to case, and
 * then records that text.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;
using System.Linq;

namespace App.MathQuiz
{
    internal class FractionEquivalenceQuestion : TimedExerciseBase, ICounter
    {
        private const Layout WideLayout = Layout.Wide;
        private const Layout StackedLayout = Layout.Stacked;

        private BoundedList<string> repeated;
        public FractionEquivalenceQuestion()
        {
            this.Category = StringTable.FractionEquivalenceCategory();
            this.Title4 = StringTable.FractionEquivalenceName();
            this.Pacer = new AdaptiveLevel(this.Stage, this.Tier);
            this.Hint = ExpressionFormatter.GetInstance().andWord;
            this.Explanation = ExpressionFormatter.GetInstance().orWord;
            this.repeated = new BoundedList<string>(5);
        }
        public override void SetValue(int level)
        {
            ((Question)this).Model(TimedExerciseBase.Model(level));
            do
            {
                // The loop condition treats a null model as a failed attempt and tries again.
                this.SetModel(this.Model(new Func<Placement>(this.CreateItem)));
            } while (((Stopwatch<Placement>)this).Model() == null || this.repeated.Contains(((ContentItem)((Stopwatch<Placement>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
            this.repeated.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }
        private Placement CreateItem()
        {
            Placement currentItem = new Placement();
            Fraction fraction = default(Fraction);
            do
            {
                fraction.Denominator = RandomUtil.GetRandom().Next(2, 10);
                fraction.Numerator = RandomUtil.GetRandom().Next(1, fraction.Denominator);
            } while (fraction.Numerator % fraction.Denominator == 0);
            int factor = RandomUtil.RandomItem(new int[] { 2, 3, 5, 10 });
            Fraction other = Fraction.One;
            // Half the time the second fraction is a plain Scale(factor) copy laid out Wide;
            // otherwise it is scaled and then its denominator or numerator is shifted by NextSign,
            // laid out Stacked. Fraction.One is only a starting value, since kind is always 0 or
            // 1.
            if (RandomUtil.NextBool())
            {
                other = fraction.Scale(factor);
                currentItem.Position = WideLayout;
            }
            else
            {
                int kind = RandomUtil.GetRandom().Next(0, 2);
                if (kind == 0)
                {
                    int offset = RandomUtil.NextSign();
                    other = fraction.Scale(factor);
                    other.Denominator += offset;
                }
                else if (kind == 1)
                {
                    int offset = RandomUtil.NextSign();
                    other = fraction.Scale(factor);
                    other.Numerator += offset;
                }
                currentItem.Position = StackedLayout;
            }
            // Randomly swaps the two, so the scaled or altered fraction may appear on either side.
            if (RandomUtil.NextBool())
            {
                Fraction swap = fraction;
                fraction = other;
                other = swap;
            }
            currentItem.Content(ExpressionFormatter.GetInstance().FormatPair(fraction, other));
            return currentItem;
        }
    }
}
