/*
 * Holds two drills that split a target number into two or three addends. Each builds a fixed set
 * of targets at construction and shows one choice per target. On SetValue, the level index picks
 * produce, produce1 or produce2. A producer picks a target through a WeightedSelector and draws
 * parts that sum to it. It rejects splits found among the recent keys, records the new key and
 * formats the parts in random order. Both key structs compare all three fields for equality.
 */
using Core;
using Game;
using System;
using System.Collections.Generic;
using Core2;
using NumberWords;
using App.Strings;

namespace App.Quizzes
{
    internal class TripleSplitDrill : CoreNestedSelector, ICounter
    {
        /// <summary>
        /// Three patterns from ActionPicker. Slot i pairs with randomArr[i], and the chosen index
        /// carries the pattern into each question's Action.
        /// </summary>
        private readonly Pattern[] patternArray;

        /// <summary>
        /// Three distinct targets. initNumbers must fill them before the items are built from them.
        /// </summary>
        private int[] randomArr;

        private WeightedSelector typeSum;
        /// <summary>
        /// Recent splits, created with a size of 10. Every producer checks it before accepting a
        /// key and adds the key afterwards.
        /// </summary>
        private BoundedList<TripleSplitKey> recordEnumMathEquationD;
        public TripleSplitDrill()
        {
            category = StringTable.xS();
            leafName = StringTable.xs();
            patternArray = ActionPicker.PickPatterns(3);
            randomArr = new int[3];
            // initNumbers runs before the item loop below, which labels each item with
            // randomArr[i]. Swapping the order would leave every label at 0.
            initNumbers();
            typeSum = new WeightedSelector(3);
            range = new AdaptiveLevel(maximum, minimum);
            ((Stopwatch<ActionContent>)this).SetTargetCount(10);
            this.SetItems((IList<ActionItem>)new List<ActionItem>());

            for (int i = 0; i < 3; i++)
            {
                this.Items().Add(new ActionItem(this.randomArr[i].ToString(), this.patternArray[i]));
            }
            recordEnumMathEquationD = new BoundedList<TripleSplitKey>(10);
        }

        private void initNumbers()
        {
            // The first target is 40 to 100. The second lies within 10 of it, and only below it
            // when adding 10 would pass 100. For example, 95 allows 85 to 95, and the loop rejects
            // 95 itself.
            randomArr[0] = RandomUtil.GetRandom().Next(40, 101);

            int minBase, maxBase;

            if (randomArr[0] + 10 <= 100)
            {
                minBase = randomArr[0] - 10;
                maxBase = randomArr[0] + 10;
            }
            else
            {
                minBase = randomArr[0] - 10;
                maxBase = randomArr[0];
            }
            do
            {
                randomArr[1] = RandomUtil.GetRandom().Next(minBase, maxBase + 1);
            } while (randomArr[1] == randomArr[0]);

            // The third target is centered on the smaller or larger of the first two. With base 88
            // the range is 78 to 98, with base 35 it is 36 to 45, and with base 95 it is 85 to 95.
            int randomFirstOperator = RandomUtil.NextBool() ? Math.Min(randomArr[0], randomArr[1]) : Math.Max(randomArr[0], randomArr[1]);

            // When the base minus 10 is below 30, only values above the base are used, keeping
            // the third target away from small values.
            if (randomFirstOperator + 10 <= 100 && randomFirstOperator - 10 >= 30)
            {
                minBase = randomFirstOperator - 10;
                maxBase = randomFirstOperator + 10;
            }
            else if (randomFirstOperator + 10 <= 100)
            {
                minBase = randomFirstOperator + 1;
                maxBase = randomFirstOperator + 10;
            }
            else
            {
                minBase = randomFirstOperator - 10;
                maxBase = randomFirstOperator;
            }
            do
            {
                randomArr[2] = RandomUtil.GetRandom().Next(minBase, maxBase + 1);
            } while (randomArr[2] == randomArr[0] || randomArr[2] == randomArr[1]);

        }
        /// <summary>
        /// Index 0, 1 or anything else selects produce, produce1 or produce2. There is no
        /// RetryWhile here, because each producer handles repeats itself through the recent-key
        /// list.
        /// </summary>
        public override void SetValue(int currentIndex)
        {
            if (currentIndex == 0)
            {
                this.SetModel(produce());
            }
            else if (currentIndex == 1)
            {
                this.SetModel(produce1());
            }
            else
            {
                this.SetModel(produce2());
            }
        }

        private ActionContent produce()
        {
            var mathEquation = new ActionContent();

            int typeIndex = typeSum.Pick();
            mathEquation.Action(patternArray[typeIndex]);
            int numComparable = randomArr[typeIndex];

            // Third stays 0 in two-part splits, so these keys only equal other two-part keys with
            // the same First and Second.
            var tempData = default(TripleSplitKey);

            // First is 1 to 10 and Second is the rest; for example, target 57 and First 4 give 53.
            // The loop draws until it finds a key that is not in the recent list.
            do
            {
                tempData.First = RandomUtil.GetRandom().Next(1, 11);
                tempData.Second = numComparable - tempData.First;
            } while (recordEnumMathEquationD.Contains(tempData));
            recordEnumMathEquationD.Add(tempData);

            // The recorded key keeps First before Second, but the text may show them in either
            // order.
            if (RandomUtil.NextBool())
            { mathEquation.Content(FormatTwoPart(tempData.First, tempData.Second)); }
            else
            { mathEquation.Content(FormatTwoPart(tempData.Second, tempData.First)); }
            return mathEquation;
        }


