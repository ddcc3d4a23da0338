/*
 * Builds items that ask whether a fraction is greater than, equal to or less than a target,
 * choosing the right choice first and building the fraction to fit it. SetValue stores the choice
 * index in Duration, sets scale and maximum by level, then calls GenerateEasy or GenerateNormal,
 * which read Duration back. Generation repeats until the text is not in the repeated list.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;

namespace App.MathQuiz
{
    internal class FractionQuestion2 : ExerciseBase, ICounter
    {
        private const int GreaterChoice = 0;
        private const int EqualChoice = 1;
        private const int LessChoice = 2;

        private WeightedSelector choiceSelector;
        private BoundedList<string> repeated;
        public FractionQuestion2()
        {
            this.Category = StringTable.FractionCategory();
            this.Title2 = StringTable.FractionQuestionName();
            // Stage and Tier are set before Pacer is built from them.
            this.Stage = 2;
            this.Tier = 0;
            this.Pacer = new AdaptiveLevel(this.Stage, this.Tier);
            ((ChoiceGroup)this).SetMaximum(4f);
            this.repeated = new BoundedList<string>(10);
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.GreaterLabel(), GreaterChoice));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.EqualLabel(), EqualChoice));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.LessLabel(), LessChoice));
            this.choiceSelector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);
        }
        public override void SetValue(int level)
        {
            // A fresh TweenSettings per call, so no field set for the previous item carries over.
            this.SetModel(new TweenSettings());
            ((Stopwatch<TweenSettings>)this).Model().Duration(this.choiceSelector.Pick());
            ((Stopwatch<TweenSettings>)this).Model().Ease(this.Deck.Next());
            ((Stopwatch<TweenSettings>)this).Model().Delay(this.Pool.Pick());
            Func<string> generate;
            if (level == 0)
            {
                generate = GenerateEasy;
                ((Stopwatch<TweenSettings>)this).Model().Scale(10f);
                ((ChoiceGroup)this).SetMaximum(4f);
            }
            else if (level == 1)
            {
                generate = GenerateNormal;
                ((Stopwatch<TweenSettings>)this).Model().Scale(7f);
                ((ChoiceGroup)this).SetMaximum(4f);
            }
            else
            {
                generate = GenerateNormal;
                ((Stopwatch<TweenSettings>)this).Model().Scale(6f);
                ((ChoiceGroup)this).SetMaximum(3f);
            }
            // On the first item only, the level's scale is replaced by 0.5 and the flag is cleared
            // so later items keep their level scale.
            if (this.FirstRun)
            {
                ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f);
                this.FirstRun = false;
            }
            // No retry cap: generation repeats until the text is absent from repeated.
            do
            {
                ((Stopwatch<TweenSettings>)this).Model().Content(generate());
            } while (this.repeated.Contains(((ContentItem)((Stopwatch<TweenSettings>)this).Model()).Content()));
            this.repeated.Add(((ContentItem)((Stopwatch<TweenSettings>)this).Model()).Content());
        }
        private string GenerateEasy()
        {
            Fraction fraction = default(Fraction);
            // Greater gives a numerator above the denominator, e.g. 7/3; Less gives a proper
            // fraction such as 2/5; Equal gives value/value, so the easy target is 1.
            if (((Stopwatch<TweenSettings>)this).Model().Duration() == GreaterChoice)
            {
                fraction.Numerator = RandomUtil.GetRandom().Next(2, 10);
                fraction.Denominator = RandomUtil.GetRandom().Next(1, fraction.Numerator);
            }
            else if (((Stopwatch<TweenSettings>)this).Model().Duration() == LessChoice)
            {
                fraction.Denominator = RandomUtil.GetRandom().Next(2, 10);
                fraction.Numerator = RandomUtil.GetRandom().Next(1, fraction.Denominator);
            }
            else
            {
                int value = RandomUtil.GetRandom().Next(1, 10);
                fraction.Numerator = fraction.Denominator = value;
            }
            return this.Model(fraction);
        }
        private string GenerateNormal()
        {
            Fraction fraction = default(Fraction);
            int numerator;
            int count;
            // Builds numerator/1 and a count: Greater draws numerator 2 to 5 with count below it,
            // Less keeps numerator below count, Equal sets both to count, e.g. numerator 4 and
            // count 3 for Greater.
            if (((Stopwatch<TweenSettings>)this).Model().Duration() == GreaterChoice)
            {
                numerator = RandomUtil.GetRandom().Next(2, 6);
                count = RandomUtil.GetRandom().Next(1, numerator);
            }
            else if (((Stopwatch<TweenSettings>)this).Model().Duration() == LessChoice)
            {
                count = RandomUtil.GetRandom().Next(2, 6);
                numerator = RandomUtil.GetRandom().Next(1, count);
            }
            else
            {
                count = RandomUtil.GetRandom().Next(2, 6);
                numerator = count;
            }
            fraction.Numerator = numerator;
            fraction.Denominator = 1;
            // When the random style is Alternate, the numerator/1 fraction is passed through Scale
            // with 2, 3 or 5 before formatting.
            if (RandomUtil.RandomEnumValue<FractionStyle>() == FractionStyle.Alternate)
            {
                fraction = fraction.Scale(RandomUtil.RandomItem(new int[] { 2, 3, 5 }));
            }
            return this.FormatFractionWithCount(fraction, count);
        }
        /// <summary>
        /// Formats the fraction with the blank symbol through FractionFormat; GenerateEasy uses it.
        /// </summary>
        protected string Model(Fraction fraction)
        {
            return string.Format(StringTable.FractionFormat(), fraction, ExpressionFormatter.GetInstance().blankSymbol);
        }
        /// <summary>
        /// Like Model(Fraction) but also passes count as the third format argument; GenerateNormal
        /// uses it.
        /// </summary>
        protected string FormatFractionWithCount(Fraction fraction, int count)
        {
            return string.Format(StringTable.FractionCountFormat(), fraction, ExpressionFormatter.GetInstance().blankSymbol, count);
        }
        private enum FractionStyle
        {
            Standard = 0,
            Alternate = 1,
        }
    }
}
