/*
 * Builds timed fill-in addition and subtraction questions within 100. SetValue picks a long,
 * medium or short limit from the level index. It then takes a Placement from produceFunc through
 * RetryWhile, which rejects null items and texts already in queueList, and records the accepted
 * text. produce draws the operands and sets a wide layout for sums and a stacked one for
 * differences. It then formats both operands and the result with the blank symbol.
 */
using Core2;
using Game;
using System;
using Core;
using NumberWords;
using App.Strings;

namespace App.Quizzes
{
    internal class SumDifferenceDrill : TimedExerciseBase
    {
        private BoundedList<string> queueList;

        public SumDifferenceDrill()
        {
            Category = StringTable.xO();
            Title4 = StringTable.xo();
            Pacer = new AdaptiveLevel(HighestLevel(), InitialLevel());
            queueList = new BoundedList<string>(5);

            // The plus and minus symbols are handed to the base as Hint and Explanation.
            Hint = ExpressionFormatter.GetInstance().plusSymbol;
            Explanation = ExpressionFormatter.GetInstance().minusSymbol;
        }

        public override void SetValue(int currentIndex)
        {
            if (currentIndex == 0)
            {
                ((Question)this).Model(Question.LongLimit);
            }
            else if (currentIndex == 1)
            {
                ((Question)this).Model(Question.MediumLimit);
            }
            else
            {
                ((Question)this).Model(Question.ShortLimit);
            }
            base.SetModel(RandomUtil.RetryWhile<Placement>(produceFunc, validate, 20));

            queueList.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }


        private Placement produce()
        {
            var result = new Placement();

            var tempData = new
            {
                baseNum = 0,
                num2 = 0,
                num = 0
            };

            if (RandomUtil.NextBool())
            {
                do
                {
                    // Addition: both operands are 1 to 99, with a sum of at most 100 and HasCarry
                    // false; for example, 34 and 25 give 59.
                    tempData = new
                    {
                        baseNum = RandomUtil.GetRandom().Next(1, 100),
                        num2 = RandomUtil.GetRandom().Next(1, 100),
                        num = default(int)
                    };
                    tempData = new { baseNum = tempData.baseNum, num2 = tempData.num2, num = tempData.baseNum + tempData.num2 };
                } while (tempData.num > 100 || RandomUtil.HasCarry(tempData.baseNum, tempData.num2));

                result.Position = Layout.Wide;
            }
            else
            {
                do
                {
                    // Subtraction: num2 is drawn below baseNum, so the difference is at least 1;
                    // for example, 64 and 21 give 43. HasLowerDigit must also be false.
                    tempData = new
                    {
                        baseNum = RandomUtil.GetRandom().Next(2, 100),
                        num2 = default(int),
                        num = default(int)
                    };
                    tempData = new { baseNum = tempData.baseNum, num2 = RandomUtil.GetRandom().Next(1, tempData.baseNum), num = default(int) };
                    tempData = new { baseNum = tempData.baseNum, num2 = tempData.num2, num = tempData.baseNum - tempData.num2 };
                } while (tempData.num < 0 || RandomUtil.HasLowerDigit(tempData.baseNum, tempData.num2));

                result.Position = Layout.Stacked;
            }
            result.Content(FormatQuestion(tempData.baseNum, tempData.num2, tempData.num));

            return result;
        }

        protected String FormatQuestion(int num, int num1, int num2)
        {
            return String.Format(StringTable.Ut(), num, num1, num2, ExpressionFormatter.GetInstance().blankSymbol);
        }

        /// <summary>
        /// Passes produce to the inherited Model. validate also rejects a null result, so a null
        /// counts the same as a repeat.
        /// </summary>
        private Placement produceFunc()
        {
            return Model(produce);
        }

        private bool validate(Placement item)
        {
            return item == null || queueList.Contains(((ContentItem)item).Content());
        }
    }
}
