/*
 * Builds fraction comparison items answered with a Greater or Less action: level 0 compares two
 * fractions with the same denominator, higher levels two with the same numerator. The constructor
 * binds the first two picked patterns to the two labels. CreateItem picks a pattern index, then
 * refills the item until its text is not in the repeated list, and records that text.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;

namespace App.MathQuiz
{
    internal class FractionComparisonQuestion : CoreNestedSelector, ICounter
    {
        private const int GreaterIndex = 0;
        private const int LessIndex = 1;

        private WeightedSelector patternSelector;
        private BoundedList<string> repeated;
        private Pattern[] patterns;
        public FractionComparisonQuestion()
        {
            this.category = StringTable.FractionComparisonCategory();
            this.leafName = StringTable.FractionComparisonName();
            this.maximum = 1;
            this.minimum = 0;
            this.range = new AdaptiveLevel(this.maximum, this.minimum);
            this.repeated = new BoundedList<string>(6);
            this.patterns = ActionPicker.PickPatterns(3);
            this.Items().Add(new ActionItem(StringTable.GreaterLabel(), this.patterns[GreaterIndex]));
            this.Items().Add(new ActionItem(StringTable.LessLabel(), this.patterns[LessIndex]));
            this.patternSelector = new WeightedSelector(this.Items().Count);
        }
        public override void SetValue(int level)
        {
            if (level == 0)
            {
                ((Stopwatch<ActionContent>)this).SetModel(this.CreateItem(new Action<ActionContent>(this.FillSameDenominator)));
                return;
            }
            ((Stopwatch<ActionContent>)this).SetModel(this.CreateItem(new Action<ActionContent>(this.FillSameNumerator)));
        }
        private ActionContent CreateItem(Action<ActionContent> fill)
        {
            ActionContent currentItem = new ActionContent();
            int index = this.patternSelector.Pick();
            currentItem.Action(this.patterns[index]);
            // There is no retry cap; each pass of fill overwrites the item's content until the
            // text is new.
            do
            {
                fill(currentItem);
            } while (this.repeated.Contains(((ContentItem)currentItem).Content()));
            this.repeated.Add(((ContentItem)currentItem).Content());
            return currentItem;
        }
        private void FillSameDenominator(ActionContent currentItem)
        {
            Fraction left = default(Fraction);
            Fraction right = default(Fraction);
            left.Denominator = right.Denominator = RandomUtil.GetRandom().Next(2, 10);
            // Which branch runs depends on whether Content() equals patterns[LessIndex]. The first
            // branch yields left < right over a shared denominator: e.g. denominator 5, left 2/5,
            // right's numerator drawn from 2 to 5 and redrawn while it equals 2. The second yields
            // left > right, since right's numerator is drawn below left's.
            if (currentItem.Content() == this.patterns[LessIndex])
            {
                do
                {
                    left.Numerator = RandomUtil.GetRandom().Next(1, left.Denominator);
                    right.Numerator = RandomUtil.GetRandom().Next(left.Numerator, right.Denominator + 1);
                } while (left >= right);
            }
            else
            {
                do
                {
                    left.Numerator = RandomUtil.GetRandom().Next(2, left.Denominator + 1);
                    right.Numerator = RandomUtil.GetRandom().Next(1, left.Numerator);
                } while (left <= right);
            }
            currentItem.Content(this.FormatComparison(left, right));
        }
        private void FillSameNumerator(ActionContent currentItem)
        {
            Fraction left = default(Fraction);
            Fraction right = default(Fraction);
            left.Numerator = right.Numerator = RandomUtil.GetRandom().Next(1, 10);
            // With a shared numerator a smaller denominator gives the larger fraction, so right's
            // denominator is drawn below left's: e.g. numerator 3, left 3/7, right's denominator 3
            // to 6, giving at least 3/6. If left's denominator equals the numerator, both come out
            // equal and the loop redraws.
            if (currentItem.Content() == this.patterns[LessIndex])
            {
                do
                {
                    left.Denominator = RandomUtil.GetRandom().Next(left.Numerator, 11);
                    right.Denominator = RandomUtil.GetRandom().Next(right.Numerator, left.Denominator);
                } while (left >= right);
            }
            else
            {
                // Mirror of the branch above: left's denominator is drawn below right's, so left
                // is the larger fraction.
                do
                {
                    right.Denominator = RandomUtil.GetRandom().Next(right.Numerator, 11);
                    left.Denominator = RandomUtil.GetRandom().Next(left.Numerator, right.Denominator);
                } while (left <= right);
            }
            currentItem.Content(this.FormatComparison(left, right));
        }
        [MethodMarker]
        protected virtual string FormatComparison(Fraction left, Fraction right)
        {
            return string.Format(StringTable.FractionComparisonFormat(), new object[] { left.Numerator, left.Denominator, right.Numerator, right.Denominator });
        }
    }
}