        private ActionContent produce1()
        {
            var mathEquation = new ActionContent();

            int typeIndex = typeSum.Pick();
            mathEquation.Action(patternArray[typeIndex]);
            int numComparable = randomArr[typeIndex];

            var tempData = default(TripleSplitKey);

            while (true)
            {
                // RandomNumberOfLength(2) is cast to int. Only values below the target minus 10
                // are kept, so Second is more than 10; for example, target 72 and First 35 give
                // 37.
                tempData.First = (int)RandomUtil.RandomNumberOfLength(2);
                if (tempData.First < numComparable - 10)
                {
                    tempData.Second = numComparable - tempData.First;
                    if (!recordEnumMathEquationD.Contains(tempData))
                    {
                        break;
                    }
                }
            }
            recordEnumMathEquationD.Add(tempData);

            if (RandomUtil.NextBool())
            { mathEquation.Content(FormatTwoPart(tempData.First, tempData.Second)); }
            else
            { mathEquation.Content(FormatTwoPart(tempData.Second, tempData.First)); }

            return mathEquation;
        }
        private ActionContent produce2()
        {
            var mathEquation = new ActionContent();

            int typeIndex = typeSum.Pick();
            mathEquation.Action(patternArray[typeIndex]);
            int numComparable = randomArr[typeIndex];
            // tens is at least 3, because every target is at least 30.
            int tens = numComparable / 10;

            var tempData = default(TripleSplitKey);

            do
            {
                // upper is a multiple of ten from 20 to (tens - 1) * 10. First and Second split
                // it, and Third takes the rest, which is at least 10. For example, target 67,
                // upper 40 and First 23 give 17 and 27.
                int upper = RandomUtil.GetRandom().Next(2, tens) * 10;

                do
                {
                    // First is not a multiple of ten, so Second is not one either, since the two
                    // sum to a multiple of ten.
                    tempData.First = RandomUtil.GetRandom().Next(10, upper);
                } while (tempData.First % 10 == 0);
                tempData.Second = upper - tempData.First;
                tempData.Third = numComparable - (tempData.First + tempData.Second);

            } while (recordEnumMathEquationD.Contains(tempData));
            recordEnumMathEquationD.Add(tempData);

            int[] arr = new int[] { tempData.First, tempData.Second, tempData.Third };
            // The shuffle only changes the display order; the stored key keeps First, Second and
            // Third in place.
            RandomUtil.Shuffle<int>(arr);

            mathEquation.Content(FormatThreePart(arr[0], arr[1], arr[2]));

            return mathEquation;
        }

        protected string FormatTwoPart(int num, int num2)
        {
            return string.Format(StringTable.ve(), num, num2, ExpressionFormatter.GetInstance().plusSymbol);
        }
        [MethodMarker]
        protected string FormatThreePart(int num, int num2, int num3)
        {
            return string.Format(StringTable.wA(), num, num2, num3, ExpressionFormatter.GetInstance().plusSymbol);
        }

        /// <summary>
        /// Split key for the recent list. Equals compares all three fields, and GetHashCode mixes
        /// them with a factor of 17; for example, First 4, Second 53 and Third 0 hash to 154360.
        /// </summary>
        private struct TripleSplitKey
        {
            public int First;
            public int Second;
            public int Third;

            public override bool Equals(object obj)
            {
                if (!(obj is TripleSplitKey))
                {
                    return false;
                }
                TripleSplitKey other = (TripleSplitKey)obj;
                return First == other.First && Second == other.Second && Third == other.Third;
            }

            public override int GetHashCode()
            {
                return ((31 * 17 + First) * 17 + Second) * 17 + Third;
            }
        }
    }

    /// <summary>
    /// Splits one of five targets from 30 to 100 into parts, remembering the last ten splits.
    /// </summary>
    internal class SplitDrill : CoreBasketSelector, ICounter
    {
        /// <summary>
        /// Five targets from fillNumbers, also used as the choice labels, so a choice index and a
        /// target index refer to the same value.
        /// </summary>
        private int[] numbers;
        private WeightedSelector selector;
        /// <summary>
        /// Recent splits. remember keeps Count at 10 by dropping the oldest key, so Count never
        /// passes the initial capacity and Capacity stays at 10. Adding keys any other way would
        /// let the list grow and change that limit.
        /// </summary>
        private List<SplitKey> recentKeys;

