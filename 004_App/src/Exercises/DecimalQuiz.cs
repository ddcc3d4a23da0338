/*
 * Asks decimal addition or subtraction questions with multiple-choice answers. SetValue takes the
 * next mode from a shuffled cycle and picks one of six builders by mode and level. Each builder
 * draws a pair through GenerateUnique against one shared queue of recent pairs, writes the
 * expression, computes the exact result and fills options around it. The Make methods set the
 * pair's shape: at level 0 both terms are whole tenths, while the other levels mix a tenths value
 * with a hundredths value whose carry or borrow is fixed by the flag.
 */
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace Exercises
{
    class DecimalQuiz : CoreBalloonSelector, ICounter
    {
        ShuffledCycle<ArithmeticMode> random;
        /// <summary>
        /// Shared by every builder and built with a bound of 20.
        /// </summary>
        BoundedList<RandomUtil.Pair<Fraction, Fraction>> queue;

        public DecimalQuiz()
        {
            category = StringTable.DecimalsCategory();
            leafName = StringTable.DecimalsDescription();
            range = new AdaptiveLevel(maximum, minimum);

            queue = new BoundedList<RandomUtil.Pair<Fraction, Fraction>>(20);
            random = new ShuffledCycle<ArithmeticMode>(new ArithmeticMode[0]);

            SetModel(new QuizContent());
        }

        enum ArithmeticMode
        {
            Sum = 0,
            Difference = 1
        }

        public override void SetValue(int level)
        {
            // Level 0 gives the plain form and level 2 the form that must carry or borrow. Level 1
            // and any other level give the form that must not carry or borrow. Any mode other than
            // Sum falls through to the subtraction switch.
            if (random.Next() == ArithmeticMode.Sum)
            {
                switch (level)
                {
                    case 0:
                        Add();
                        return;
                    case 1:
                    default:
                        AddWithCarry(false);
                        return;
                    case 2:
                        AddWithCarry(true);
                        return;
                }
            }

            switch (level)
            {
                case 0:
                    Subtract();
                    return;
                case 1:
                default:
                    SubtractWithBorrow(false);
                    return;
                case 2:
                    SubtractWithBorrow(true);
                    return;
            }
        }

        void Add()
        {
            RandomUtil.Pair<Fraction, Fraction> pair = RandomUtil.GenerateUnique(queue, MakeSumPair, 20);

            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.First, ref pair.Second);
            }
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.SumFormat(), pair.First, pair.Second));

            // Results with a denominator of 1000 are passed through Scale(0.1m) before the options
            // are built, and every builder repeats this step.
            Fraction num = pair.First + pair.Second;
            if (num.Denominator == 1000)
            {
                num = num.Scale(0.1m);
            }
            // Level 0 offers 3 or 4 options, while the carry and borrow builders offer 4 or 5.
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(3, 5), ((Stopwatch<QuizContent>)this).Model().Content(), num, StringTable.DecimalFormat());
        }

        void Subtract()
        {
            // There is no swap here: the difference builders put the larger term first, and
            // swapping the terms would make the result negative.
            RandomUtil.Pair<Fraction, Fraction> pair = RandomUtil.GenerateUnique(queue, MakeDifferencePair, 20);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.DifferenceFormat(), pair.First, pair.Second));
            Fraction num = pair.First - pair.Second;
            if (num.Denominator == 1000)
            {
                num = num.Scale(0.1m);
            }
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(3, 5), ((Stopwatch<QuizContent>)this).Model().Content(), num, StringTable.DecimalFormat());
        }

        void AddWithCarry(bool carryRequired)
        {
            RandomUtil.Pair<Fraction, Fraction> pair = RandomUtil.GenerateUnique(queue, () => MakeCarryPair(carryRequired), 20);

            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.First, ref pair.Second);
            }
            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.SumFormat(), pair.First, pair.Second));

            Fraction num = pair.First + pair.Second;
            if (num.Denominator == 1000)
            {
                num = num.Scale(0.1m);
            }
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(), num, StringTable.DecimalFormat());
        }

        void SubtractWithBorrow(bool borrowRequired)
        {
            RandomUtil.Pair<Fraction, Fraction> pair = RandomUtil.GenerateUnique(queue, () => MakeBorrowPair(borrowRequired), 20);

            ((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.DifferenceFormat(), pair.First, pair.Second));
            Fraction num = pair.First - pair.Second;
            if (num.Denominator == 1000)
            {
                num = num.Scale(0.1m);
            }
            RandomUtil.FillFractionOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(), num, StringTable.DecimalFormat());
        }

        /// <summary>
        /// Both terms are whole tenths, so the hundredths term is always a multiple of 10; for
        /// example, 3/10 and 50/100 give 0.3 + 0.5.
        /// </summary>
        static RandomUtil.Pair<Fraction, Fraction> MakeSumPair()
        {
            Fraction tenths = default(Fraction);
            tenths.Numerator = RandomUtil.GetRandom().Next(1, 10);
            Fraction hundredths = default(Fraction);
            hundredths.Numerator = RandomUtil.GetRandom().Next(1, 10) * 10;
            tenths.Denominator = 10;
            hundredths.Denominator = 100;
            return RandomUtil.MakePair(tenths, hundredths);
        }

        /// <summary>
        /// The larger value leads in both branches, so the difference is always positive. With
        /// tenths first, 7/10 and 40/100 give 0.7 − 0.4. Otherwise, drawing 6 for the hundredths
        /// lets tenths take 1..5; with 2, 60/100 − 2/10 gives 0.4.
        /// </summary>
        static RandomUtil.Pair<Fraction, Fraction> MakeDifferencePair()
        {
            bool tenthsFirst = RandomUtil.NextBool();
            Fraction tenths = default(Fraction);
            tenths.Denominator = 10;
            Fraction hundredths = default(Fraction);
            hundredths.Denominator = 100;

            if (tenthsFirst)
            {
                tenths.Numerator = RandomUtil.GetRandom().Next(2, 10);
                hundredths.Numerator = RandomUtil.GetRandom().Next(1, tenths.Numerator) * 10;
                return RandomUtil.MakePair(tenths, hundredths);
            }

            hundredths.Numerator = RandomUtil.GetRandom().Next(2, 10);
            tenths.Numerator = RandomUtil.GetRandom().Next(1, hundredths.Numerator);
            hundredths.Numerator *= 10;
            return RandomUtil.MakePair(hundredths, tenths);
        }

        /// <summary>
        /// The hundredths numerator must have a nonzero last digit, so the term really has
        /// hundredths. It is redrawn until HasCarry on the two values in hundredths agrees with
        /// carryRequired; for tenths 6, the check receives 60 and the drawn numerator.
        /// </summary>
        static RandomUtil.Pair<Fraction, Fraction> MakeCarryPair(bool carryRequired)
        {
            Fraction tenths = default(Fraction);
            tenths.Numerator = RandomUtil.GetRandom().Next(1, 10);
            Fraction hundredths = default(Fraction);

            bool carry;
            do
            {
                hundredths.Numerator = RandomUtil.GetRandom().Next(1, 100);
                carry = RandomUtil.HasCarry(tenths.Numerator * 10, hundredths.Numerator);
            }
            while (hundredths.Numerator % 10 == 0 || carry != carryRequired);

            tenths.Denominator = 10;
            hundredths.Denominator = 100;
            return RandomUtil.MakePair(tenths, hundredths);
        }

        static RandomUtil.Pair<Fraction, Fraction> MakeBorrowPair(bool borrowRequired)
        {
            Fraction tenths = default(Fraction);
            tenths.Denominator = 10;
            Fraction hundredths = default(Fraction);
            hundredths.Denominator = 100;

            // When a borrow is required, the tenths term leads and is larger. For example, 0.7 −
            // 0.43 gives 0.27.
            if (borrowRequired)
            {
                tenths.Numerator = RandomUtil.GetRandom().Next(2, 10);
                hundredths.Numerator = RandomUtil.GetRandom().Next(1, tenths.Numerator) * 10 + RandomUtil.GetRandom().Next(1, 10);
                return RandomUtil.MakePair(tenths, hundredths);
            }

            // Without a borrow the hundredths term leads: its tenths digit n (3..9) is above the
            // tenths term t (2..n-1). Its hundredths digit is 0..t-1, since t % 10 is t here, and
            // that leaves nothing to borrow because the tenths term has no hundredths. For n = 6,
            // t = 4 and a digit of 2, 0.62 − 0.4 = 0.22.
            hundredths.Numerator = RandomUtil.GetRandom().Next(3, 10);
            tenths.Numerator = RandomUtil.GetRandom().Next(2, hundredths.Numerator);
            hundredths.Numerator = hundredths.Numerator * 10 + RandomUtil.GetRandom().Next(0, tenths.Numerator % 10);
            return RandomUtil.MakePair(hundredths, tenths);
        }
    }
}
