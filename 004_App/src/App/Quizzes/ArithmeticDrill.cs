/*
 * Builds multiple-choice addition and subtraction questions within 100 at three levels. SetValue
 * maps the level index to produce, produce1 or produce2 and passes that method to
 * RandomUtil.RetryWhile, together with a test against the recent question texts in queueList. It
 * then stores the result as the model and records its text. Each producer redraws its operands
 * until the sum is at most 100 and HasCarry is false, or the difference is not negative and
 * HasLowerDigit is false. It then formats the content and hands FillOptions the answer and a
 * generator of nearby wrong answers.
 */
using Game;
using System;
using Core;
using Core2;
using NumberWords;
using App.Strings;

namespace App.Quizzes
{

    internal class ArithmeticDrill : CoreGridSelector, ICounter
    {
        /// <summary>
        /// Texts of recent questions, created with a size of 5. SetValue checks each new question
        /// against it and adds each accepted one.
        /// </summary>
        private BoundedList<string> queueList;

        public ArithmeticDrill()
        {
            category = StringTable.xN();
            leafName = StringTable.xn();
            queueList = new BoundedList<string>(5);
            range = new AdaptiveLevel(HighestLevel(), InitialLevel());
        }

        public override void SetValue(int currentIndex)
        {
            Func<QuizContent> method;

            // Index 0 selects produce, 1 selects produce1, and any other value, including a
            // negative one, selects produce2.
            if (currentIndex == 0)
            {
                method = produce;
            }
            else
            {
                if (currentIndex == 1)
                {
                    method = produce1;
                }
                else
                {
                    method = produce2;
                }
            }

            // The predicate casts each candidate to ContentItem and returns true when its text is
            // already in queueList, which marks it as a repeat.
            base.SetModel(RandomUtil.RetryWhile<QuizContent>(method, (e) => queueList.Contains(((ContentItem)e).Content()), 20));
            // The text is recorded only after SetModel and is read back from the stored model, so
            // the next call sees this question as recent.
            queueList.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent produce()
        {
            // Anonymous types are immutable, so each step below builds a new instance. Every
            // rebuild must keep the same property names, order and types, or the reassignment will
            // not compile. baseNum is a multiple of ten from 10 to 90.
            var tempData = new
            {
                baseNum = RandomUtil.GetRandom().Next(1, 10) * 10,
                num = 0,
                valueCount = 0
            };

            var result = new QuizContent();

            if (RandomUtil.NextBool())
            {
                // Addition: num is redrawn from 1 to 100 until it is not a multiple of ten, the
                // sum is at most 100 and HasCarry is false. For example, 30 and 47 give 77.
                do
                {
                    tempData = new
                    {
                        baseNum = tempData.baseNum,
                        num = RandomUtil.GetRandom().Next(1, 101),
                        valueCount = default(int)
                    };
                    tempData = new
                    {
                        baseNum = tempData.baseNum,
                        num = tempData.num,
                        valueCount = tempData.baseNum + tempData.num
                    };
                }
                while (tempData.valueCount > 100
                    || tempData.num % 10 == 0
                    || RandomUtil.HasCarry(tempData.baseNum, tempData.num));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(tempData.baseNum, tempData.num));
            }
            else
            {
                // Subtraction: num is redrawn until num minus baseNum is not negative, num is not
                // a multiple of ten and HasLowerDigit is false. For example, 58 and 20 give 38.
                do
                {
                    tempData = new
                    {
                        baseNum = tempData.baseNum,
                        num = RandomUtil.GetRandom().Next(1, 101),
                        valueCount = default(int)
                    };
                    tempData = new
                    {
                        baseNum = tempData.baseNum,
                        num = tempData.num,
                        valueCount = tempData.num - tempData.baseNum
                    };
                }
                while (tempData.valueCount < 0
                    || tempData.num % 10 == 0
                    || RandomUtil.HasLowerDigit(tempData.num, tempData.baseNum));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatLessThan(tempData.num, tempData.baseNum));
            }

            // The lambda reads tempData after the loops, so every wrong option is drawn around the
            // final answer. An offset from -10 to 10 is added, and the value is kept within 0 to
            // 100 and must differ from both operands and the answer. An answer of 77 yields
            // candidates from 67 to 87.
            RandomUtil.FillOptions(result, 4, 5, tempData.valueCount, (n) =>
            {
                int randomNum;

                do
                {
                    randomNum = tempData.valueCount + RandomUtil.GetRandom().Next(-10, 11);
                }
                while (randomNum < 0

                    || randomNum > 100
                    || randomNum == tempData.baseNum
                    || randomNum == tempData.num
                    || randomNum == tempData.valueCount);

                return randomNum;
            });

            return result;
        }