        public SplitDrill()
        {
            category = StringTable.xq();
            leafName = StringTable.xR();
            // maximum and minimum are set before AdaptiveLevel is built from them.
            maximum = 2;
            minimum = 1;
            numbers = new int[5];
            fillNumbers();
            selector = new WeightedSelector(numbers.Length);
            range = new AdaptiveLevel(maximum, minimum);
            ((Stopwatch<ChoiceAnswer>)this).SetTargetCount(20);
            this.SetChoices((IList<Core.Choice>)new List<Core.Choice>(numbers.Length));
            for (int i = 0; i < numbers.Length; i++)
            {
                this.Choices().Add(new Core.Choice(numbers[i].ToString()));
            }
            recentKeys = new List<SplitKey>(10);
            base.SetCorrectIndex(7);
        }

        /// <summary>
        /// Draws five distinct targets within -20 to +19 of a center from 30 to 79, each kept
        /// between 30 and 100.
        /// </summary>
        private void fillNumbers()
        {
            int center = RandomUtil.GetRandom().Next(30, 80);
            int count = 0;
            // The loop always ends: even with center 30 the offsets reach 30 to 49, which gives
            // twenty valid values for five slots.
            while (count < numbers.Length)
            {
                int candidate = center + RandomUtil.GetRandom().Next(-20, 20);
                // A zeroed slot would match candidate 0, but candidates below 30 are rejected
                // anyway, so this check only catches repeats.
                if (Array.IndexOf(numbers, candidate) != -1 || candidate < 30 || candidate > 100)
                {
                    continue;
                }
                numbers[count] = candidate;
                count++;
            }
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

        private void remember(SplitKey key)
        {
            // Capacity is the window size. Once 10 keys are held, the oldest, at index 0, is
            // removed before the new one is added.
            if (recentKeys.Count == recentKeys.Capacity)
            {
                recentKeys.RemoveAt(0);
            }
            recentKeys.Add(key);
        }

        private ChoiceAnswer produce()
        {
            var result = new ChoiceAnswer();
            // The picked index is stored on the result and reused to read the target, which ties
            // the question to its choice.
            result.Index(selector.Pick());
            int total = numbers[result.Index()];

            var key = default(SplitKey);
            do
            {
                // First is 1 to 10 and Second is the rest; for example, total 45 and First 7 give
                // 38. A recent key is redrawn.
                key.First = RandomUtil.GetRandom().Next(1, 11);
                key.Second = total - key.First;
            } while (recentKeys.Contains(key));
            remember(key);

            if (RandomUtil.NextBool())
            {
                result.Content(FormatTwoPart(key.First, key.Second));
            }
            else
            {
                result.Content(FormatTwoPart(key.Second, key.First));
            }
            return result;
        }

        private ChoiceAnswer produce1()
        {
            var result = new ChoiceAnswer();
            result.Index(selector.Pick());
            int total = numbers[result.Index()];

            var key = default(SplitKey);
            do
            {
                // First runs from 10 to total minus 11, so Second is at least 11; for example,
                // total 45 and First 18 give 27. Targets of at least 30 keep this range non-empty.
                key.First = RandomUtil.GetRandom().Next(10, total - 10);
                key.Second = total - key.First;
            } while (recentKeys.Contains(key));
            remember(key);

            if (RandomUtil.NextBool())
            {
                result.Content(FormatTwoPart(key.First, key.Second));
            }
            else
            {
                result.Content(FormatTwoPart(key.Second, key.First));
            }
            return result;
        }

        private ChoiceAnswer produce2()
        {
            var result = new ChoiceAnswer();
            result.Index(selector.Pick());
            int total = numbers[result.Index()];
            // Example: total 53 gives tens 5, so upper runs from 20 to 40. Upper 30 and First 14
            // give Second 16 and Third 23.
            int tens = total / 10;

            var key = default(SplitKey);
            do
            {
                // Needs a total of at least 30, which fillNumbers ensures; below it the third
                // part can be 0.
                int upper = RandomUtil.GetRandom().Next(2, tens) * 10;
                do
                {
                    key.First = RandomUtil.GetRandom().Next(10, upper);
                } while (key.First % 10 == 0);
                key.Second = upper - key.First;
                key.Third = total - (key.First + key.Second);
            } while (recentKeys.Contains(key));
            remember(key);

            int[] parts = new int[] { key.First, key.Second, key.Third };
            RandomUtil.Shuffle<int>(parts);
            result.Content(FormatThreePart(parts[0], parts[1], parts[2]));
            return result;
        }

        protected string FormatTwoPart(int first, int second)
        {
            return string.Format(StringTable.Uq(), first, second, ExpressionFormatter.GetInstance().plusSymbol);
        }

        protected string FormatThreePart(int first, int second, int third)
        {
            return string.Format(StringTable.xr(), first, second, third, ExpressionFormatter.GetInstance().plusSymbol);
        }

        /// <summary>
        /// Same layout and hashing as TripleSplitKey. recentKeys.Contains compares keys through
        /// this Equals.
        /// </summary>
        private struct SplitKey
        {
            public int First;
            public int Second;
            public int Third;

            public override bool Equals(object obj)
            {
                if (!(obj is SplitKey))
                {
                    return false;
                }
                SplitKey other = (SplitKey)obj;
                return First == other.First && Second == other.Second && Third == other.Third;
            }

            public override int GetHashCode()
            {
                return ((31 * 17 + First) * 17 + Second) * 17 + Third;
            }
        }
    }
}
