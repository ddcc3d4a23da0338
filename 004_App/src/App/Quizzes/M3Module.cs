/*
 * Holds three drills. DigitOptionDrill shows a number in words, using the INumericLabel from
 * CreateNamer, and offers four or five answers: the correct one plus distractors built from its
 * digits or its decade. ComparisonDrill builds small addition and subtraction questions within 10,
 * and RetryWhile rejects texts in its recent list. PatternDrill hides one element of a generated
 * sequence and keeps the previous sequence per level so the next one differs. ComparisonDrill and
 * PatternDrill map index 0, 1 and anything else to produce, produce1 and produce2, while
 * DigitOptionDrill sends unlisted indexes to its first range.
 */
using Core;
using Core2;
using Game;
using System;
using NumberWords;
using Quiz;
using App.Strings;
using System.Collections.Generic;
using NumberToWords = Quiz.NumberToWords;

namespace App.Quizzes
{
    internal class DigitOptionDrill : CoreGridSelector, ICounter
    {
        private readonly BoundedList<string> recentQuestions;

        /// <summary>
        /// Turns the key into the question text. It comes from CreateNamer, which is virtual and
        /// called in this constructor, so an override runs before a subclass's own constructor
        /// body.
        /// </summary>
        private readonly INumericLabel ccManager;

        public DigitOptionDrill()
        {
            category = StringTable.xU();
            leafName = StringTable.xu();
            recentQuestions = new BoundedList<string>(5);
            range = new AdaptiveLevel(maximum, minimum);
            ccManager = CreateNamer();
        }

        public override void SetValue(int currentIndex)
        {
            var data = new QuizContent();

            // The level ranges are half-open. Index 0 and any unlisted index use 1 to 9, index 1
            // uses 10 to 19, and index 2 uses 20 to 99.
            switch (currentIndex)
            {
                case 0:
                default:
                    fillQuestion(data, 1, 10);
                    break;
                case 1:
                    fillQuestion(data, 10, 20);
                    break;
                case 2:
                    fillQuestion(data, 20, 100);
                    break;
            }

            this.SetModel(data);
        }


        private void fillQuestion(QuizContent data, int minNum, int maxNum)
        {
            // The key lies in [minNum, maxNum), the same bounds that most options below are
            // checked against.
            int key = RandomUtil.GetRandom().Next(minNum, maxNum);

            string resultStr = ccManager.Format(key);

            ((ContentItem)data).Content(this.Model(resultStr));

            // The correct answer goes in first, and the shuffle at the end moves it.
            data.Content().Add(new Answer(key.ToString(), true));

            // ToDigits puts the leading digit first: digits[0] is the tens digit and digits[1] the
            // ones digit, e.g. 47 gives 4 and 7.
            int[] digits = RandomUtil.ToDigits((long)key);
            // sumCount, 4 or 5, is the total number of answers, including the correct one.
            int sumCount = RandomUtil.GetRandom().Next(4, 6);

            // usedValues holds the key and every added distractor, so it is used to reject
            // duplicates and the key itself.
            List<int> usedValues = new List<int>(sumCount);

            usedValues.Add(key);

            // Wrong options built from a digit, such as 14 for 40, or for 13 the value 30.
            if (key > 20 && key % 10 == 0)
            {
                int num = 10 + digits[0];

                usedValues.Add(num);

                data.Content().Add(new Answer(num.ToString(), false));
            }
            else if (key > 10 && key < 20)
            {

                int num = (digits[1]) * 10;

                usedValues.Add(num);

                data.Content().Add(new Answer(num.ToString(), false));
            }

            if (key >= 20)
            {
                // Candidates built from the digits, e.g. 47 gives 17, 74 and 40. A candidate is
                // added only when it is in range, new and not the key.
                int[] digitCandidates = new int[] { 10 + digits[1], (digits[1]) * 10 + digits[0], (digits[0]) * 10 };

                RandomUtil.Shuffle<int>(digitCandidates);

                // The loop stops once sumCount values are used, so some shuffled candidates may be
                // skipped.
                for (int i = 0; i < digitCandidates.Length; i++)
                {
                    if (usedValues.Count == sumCount) { break; }
                    if (digitCandidates[i] >= minNum && digitCandidates[i] < maxNum && digitCandidates[i] != key && !usedValues.Contains(digitCandidates[i]))
                    {
                        usedValues.Add(digitCandidates[i]);

                        data.Content().Add(new Answer(digitCandidates[i].ToString(), false));
                    }
                }
            }
            // Fills the remaining slots with random values until the answer count reaches
            // sumCount. The loop ends because each level has more in-range values than it needs: 1
            // to 9 gives nine, and each decade gives ten.
            while (true)
            {
                if (sumCount - data.Content().Count <= 0) { break; }

                int randomNum;

                if (key >= 10 && maxNum > 10)
                {
                    int onesDigit = RandomUtil.GetRandom().Next(0, 10);//0-9
                    // Keeps distractors near the key, with the same leading digit picked by
                    // digits[0].
                    randomNum = digits[0] * 10 + onesDigit;
                }
                else
                { randomNum = RandomUtil.GetRandom().Next(0, 10); }

                // A draw that is out of range or already used is discarded, and the loop draws
                // again.
                if (randomNum >= minNum && randomNum < maxNum && !usedValues.Contains(randomNum))
                {
                    usedValues.Add(randomNum);

                    data.Content().Add(new Answer(randomNum.ToString(), false));
                }
            }

            RandomUtil.Shuffle<Answer>(data.Content());
        }
        /// <summary>
        /// NumberToWords resolves to Quiz.NumberToWords through the alias in the using list.
        /// </summary>
        [MethodMarker]
        protected virtual INumericLabel CreateNamer()
        {
            return new NumberToWords();
        }
        /// <summary>
        /// Wraps the named number in template Mb. The method is virtual, so a subclass can change
        /// the question wording.
        /// </summary>
        [MethodMarker]
        protected virtual string Model(string text)
        {
            return string.Format(StringTable.Mb(), text);
        }
    }
    internal class ComparisonDrill : CoreBalloonSelector, ICounter
    {
        /// <summary>
        /// Recent question texts, created with a size of 5. validate checks them, and SetValue adds
        /// to them after each SetModel.
        /// </summary>
        private BoundedList<string> queueList;