        private QuizContent produce1()
        {
            // num is a two-digit value from 10 to 99 and baseNum a single digit from 1 to 9. Both
            // are redrawn together on each pass.
            var tempData = new
            {
                num = 0,
                baseNum = 0,
                valueCount = 0
            };

            var result = new QuizContent();

            if (RandomUtil.NextBool())
            {
                // Example sum: 43 and 5 give 48. Any pair whose num is a multiple of ten, such as
                // 40, is always redrawn.
                do
                {
                    tempData = new
                    {
                        num = RandomUtil.GetRandom().Next(10, 100),
                        baseNum = RandomUtil.GetRandom().Next(1, 10),
                        valueCount = default(int)
                    };

                    tempData = new
                    {
                        num = tempData.num,
                        baseNum = tempData.baseNum,
                        valueCount = tempData.num + tempData.baseNum
                    };
                }
                while (tempData.valueCount > 100
                    || tempData.num % 10 == 0
                    || RandomUtil.HasCarry(tempData.num, tempData.baseNum));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(tempData.num, tempData.baseNum));
            }
            else
            {
                // Example difference: 47 and 3 give 44. The pair must also have HasLowerDigit
                // return false.
                do
                {
                    tempData = new
                    {
                        num = RandomUtil.GetRandom().Next(10, 100),
                        baseNum = RandomUtil.GetRandom().Next(1, 10),
                        valueCount = default(int)
                    };

                    tempData = new
                    {
                        num = tempData.num,
                        baseNum = tempData.baseNum,
                        valueCount = tempData.num - tempData.baseNum
                    };
                }
                while (tempData.valueCount < 0
                    || tempData.num % 10 == 0
                    || RandomUtil.HasLowerDigit(tempData.num, tempData.baseNum));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatLessThan(tempData.num, tempData.baseNum));
            }
            // Wrong options here are kept from 10 to 100, a higher floor than in produce. They
            // otherwise follow the same loop of adding an offset and excluding matches.
            RandomUtil.FillOptions(result, 5, 5, tempData.valueCount, (n) =>
            {
                int randomNum;

                do
                {
                    randomNum = tempData.valueCount + RandomUtil.GetRandom().Next(-10, 11);
                }
                while (randomNum < 10
                    || randomNum > 100
                    || randomNum == tempData.num
                    || randomNum == tempData.baseNum
                    || randomNum == tempData.valueCount);

                return randomNum;
            });

            return result;
        }

        private QuizContent produce2()
        {
            // num1 and num are both two-digit values that may not be multiples of ten. For
            // example, 23 and 45 give the sum 68.
            var tempData = new
            {
                num1 = 0,
                num = 0,
                valueCount = 0
            };

            var result = new QuizContent();

            if (RandomUtil.NextBool())
            {
                do
                {
                    tempData = new
                    {
                        num1 = RandomUtil.GetRandom().Next(10, 100),
                        num = RandomUtil.GetRandom().Next(10, 100),
                        valueCount = default(int)
                    };

                    tempData = new
                    {
                        num1 = tempData.num1,
                        num = tempData.num,
                        valueCount = tempData.num1 + tempData.num
                    };
                }
                while (tempData.valueCount > 100
                    || tempData.num1 % 10 == 0
                    || tempData.num % 10 == 0
                    || RandomUtil.HasCarry(tempData.num1, tempData.num));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatGreaterThan(tempData.num1, tempData.num));
            }
            else
            {
                do
                {
                    // num1 starts at 11 and num is drawn from 10 up to num1 minus 1, so num is
                    // always below num1 and the difference is positive. For example, 57 and 23
                    // give 34.
                    tempData = new
                    {
                        num1 = RandomUtil.GetRandom().Next(11, 100),
                        num = default(int),
                        valueCount = default(int)
                    };

                    tempData = new
                    {
                        num1 = tempData.num1,
                        num = RandomUtil.GetRandom().Next(10, tempData.num1),
                        valueCount = default(int)
                    };

                    tempData = new
                    {
                        num1 = tempData.num1,
                        num = tempData.num,
                        valueCount = tempData.num1 - tempData.num
                    };
                }
                while (tempData.valueCount < 0
                    || tempData.num1 % 10 == 0
                    || tempData.num % 10 == 0
                    || RandomUtil.HasLowerDigit(tempData.num1, tempData.num));

                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatLessThan(tempData.num1, tempData.num));
            }

            RandomUtil.FillOptions(result, 5, 5, tempData.valueCount, (n) =>
            {
                int randomNum;
                do
                {
                    // Next(-5, 5) excludes its upper bound, so offsets run from -5 to 4. An answer
                    // of 34 yields candidates from 29 to 38.
                    randomNum = tempData.valueCount + RandomUtil.GetRandom().Next(-5, 5);//偏移量
                }
                while (randomNum < 0
                    || randomNum > 100
                    || randomNum == tempData.num1
                    || randomNum == tempData.num
                    || randomNum == tempData.valueCount);

                return randomNum;
            });

            return result;
        }
    }
}
