/*
 * Builds multiple-choice addition or subtraction questions on a grid selector. Each level draws
 * operands until TryPick accepts them; TryPick also chooses between adding and subtracting and
 * checks that the result, and the result plus every offset, stay within 1 to 1000. FillAnswers
 * then orders the operands and formats the expression. It lists the correct result with wrong
 * answers made by adding shuffled offsets from the level's array, so each distractor sits a fixed
 * step from the answer.
 */
using Core;
using Core2;
using App.Strings;
using Game;
using NumberWords;

namespace Exercises2
{
    internal class DifferencePuzzle : CoreGridSelector, ICounter
    {
        public DifferencePuzzle()
        {
            category = StringTable.ArithmeticCategory();
            leafName = StringTable.DifferenceName();
            range = new AdaptiveLevel(maximum, minimum);
        }

        public override void SetValue(int p)
        {
            switch (p)
            {
                case 0:
                    SetModel(CreateEasy());
                    return;
                case 1:
                    SetModel(CreateMedium());
                    return;
                default:
                    SetModel(CreateHard());
                    return;
            }
        }

        private QuizContent CreateEasy()
        {
            // Number of answers including the correct one, drawn with Next(3, 5).
            var i = RandomUtil.GetRandom().Next(3, 5);
            var arr = new[] {10, -10, 20, -20, 30, -30};
            bool flag;
            bool flag2;
            int num;
            int num2;
            do
            {
                // Both easy operands are multiples of 10; the first is a single digit times 10.
                num = RandomUtil.GetRandom().Next(1, 10)*10;
                num2 = (int) RandomUtil.RandomNumberOfLength(2)*10;
                // The out flag is true when TryPick chose addition; it is passed to FillAnswers so
                // the shown operation is the one that was checked.
                flag2 = TryPick(num, num2, arr, out flag);
            } while (!flag2);

            var quiz = new QuizContent();
            FillAnswers(quiz, i, num, num2, arr, flag);
            return quiz;
        }

        private QuizContent CreateMedium()
        {
            var i = RandomUtil.GetRandom().Next(3, 6);
            var arr = new[] {10, -10, 20, -20, 30, -30};
            bool item;
            bool flag3;
            int num;
            int num2;
            do
            {
                num2 = (int) RandomUtil.RandomNumberOfLength(2)*10;
                num = (int) RandomUtil.RandomNumberOfLength(2)*10;
                flag3 = TryPick(num2, num, arr, out item);
            } while (!flag3);

            var quiz = new QuizContent();
            FillAnswers(quiz, i, num2, num, arr, item);
            return quiz;
        }

        private QuizContent CreateHard()
        {
            // Besides the tens, hard offsets add near misses of 1 to 3.
            var array = new[] {10, -10, 1, -1, 2, -2, 3, -3, 20, -20, 30, -30};
            bool swap;
            bool valid;
            int first;
            int second;
            // Repeats until TryPick accepts, the operands differ, and neither HasCarry (for
            // addition) nor HasLowerDigit (for subtraction) reports true for the pair.
            do
            {
                first = (int) RandomUtil.RandomNumberOfLength(3);
                second = (int) RandomUtil.RandomNumberOfLength(3);
                valid = TryPick(first, second, array, out swap);
                // For subtraction the larger operand is moved first before the digit checks, so
                // they see the pair in the order FillAnswers will show it.
                if (!swap && first < second)
                {
                    RandomUtil.Swap(ref first, ref second);
                }
            } while (!valid || first == second || swap && RandomUtil.HasCarry(first, second) ||
                     !swap && RandomUtil.HasLowerDigit(first, second));

            var quiz = new QuizContent();
            FillAnswers(quiz, 5, first, second, array, swap);
            return quiz;
        }

        /// <summary>
        /// Chooses addition or subtraction at random and returns that choice in add. It returns
        /// true only if the result and every result-plus-offset fit: for 40 and 70, adding gives
        /// 110 and all of ±10, ±20 and ±30 pass, while subtracting gives 30, and 30 - 30 = 0 fails.
        /// </summary>
        private bool TryPick(int first, int second, int[] offsets, out bool add)
        {
            add = RandomUtil.NextBool();
            bool result;
            if (add)
            {
                var num = first + second;
                // A sum must be below 1000 before the offsets are tried; a difference must be
                // positive, so equal operands always fail.
                result = num < 1000;
                foreach (var num2 in offsets)
                {
                    if (num + num2 <= 1000 && num + num2 > 0)
                    {
                        continue;
                    }
                    result = false;
                    break;
                }
            }
            else
            {
                // Uses the absolute difference, so operand order does not matter at this point.
                var num = System.Math.Max(first, second) - System.Math.Min(first, second);
                result = num > 0;
                foreach (var num2 in offsets)
                {
                    if (num + num2 <= 1000 && num + num2 > 0)
                    {
                        continue;
                    }
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// swap carries TryPick's add flag: true shows num plus num2 through FormatGreaterThan, and
        /// false shows num minus num2 through FormatLessThan after the larger operand is put first.
        /// </summary>
        private void FillAnswers(QuizContent quiz, int count, int num, int num2, int[] arr, bool swap)
        {
            if (!swap && num < num2)
            {
                RandomUtil.Swap(ref num, ref num2);
            }
            var num3 = swap ? num + num2 : num - num2;
            if (swap)
            {
                ((ContentItem) quiz).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(num, num2));
            }
            else
            {
                ((ContentItem) quiz).Content(ExpressionFormatter.GetInstance().FormatLessThan(num, num2));
            }
            // Clears any answers already in the quiz so that only this question's choices remain.
            quiz.Content().Clear();
            quiz.Content().Add(new Answer(num3.ToString(), true));
            // The offsets are shuffled in place and the first count - 1 are used; j < arr.Length
            // caps the distractors at the number of offsets. Since the offsets are distinct and
            // nonzero, no distractor repeats another or the answer.
            RandomUtil.Shuffle(arr);
            for (var j = 0; j < count - 1 && j < arr.Length; j++)
            {
                var content = num3 + arr[j];
                quiz.Content().Add(new Answer(content.ToString(), false));
            }
            // Shuffles the answers so the correct one, added first, is not always in first place.
            RandomUtil.Shuffle(quiz.Content());
        }
    }
}