        public ComparisonDrill()
        {
            category = StringTable.xV();
            leafName = StringTable.xv();
            queueList = new BoundedList<string>(5);
            range = new AdaptiveLevel(HighestLevel(), InitialLevel());
        }

        public override void SetValue(int currentIndex)
        {
            Func<QuizContent> method;
            if (currentIndex == 0)
            {
                method = produce;
            }
            else if (currentIndex == 1)
            {
                method = produce1;
            }
            else
            {
                method = produce2;
            }

            base.SetModel(RandomUtil.RetryWhile<QuizContent>(method, validate, 20));

            queueList.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }


        private QuizContent produce()
        {
            bool isAddition = RandomUtil.NextBool();
            int num;
            int num1;
            int num3;

            if (isAddition)
            {
                // Addition: one operand is 1 to 10 and the other is equal or one larger. Both stay
                // below 10 and sum to at most 10; for example, 4 and 5 give 9.
                do
                {
                    if (RandomUtil.NextBool())
                    {
                        num1 = RandomUtil.GetRandom().Next(1, 11);
                        num = num1 + RandomUtil.GetRandom().Next(0, 2);
                    }
                    else
                    {
                        num = RandomUtil.GetRandom().Next(1, 11);
                        num1 = num + RandomUtil.GetRandom().Next(0, 2);
                    }
                    num3 = num + num1;
                } while (num3 > 10 || num >= 10 || num1 >= 10);
            }
            else
            {
                // Subtraction: num equals num1 or is one larger, and stays below 10, so the
                // difference is 0 or 1. For example, 7 minus 6 gives 1.
                do
                {
                    num1 = RandomUtil.GetRandom().Next(1, 11);
                    num = num1 + RandomUtil.GetRandom().Next(0, 2);
                    num3 = num - num1;
                } while (num3 < 0 || num >= 10);
            }
            QuizContent result = new QuizContent();
            if (isAddition)
            {
                // Both operands pass by ref to SwapIfGreater before formatting. The option lambda
                // reads them afterwards, but it only tests them for equality, so their order does
                // not matter there.
                RandomUtil.SwapIfGreater(ref num, ref num1);
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatSpaced(num, num1));
            }
            else
            {
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatSpacedAlt(num, num1));
            }

            // Wrong options come from 0 to 10 and skip the answer and both operands, and also skip
            // 0 for addition. For 4 + 5 = 9 that leaves 1, 2, 3, 6, 7, 8 and 10.
            RandomUtil.FillOptions(result, 3, 3, num3, (n) =>
            {
                int option;
                do
                {
                    option = RandomUtil.GetRandom().Next(0, 11);
                }
                while (option == num3 || option == num || option == num1 || isAddition && option == 0);

                return option;
            });

