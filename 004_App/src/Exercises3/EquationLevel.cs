/*
 * Multiple-choice arithmetic up to 20 in three adaptive tiers. Level 0 gives plain sums and
 * differences, level 1 near-double sums, and level 2 three-number chains. SetValue picks the
 * level's generator and retries it through RandomUtil.RetryWhile with WasUsed, then adds the
 * prompt to a five-entry recent list. Prompts are built through virtual format methods, and
 * answers come from FillOptions or FillAnswers. RecordAnswers counts every attempt and keeps
 * primary and secondary successes apart; both count as a win for the level.
 */
using Core;
using Core2;
using App.Strings;
using NumberWords;
using System;
using System.Linq;

namespace Exercises3
{
    internal class EquationLevel : ResultScreenBase, ICounter
    {

        private AdaptiveLevel level;
        /// <summary>
        /// The last five prompt texts, consulted by WasUsed.
        /// </summary>
        private BoundedList<string> recent;
        [System.Runtime.CompilerServices.SpecialName]
        public int HighestLevel()
        {
            return 2;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int InitialLevel()
        {
            return 1;
        }

        public EquationLevel()
        {
            level = new AdaptiveLevel(HighestLevel(), InitialLevel());
            ((Stopwatch<QuizContent>)this).SetTargetCount(10);
            recent = new BoundedList<string>(5);
        }

        public override void Start()
        {
            SetValue(level.GetLevel());
        }

        public void SetValue(int i)
        {
            Func<QuizContent> func;
            // Level 0 maps to CreateSimple, level 1 to CreateCarry, and any higher level to
            // CreateChain.
            if (i == 0)
            {
                func = new Func<QuizContent>(CreateSimple);
            }
            else
            {
                if (i == 1)
                {
                    func = new Func<QuizContent>(CreateCarry);
                }
                else
                {
                    func = new Func<QuizContent>(this.CreateChain);
                }
            }

            this.SetModel(RandomUtil.RetryWhile(func, new Func<QuizContent, bool>(this.WasUsed), 20));
            this.recent.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        /// <summary>
        /// p is tested before p2, so an answer flagged both ways raises only the primary count; an
        /// answer with neither flag counts as a loss.
        /// </summary>
        public override void RecordAnswers(bool p, bool p2)
        {
            int num = this.Attempts();
            ((Stopwatch<QuizContent>)this).SetAttempts(num + 1);
            if (p)
            {
                num = this.PrimaryCount();
                this.SetPrimaryCount(num + 1);
                level.RecordWin();
                return;
            }
            if (p2)
            {
                num = base.SecondaryCount();
                this.SetSecondaryCount(num + 1);
                level.RecordWin();
                return;
            }
            level.RecordLoss();
        }

        private QuizContent CreateSimple()
        {
            if (RandomUtil.NextBool())
            {
                // num is 10 to 19 and num2 is 1 up to 20 minus num, so the total is at most 20;
                // for example, 14 allows num2 from 1 to 6.
                int num = RandomUtil.GetRandom().Next(10, 20);
                int num2 = RandomUtil.GetRandom().Next(1, 21 - num);
                int trueIndex = num + num2;
                QuizContent obj = new QuizContent();
                obj.Content(this.FormatSum(num, num2));
                // Wrong options are drawn from 11 to 20, never equal to the answer.
                RandomUtil.FillOptions(obj, 4, 5, trueIndex, new Func<int, int>((num3) =>
                {
                    int num4;
                    do
                    {
                        num4 = RandomUtil.GetRandom().Next(11, 21);
                    }
                    while (num4 == trueIndex);
                    return num4;
                }
                ));
                return obj;
            }
            int num5 = RandomUtil.GetRandom().Next(10, 20);
            // num6 runs from 1 up to num5 minus 10; for example, 17 allows 1 to 7, giving answers
            // from 10 to 16. For 10, Next(1, 1) returns 1, giving 9.
            int num6 = RandomUtil.GetRandom().Next(1, num5 - 9);
            int trueIndex2 = num5 - num6;
            QuizContent obj2 = new QuizContent();
            obj2.Content(this.FormatDifference(num5, num6));
            RandomUtil.FillOptions(obj2, 4, 5, trueIndex2, new Func<int, int>((num3) =>
            {
                int num4;
                do
                {
                    // Distractors for a difference come from 10 to 20, excluding the answer.
                    num4 = RandomUtil.GetRandom().Next(10, 21);
                }
                while (num4 == trueIndex2);
                return num4;
            }
            ));
            return obj2;
        }

        private QuizContent CreateCarry()
        {
            int num;
            int num2;
            int num3;
            int num4;
            int[] steps;
            do
            {
                num = RandomUtil.GetRandom().Next(1, 20);
                steps = new int[]
				{
					2,
					3,
					4,
					5,
					6,
					7,
					8
				};
                // The step is 2 to 8 with a random sign, so num2 sits near num and the total is
                // twice num plus the step. For example, 7 with a step of minus 3 gives 7 + 4 = 11.
                num4 = RandomUtil.RandomItem(steps) * RandomUtil.NextSign();
                num2 = num + num4;
                num3 = num + num2;
            }
            while (num2 <= 0 || num3 > 20 || !RandomUtil.HasCarry(num, num2));
            QuizContent content = new QuizContent();
            content.Content(this.FormatSum(num, num2));
            FillAnswers(content, num3);
            return content;
        }

        private QuizContent CreateChain()
        {
            if (RandomUtil.NextBool())
            {
                int num;
                int num2;
                int num3;
                int num4;
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 20);
                    num2 = RandomUtil.GetRandom().Next(1, 20);
                    // The third term is below the smaller operand; when that operand is 1, Next(1,
                    // 1) yields 1.
                    num3 = RandomUtil.GetRandom().Next(1, Math.Min(num, num2));
                    num4 = num + num2 + num3;
                }
                while (num4 > 20 || !RandomUtil.HasCarry(num, num2));
                QuizContent sumContent = new QuizContent();
                // The three-term addition is rendered through FormatDifferenceChain, and its total
                // is the correct answer.
                sumContent.Content(this.FormatDifferenceChain(num, num2, num3));
                FillAnswers(sumContent, num4);
                return sumContent;
            }
            int num5;
            int num6;
            int num7;
            int num8;
            do
            {
                num5 = RandomUtil.GetRandom().Next(3, 20);
                num6 = RandomUtil.GetRandom().Next(1, num5);
                num7 = RandomUtil.GetRandom().Next(0, num5 - num6);
                // Example: 15, 3 and 4 leave 15 − 3 − 4 = 8.
                num8 = num5 - num6 - num7;
            }
            while (num8 <= 1 || num7 == 0 || !RandomUtil.HasLowerDigit(num5, num6));
            QuizContent differenceContent = new QuizContent();
            differenceContent.Content(this.FormatSumChain(num5, num6, num7));
            FillAnswers(differenceContent, num8);
            return differenceContent;
        }

