/*
 * Sets up 4 or 5 distinct decimal choices once. On each SetValue call it picks one of them as the
 * answer and shows a sum of a tenths value and a hundredths value that equals it. The chosen index
 * is stored in the model, and recent pairs are kept in queue so the same sum is not shown again
 * soon.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using Choice = Core.Choice;

namespace Exercises
{
    class DecimalPairQuiz : CoreBasketSelector
    {
        Fraction[] array;

        WeightedSelector random;

        BoundedList<RandomUtil.Pair<Fraction, Fraction>> queue;

        public DecimalPairQuiz()
        {
            category = StringTable.DecimalsCategory();
            leafName = StringTable.DecimalSplitDescription();

            // The choices are made here rather than per question, so the same 4 or 5 values stay
            // on offer and the selector is sized to them.
            int length = RandomUtil.GetRandom().Next(4, 6);
            random = new WeightedSelector(length);

            queue = new BoundedList<RandomUtil.Pair<Fraction, Fraction>>(20);

            array = new Fraction[length];
            for (int i = 0; i < length; i++)
            {
                Fraction rnd = default(Fraction);
                rnd.Denominator = 100;
                // Each numerator is 1..99 over 100 with 1..3 added, redrawn until it differs from
                // every earlier entry.
                do
                {
                    rnd.Numerator = RandomUtil.GetRandom().Next(1, 100);
                    rnd += RandomUtil.GetRandom().Next(1, 4);
                }
                while (array.Contains(rnd));
                array[i] = rnd;
                Choices().Add(new Choice(rnd.Format(StringTable.DecimalFormat())));
            }
            SetModel(new ChoiceAnswer());
        }

        public override void SetValue(int level)
        {
            ((Stopwatch<ChoiceAnswer>)this).Model().Index(random.Pick());

            Fraction num = array[((Stopwatch<ChoiceAnswer>)this).Model().Index()];

            // first is the numerator's tens; the tenths part is drawn below it and the hundredths
            // part takes the rest, so the two add back to num. For a numerator of 145, first is
            // 14; drawing 7 leaves 75/100, and 0.7 + 0.75 = 1.45. Next(1, first) returns 1 when
            // first is 1 and throws when first is 0.
            int first = num.Numerator / 10;
            RandomUtil.Pair<Fraction, Fraction> pair = RandomUtil.GenerateUnique(queue, () =>
            {
                Fraction f = default(Fraction);
                f.Denominator = 10;
                Fraction f1 = default(Fraction);
                f1.Denominator = 100;

                f.Numerator = RandomUtil.GetRandom().Next(1, first);
                f1.Numerator = num.Numerator - f.Numerator * 10;

                return RandomUtil.MakePair(f, f1);
            }, 20);

            // Either term may come first, and the sum is the same.
            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.First, ref pair.Second);
            }

            ((Stopwatch<ChoiceAnswer>)this).Model().Content(string.Format(StringTable.SumFormat(), pair.First, pair.Second));
        }
    }
}