            return result;
        }

        private QuizContent produce1()
        {
            bool isAddition = RandomUtil.NextBool();
            int num;
            int num1;
            int num3;

            // Each operand is 1 to 10, and the pair is redrawn until the sum is at most 10 or the
            // difference is not negative; for example, 8 minus 3 gives 5.
            if (isAddition)
            {
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 11);
                    num1 = RandomUtil.GetRandom().Next(1, 11);
                    num3 = num + num1;
                } while (num3 > 10);
            }
            else
            {
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 11);
                    num1 = RandomUtil.GetRandom().Next(1, 11);
                    num3 = num - num1;
                } while (num3 < 0);
            }
            QuizContent result = new QuizContent();
            if (isAddition)
            {
                RandomUtil.SwapIfGreater(ref num, ref num1);
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatSpaced(num, num1));
            }
            else
            {
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatSpacedAlt(num, num1));
            }

            RandomUtil.FillOptions(result, 3, 3, num3, (n) =>
            {
                int option;
                do
                {
                    option = RandomUtil.GetRandom().Next(0, 11);
                }
                while (option == num3 || option == num || option == num1 || isAddition && option == 0);

                return option;
            });
            return result;
        }
        private QuizContent produce2()
        {
            bool isAddition = RandomUtil.NextBool();
            int num;
            int num1;
            int num3;

            if (isAddition)
            {
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 11);
                    num1 = RandomUtil.GetRandom().Next(1, 11);
                    num3 = num + num1;
                } while (num3 > 10);
            }
            else
            {
                do
                {
                    num = RandomUtil.GetRandom().Next(1, 11);
                    num1 = RandomUtil.GetRandom().Next(1, 11);
                    num3 = num - num1;
                } while (num3 < 0);
            }

            QuizContent result = new QuizContent();

            // The draws match produce1; only the formatter methods differ, FormatReversed and
            // FormatReversedAlt.
            if (isAddition)
            {
                RandomUtil.SwapIfGreater(ref num, ref num1);
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatReversed(num, num1));
            }
            else
            {
                ((ContentItem)result).Content(ExpressionFormatter.GetInstance().FormatReversedAlt(num, num1));
            }

            RandomUtil.FillOptions(result, 3, 3, num3, (n) =>
            {
                int option;
                do
                {
                    option = RandomUtil.GetRandom().Next(0, 11);
                }
                while (option == num3 || option == num || option == num1 || isAddition && option == 0);

                return option;
            });
            return result;
        }

        /// <summary>
        /// Returns true for a text already among the recent ones; SetValue passes this to
        /// RetryWhile as the repeat test.
        /// </summary>
        private bool validate(QuizContent item)
        {
            return queueList.Contains(((ContentItem)item).Content());
        }
    }

    internal class PatternDrill : CoreBalloonSelector, ICounter
    {
        /// <summary>
        /// The previous sequence per level, with slots 0, 1 and 2 for produce, produce1 and
        /// produce2. Each level only avoids repeating its own last sequence, and the slots start
        /// null.
        /// </summary>
        private int[][] lastSequences;

        public PatternDrill()
        {
            category = StringTable.xT();
            leafName = StringTable.xt();
            range = new AdaptiveLevel(maximum, minimum);
            lastSequences = new int[3][];
        }

        public override void SetValue(int currentIndex)
        {
            if (currentIndex == 0)
            {
                this.SetModel(produce());
                return;
            }
            if (currentIndex == 1)
            {
                this.SetModel(produce1());
                return;
            }
            this.SetModel(produce2());
        }

        private QuizContent produce()
        {
            QuizContent result = new QuizContent();
            int[] sequence;
            do
            {
                sequence = RandomUtil.RandomSequence(0, 10, 4, 6, 1, true);
            } while (RandomUtil.ArraysEqual<int>(lastSequences[0], sequence));
            lastSequences[0] = sequence;
            // The hidden position is drawn uniformly over the sequence, and the value there
            // becomes the correct answer.
            int hiddenIndex = RandomUtil.GetRandom().Next(0, sequence.Length);
            int answer = sequence[hiddenIndex];
            ((ContentItem)result).Content(RandomUtil.SequenceToString(sequence, hiddenIndex, StringTable.lo(), StringTable.Gk()));
            // This lambda draws wrong options from 0 to 10. produce1 draws from 2 to 10 and
            // produce2 from 2 to 20.
            RandomUtil.FillOptions(result, 3, 3, answer, (n) => RandomUtil.GetRandom().Next(0, 11));
            return result;
        }

        private QuizContent produce1()
        {
            QuizContent result = new QuizContent();
            int[] sequence;
            do
            {
                sequence = RandomUtil.RandomSequence(2, 10, 3, 5, 1, true);
            } while (RandomUtil.ArraysEqual<int>(lastSequences[1], sequence));
            lastSequences[1] = sequence;
            int hiddenIndex = RandomUtil.GetRandom().Next(0, sequence.Length);
            int answer = sequence[hiddenIndex];
            ((ContentItem)result).Content(RandomUtil.SequenceToString(sequence, hiddenIndex, StringTable.lo(), StringTable.Gk()));
            RandomUtil.FillOptions(result, 3, 3, answer, (n) => RandomUtil.GetRandom().Next(2, 11));
            return result;
        }

        private QuizContent produce2()
        {
            QuizContent result = new QuizContent();
            bool ascending;
            int[] sequence;
            do
            {
                // The direction is redrawn on each attempt, so this is the only level that passes
                // a random ascending flag; the others pass true.
                ascending = RandomUtil.NextBool();
                sequence = RandomUtil.RandomSequence(2, 20, 4, 6, 1, ascending);
            } while (RandomUtil.ArraysEqual<int>(lastSequences[2], sequence));
            lastSequences[2] = sequence;
            int hiddenIndex = RandomUtil.GetRandom().Next(0, sequence.Length);
            int answer = sequence[hiddenIndex];
            ((ContentItem)result).Content(RandomUtil.SequenceToString(sequence, hiddenIndex, StringTable.lo(), StringTable.Gk()));
            RandomUtil.FillOptions(result, 3, 3, answer, (n) => RandomUtil.GetRandom().Next(2, 21));
            return result;
        }
    }


}