        /// <summary>
        /// Replaces the prompt's answer list with five distinct numbers from 1 to 20, one of them
        /// correct, in shuffled order.
        /// </summary>
        private static void FillAnswers(QuizContent content, int correct)
        {
            content.Content().Clear();
            int[] array = new int[5];
            array[0] = correct;
            int i = 1;
            while (i < array.Length)
            {
                // Offsets run from −5 to 4. A candidate that is out of range or already present is
                // skipped without advancing i, so the slot is drawn again. Even at 1 or 20 enough
                // neighbours remain for four distractors.
                int num = correct + RandomUtil.GetRandom().Next(-5, 5);
                if (num <= 0 || num > 20 || array.Contains(num))
                {
                    continue;
                }
                array[i] = num;
                i++;
            }
            // Shuffling moves the correct value out of the first slot; the Answer flag marks it by
            // value.
            RandomUtil.Shuffle(array);
            int[] array2 = array;
            for (int j = 0; j < array2.Length; j++)
            {
                int num2 = array2[j];
                content.Content().Add(new Answer(num2.ToString(), num2 == correct));
            }
        }

        [MethodMarker]
        protected virtual string FormatSum(int n, int n2)
        {
            return string.Format(StringTable.SumFormat(), n, n2);
        }

        [MethodMarker]
        protected virtual string FormatDifference(int n, int n2)
        {
            return string.Format(StringTable.DifferenceFormat(), n, n2);
        }

        [MethodMarker]
        protected virtual string FormatSumChain(int n, int n2, int n3)
        {
            return string.Format(StringTable.DifferenceChainFormat(), n, n2, n3);
        }

        [MethodMarker]
        protected virtual string FormatDifferenceChain(int n, int n2, int n3)
        {
            return string.Format(StringTable.SumChainFormat(), n, n2, n3);
        }

        /// <summary>
        /// True when the prompt text appears among the last five.
        /// </summary>
        private bool WasUsed(QuizContent p0)
        {
            return recent.Contains(((ContentItem)p0).Content());
        }
    }

}
