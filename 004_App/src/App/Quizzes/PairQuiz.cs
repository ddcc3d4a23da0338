/*
 * Shows two sums stacked with a box between them and asks whether the top one is greater than,
 * less than or equal to the bottom one. The three choices carry the mode values 0, 1 and 2.
 * CreateSettings stores the picked mode through Duration, then builds both sums to match it. Each
 * sum comes from one of three pair makers that split a total into two addends. All makers share
 * recentPairs, which holds the last ten pairs and steers new draws away from recent splits.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core2;
using NumberWords;

namespace App.Quizzes
{
    internal class PairQuiz : Game.ExerciseBase
    {
        private Func<int, int, NumberPair>[] pairMakers;
        private WeightedSelector modeSelector;
        private WeightedSelector makerSelector;
        private WeightedSelector spareSelector;
        /// <summary>
        /// Mode values serve as the values of the three choices and as the first argument passed to
        /// the pair makers, where PickTotal reads them.
        /// </summary>
        private int greaterMode;
        private int lessMode;
        private int equalMode;
        private List<NumberPair> recentPairs;

        public PairQuiz()
        {
            Category = Strings.StringTable.Text2452();
            Title2 = Strings.StringTable.Text2453();
            Pacer = new AdaptiveLevel(Stage, Tier);
            greaterMode = 0;
            lessMode = 1;
            equalMode = 2;
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.Text1176(), greaterMode));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.Text1177(), lessMode));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.Text1178(), equalMode));
            modeSelector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);
            recentPairs = new List<NumberPair>(10);
            // SmallAddendPair and TensPair each fill two of the five slots, and TwoDigitPair fills
            // one.
            pairMakers = new Func<int, int, NumberPair>[]
            {
                TwoDigitPair,
                SmallAddendPair,
                SmallAddendPair,
                TensPair,
                TensPair
            };
            makerSelector = new WeightedSelector(pairMakers.Length);
            spareSelector = new WeightedSelector(pairMakers.Length);
        }

        public override void SetValue(int roundChoice)
        {
            SetModel(CreateSettings());
            ((ChoiceGroup)this).SetMaximum(Game.ExerciseBase.Model(roundChoice));
            ((Stopwatch<TweenSettings>)this).Model().Scale(ComputeWeight(roundChoice));
        }

        private void Remember(NumberPair pair)
        {
            // Capacity stays at 10 because only this method adds entries, and it removes the
            // oldest one first when the list is full.
            if (recentPairs.Count == recentPairs.Capacity)
            {
                recentPairs.RemoveAt(0);
            }
            recentPairs.Add(pair);
        }

        private TweenSettings CreateSettings()
        {
            TweenSettings settings = new TweenSettings();
            settings.Ease(Deck.Next());
            settings.Delay(Pool.Pick());
            settings.Duration(modeSelector.Pick());
            int maker = makerSelector.Pick();
            spareSelector.Pick();
            // Both sums are built around total, which runs from 30 to 90; the less range in
            // PickTotal needs it above 20.
            int total = RandomUtil.GetRandom().Next(30, 91);
            NumberPair top;
            NumberPair bottom;
            // In greater mode the top sum equals total and the bottom one is drawn below it.
            // Example: total 50 gives a top summing to 50 and a bottom summing to 20 to 49. Less
            // mode swaps the two roles, and equal mode gives both sums the value total.
            if (settings.Duration() == greaterMode)
            {
                top = pairMakers[maker](equalMode, total);
                bottom = pairMakers[maker](lessMode, total);
            }
            else if (settings.Duration() == lessMode)
            {
                top = pairMakers[maker](lessMode, total);
                bottom = pairMakers[maker](equalMode, total);
            }
            else
            {
                top = pairMakers[maker](equalMode, total);
                bottom = pairMakers[maker](equalMode, total);
            }
            settings.Content(FormatPair(top.first, top.second, bottom.first, bottom.second));
            return settings;
        }

        /// <summary>
        /// Less returns 20 to total minus 1, greater returns total to 100, and any other mode
        /// returns total unchanged.
        /// </summary>
        private int PickTotal(int mode, int total)
        {
            if (mode == lessMode)
            {
                return RandomUtil.GetRandom().Next(20, total);
            }
            if (mode == greaterMode)
            {
                return RandomUtil.GetRandom().Next(total, 101);
            }
            return total;
        }

        /// <summary>
        /// The first addend is 1 to 9 and the second makes up the sum; the draw repeats while the
        /// pair is in recentPairs. Example: sum 47 with first 3 gives 3 + 44, which is recorded
        /// before its order may be swapped.
        /// </summary>
        private NumberPair SmallAddendPair(int mode, int total)
        {
            int sum = PickTotal(mode, total);
            NumberPair pair = default(NumberPair);
            do
            {
                pair.first = RandomUtil.GetRandom().Next(1, 10);
                pair.second = sum - pair.first;
            } while (recentPairs.Contains(pair));
            Remember(pair);
            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.first, ref pair.second);
            }
            return pair;
        }

        /// <summary>
        /// First addend runs from 10 to sum minus 1, with no carry allowed. With few carry-free
        /// splits and a full recent list, the oldest recent pairs are dropped until one fits.
        /// </summary>
        private NumberPair TwoDigitPair(int mode, int total)
        {
            int sum = PickTotal(mode, total);
            NumberPair pair = default(NumberPair);
            bool repeat;
            do
            {
                pair.first = RandomUtil.GetRandom().Next(10, sum);
                pair.second = sum - pair.first;
                // A split with a carry is rejected without touching recentPairs. Only a carry-free
                // split that is already listed drops the oldest entry before the next draw.
                // Example: sum 47 allows first addends from 10 to 46, with second addends from 37
                // down to 1.
                repeat = !RandomUtil.HasCarry(pair.first, pair.second) && recentPairs.Contains(pair);
                if (repeat)
                {
                    recentPairs.RemoveAt(0);
                }
            } while (repeat || RandomUtil.HasCarry(pair.first, pair.second));
            Remember(pair);
            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.first, ref pair.second);
            }
            return pair;
        }

        /// <summary>
        /// The first addend is a whole number of tens, from 10 up to the sum rounded down to tens,
        /// and the second makes up the sum. Example: sum 47 gives 10, 20, 30 or 40 paired with 37,
        /// 27, 17 or 7, and sum 50 allows 50 + 0. Repeats and carries are handled as in
        /// TwoDigitPair.
        /// </summary>
        private NumberPair TensPair(int mode, int total)
        {
            int sum = PickTotal(mode, total);
            int tens = sum / 10;
            NumberPair pair = default(NumberPair);
            bool repeat;
            do
            {
                pair.first = RandomUtil.GetRandom().Next(1, tens + 1) * 10;
                pair.second = sum - pair.first;
                repeat = !RandomUtil.HasCarry(pair.first, pair.second) && recentPairs.Contains(pair);
                if (repeat)
                {
                    recentPairs.RemoveAt(0);
                }
            } while (repeat || RandomUtil.HasCarry(pair.first, pair.second));
            Remember(pair);
            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap(ref pair.first, ref pair.second);
            }
            return pair;
        }

        [MethodMarker]
        protected string FormatPair(int topFirst, int topSecond, int bottomFirst, int bottomSecond)
        {
            string top = topFirst + "+" + topSecond;
            string bottom = bottomFirst + "+" + bottomSecond;
            // Example: a top line of 23+24 has 5 characters, so the box follows ceil(2.5) + 1 = 4
            // spaces.
            int indent = (int)Math.Ceiling(Math.Max(top.Length, bottom.Length) / 2d) + 1;
            string middle = new string(' ', indent) + '▢';
            return top + "\n" + middle + "\n" + bottom;
        }

        private struct NumberPair
        {
            public int first;
            public int second;

            public override bool Equals(object obj)
            {
                if (!(obj is NumberPair))
                {
                    return false;
                }
                NumberPair other = (NumberPair)obj;
                // Pairs match regardless of order, so 3 + 44 equals 44 + 3 in
                // recentPairs.Contains, and the random swap after Remember does not get past the
                // repeat checks.
                return first == other.first && second == other.second || first == other.second && second == other.first;
            }

            public override int GetHashCode()
            {
                return (31 * 17 + first) * 17 + second;
            }

            public override string ToString()
            {
                return string.Format(StringTable.Text1241(), first, second);
            }
        }
    }
}
