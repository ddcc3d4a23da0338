/*
 * Builds choice questions whose answer is one of five distinct numbers from 2..9, each shown as a
 * choice. SetValue picks a generator by level and runs it through RetryWhile with IsRecent and a
 * limit of 20. Each generator picks a target index with the weighted selector and formats an
 * expression from the target and a number up to 10. It returns the index as the answer key.
 * Accepted texts go into a recent list that IsRecent checks.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.Quizzes
{
    internal class SumQuizPanel : CoreBasketSelector, ICounter
    {
        public SumQuizPanel()
        {
            this.category = StringTable.xW();
            this.leafName = StringTable.xw();
            this.maximum = 2;
            this.minimum = 1;
            this.recentQuestions = new BoundedList<string>(5);
            this.range = new AdaptiveLevel(base.HighestLevel(), base.InitialLevel());
            base.SetCorrectIndex(4);
            this.numbers = new int[5];
            int num = 0;
            while (num < this.numbers.Length)
            {
                this.numbers[num] = RandomUtil.GetRandom().Next(2, 10);
                // IndexOf returns the first match, so a value already in an earlier slot differs
                // from num and the slot is redrawn. Unfilled slots hold 0, which lies outside 2..9
                // and never matches.
                if (System.Array.IndexOf(this.numbers, this.numbers[num]) != num)
                {
                    num--;
                }
                else
                {
                    base.Choices().Add(new Core.Choice(this.numbers[num].ToString()));
                }
                num++;
            }
            this.numberSelector = new WeightedSelector(base.Choices().Count);
        }

        public override void SetValue(int p)
        {
            System.Func<ChoiceAnswer> func;
            if (p == 0)
            {
                func = new System.Func<ChoiceAnswer>(this.CreateEasyQuestion);
            }
            else if (p == 1)
            {
                func = new System.Func<ChoiceAnswer>(this.CreateMediumQuestion);
            }
            else
            {
                func = new System.Func<ChoiceAnswer>(this.CreateHardQuestion);
            }
            ((Stopwatch<ChoiceAnswer>)this).SetModel(RandomUtil.RetryWhile(func, new System.Func<ChoiceAnswer, bool>(this.IsRecent), 20));
            this.recentQuestions.Add(((ContentItem)((Stopwatch<ChoiceAnswer>)this).Model()).Content());
        }

        private ChoiceAnswer CreateEasyQuestion()
        {
            bool flag = RandomUtil.NextBool();
            int num = this.numberSelector.Pick();
            int num2 = this.numbers[num];
            // The addition branch picks an addend with addend + target at most 10. Target 7, for
            // example, allows addends 1..3 and sums of 8..10. The subtraction branch picks a
            // minuend from 1..10 that is at least the target.
            if (flag)
            {
                int addend;
                int num3;
                do
                {
                    addend = RandomUtil.GetRandom().Next(1, 11);
                    num3 = addend + num2;
                }
                while (num3 > 10);
                return new ChoiceAnswer(ExpressionFormatter.GetInstance().FormatLeftOpen(addend, num3), num);
            }
            int minuend;
            int num4;
            do
            {
                minuend = RandomUtil.GetRandom().Next(1, 11);
                num4 = minuend - num2;
            }
            while (num4 < 0 || minuend > 10);
            return new ChoiceAnswer(ExpressionFormatter.GetInstance().FormatRightOpen(minuend, num4), num);
        }

        private ChoiceAnswer CreateMediumQuestion()
        {
            int num = this.numberSelector.Pick();
            int num2 = this.numbers[num];
            int addend;
            int num3;
            do
            {
                addend = RandomUtil.GetRandom().Next(1, 11);
                // For example, target 4 with addend 5 gives a sum of 9, passed as FormatFlipped(9,
                // 5).
                num3 = addend + num2;
            }
            while (num3 > 10 || addend > 10);
            return new ChoiceAnswer(ExpressionFormatter.GetInstance().FormatFlipped(num3, addend), num);
        }

        private ChoiceAnswer CreateHardQuestion()
        {
            int num = this.numberSelector.Pick();
            int num2 = this.numbers[num];
            int subtrahend;
            int num3;
            do
            {
                subtrahend = RandomUtil.GetRandom().Next(1, 11);
                // Requires target − subtrahend to be at least 0; since every target is at least 2,
                // subtrahend 1 always qualifies.
                num3 = num2 - subtrahend;
            }
            while (num3 < 0 || subtrahend > 10);
            return new ChoiceAnswer(ExpressionFormatter.GetInstance().FormatFlippedAlt(num3, subtrahend), num);
        }

        /// <summary>
        /// Compares the text against the recently accepted questions.
        /// </summary>
        private bool IsRecent(ChoiceAnswer p)
        {
            return this.recentQuestions.Contains(((ContentItem)p).Content());
        }

        private readonly int[] numbers;

        private WeightedSelector numberSelector;

        private BoundedList<string> recentQuestions;
    }
}
