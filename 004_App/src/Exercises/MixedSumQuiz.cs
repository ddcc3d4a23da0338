/*
 * Asks for the sum of two fractions and offers fraction options. At level 0, the first value is a
 * proper fraction plus 1..5, and the second shares its denominator. At level 1 or any other level,
 * the second value also gets 1..5 added, and level 2 further forces the denominators to differ.
 * Each method writes the expression with the shared plus symbol and fills the options from the
 * exact sum.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class MixedSumQuiz : CoreBalloonSelector, ICounter
    {
        public MixedSumQuiz()
        {
            category = StringTable.FractionsCategory();
            leafName = StringTable.FractionsDescription();
            range = new AdaptiveLevel(maximum, minimum);

            SetModel(new QuizContent());
        }

        public override void SetValue(int level)
        {
            switch (level)
            {
                case 0:
                    New();
                    break;
                case 1:
                default:
                    Remove();
                    break;
                case 2:
                    Multiple();
                    break;
            }
        }   

        /// <summary>
        /// num1 is a proper fraction with a denominator of 2..5, such as 3/4, with 1..5 added to
        /// it. num2 is assigned num1 and only its numerator is redrawn from 1..denominator-1, so
        /// both values share the denominator.
        /// </summary>
        void New()
        {
            Fraction num1 = default(Fraction);
            num1.Denominator = RandomUtil.GetRandom().Next(2, 6);
            num1.Numerator = RandomUtil.GetRandom().Next(1, num1.Denominator);
            num1 += RandomUtil.GetRandom().Next(1, 6);

            Fraction num2 = num1;
            num2.Numerator = RandomUtil.GetRandom().Next(1, num1.Denominator);
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.FractionSumFormat(), num1, num2, ExpressionFormatter.GetInstance().plusSymbol));
            Fraction result = num1 + num2;
            // This method offers 3 or 4 options, while the other two offer 4 or 5.
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(3, 5), ((Stopwatch<QuizContent>)this).Model().Content(), result, StringTable.FractionFormat());
        }

        /// <summary>
        /// Uses the same setup as New, but num2 also gets 1..5 added, and the alternative sum
        /// format is used.
        /// </summary>
        void Remove()
        {
            Fraction num1 = default(Fraction);
            num1.Denominator = RandomUtil.GetRandom().Next(2, 6);
            num1.Numerator = RandomUtil.GetRandom().Next(1, num1.Denominator);
            num1 += RandomUtil.GetRandom().Next(1, 6);

            Fraction num2 = num1;
            num2.Numerator = RandomUtil.GetRandom().Next(1, num1.Denominator);
            num2 += RandomUtil.GetRandom().Next(1, 6);
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.FractionSumFormatAlt(), num1, num2, ExpressionFormatter.GetInstance().plusSymbol));
            Fraction result = num1 + num2;
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(), result, StringTable.FractionFormat());
        }

        /// <summary>
        /// num2's denominator is redrawn until it differs from num1's, so adding the two values
        /// needs a common denominator.
        /// </summary>
        void Multiple()
        {
            Fraction num1 = default(Fraction);
            num1.Denominator = RandomUtil.GetRandom().Next(2, 6);
            num1.Numerator = RandomUtil.GetRandom().Next(1, num1.Denominator);
            num1 += RandomUtil.GetRandom().Next(1, 6);

            Fraction num2 = default(Fraction);
            do
            {
                num2.Denominator = RandomUtil.GetRandom().Next(2, 6);
            }
            while (num2.Denominator == num1.Denominator);

            num2.Numerator = RandomUtil.GetRandom().Next(1, num2.Denominator);
            num2 += RandomUtil.GetRandom().Next(1, 6);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.FractionSumFormatAlt(), num1, num2, ExpressionFormatter.GetInstance().plusSymbol));
            Fraction result = num1 + num2;
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(), result, StringTable.FractionFormat());
        }
    }
}
