/*
 * Builds questions whose answer is one of four totals. The constructor draws four distinct
 * multiples of 10 and registers each as an item bound to its own pattern. Each generator picks an
 * index with the selector, sets that pattern as the expected action, and lists numbers that add up
 * to totals[index]. Easy and medium split the total into two halves, split each half into two
 * parts and shuffle the four; hard draws four parts under digit rules and shows them in a fixed
 * format.
 */
using System.Linq;
using Core;
using Core2;
using App.Strings;
using NumberWords;

namespace Exercises2
{
    internal class SumSplitPuzzle : Game.CoreNestedSelector, ICounter
    {
        private int[] totals;
        private Pattern[] patterns;
        private WeightedSelector selector;

        public SumSplitPuzzle()
        {
            category = StringTable.SumSplitCategory();
            leafName = StringTable.SumSplitName();
            range = new AdaptiveLevel(maximum, minimum);
            patterns = ActionPicker.PickPatterns(4);
            selector = new WeightedSelector(patterns.Length);
            // totals[i] and patterns[i] share an index, which is how a picked pattern finds its
            // total.
            totals = new int[patterns.Length];
            for (int i = 0; i < totals.Length; i++)
            {
                int num;
                do
                {
                    // Redraws until the value is not already in totals, so the four item labels
                    // differ.
                    num = RandomUtil.GetRandom().Next(15, 40) * 10;
                } while (totals.Contains(num));
                totals[i] = num;
                Items().Add(new ActionItem(num.ToString(), patterns[i]));
            }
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
                // Level 2 is hard; every other value, negative ones included, falls back to
                // medium.
                case 2:
                    SetModel(CreateHard());
                    return;
                default:
                    SetModel(CreateMedium());
                    return;
            }
        }

        private ActionContent CreateEasy()
        {
            var bnVar = new ActionContent();
            var i = selector.Pick();
            bnVar.Action(patterns[i]);
            var num = totals[i];
            var array = new int[4];
            var num2 = num/10;
            // Easy split, e.g. total 250: num2 = 25, a round first half of 80 splits into 37 and
            // 43, the remaining 170 gives num5 = 17, and a round part of 60 leaves 110; the four
            // parts sum back to 250.
            var num3 = RandomUtil.GetRandom().Next(2, num2 - 2)*10;
            array[0] = RandomUtil.GetRandom().Next(10, num3 - 10);
            array[1] = num3 - array[0];
            var num4 = num - num3;
            var num5 = num4/10;
            array[2] = RandomUtil.GetRandom().Next(1, num5 - 1)*10;
            array[3] = num4 - array[2];
            // Shuffling hides which parts form each half.
            RandomUtil.Shuffle(array);
            bnVar.Content(string.Join(StringTable.Text329(), (from int num8 in array
                select num8.ToString()).ToArray()));
            return bnVar;
        }

        private ActionContent CreateMedium()
        {
            var bnVar = new ActionContent();
            var i = selector.Pick();
            bnVar.Action(patterns[i]);
            var num = totals[i];
            var array = new int[4];
            var num2 = num/10;
            int num3;
            // Like the easy level, but the halves need not be round, and the second half uses unit
            // digits that must not carry when added.
            do
            {
                num3 = RandomUtil.GetRandom().Next(20, (num2 - 2)*10);
                array[0] = RandomUtil.GetRandom().Next(10, num3 - 10);
                array[1] = num3 - array[0];
                var num4 = num - num3;
                array[2] = RandomUtil.GetRandom().Next(11, num4 - 10);
                array[3] = num4 - array[2];
            } while (RandomUtil.HasCarry(array[2], array[3]));
            RandomUtil.Shuffle(array);
            bnVar.Content(string.Join(StringTable.Text329(), (from int num7 in array
                select num7.ToString()).ToArray()));
            return bnVar;
        }

        private ActionContent CreateHard()
        {
            var bnVar = new ActionContent();
            var i = selector.Pick();
            bnVar.Action(patterns[i]);
            var num = totals[i];
            int num2;
            int num3;
            int num4;
            int num5;
            int num6;
            int num7;
            // Redraws until num4, num5 and num7 are not multiples of 10, no two of the four parts
            // add up to a multiple of 10, and all four are distinct.
            do
            {
                // Example with total 250: halves 123 and 127, parts 47 + 76 and 58 + 69. None of
                // 47, 76 and 69 ends in 0, no pair sums to a multiple of 10, and all four differ,
                // so this draw is accepted.
                num2 = RandomUtil.GetRandom().Next(22, num - 20);
                num3 = num - num2;
                num4 = RandomUtil.GetRandom().Next(11, num2 - 10);
                num5 = num2 - num4;
                num6 = RandomUtil.GetRandom().Next(11, num3 - 10);
                num7 = num3 - num6;
            } while (num4%10 == 0 || num5%10 == 0 || num7%10 == 0 || (num4 + num5)%10 == 0 || (num4 + num6)%10 == 0 ||
                     (num4 + num7)%10 == 0 || (num5 + num6)%10 == 0 || (num5 + num7)%10 == 0 || (num6 + num7)%10 == 0 ||
                     num4 == num5 || num4 == num6 || num4 == num7 || num5 == num6 || num5 == num7 || num6 == num7);
            // Parts appear in the order drawn, without a shuffle.
            bnVar.Content(string.Format(StringTable.SumSplitFourFormat(), num4, num5, num6, num7));
            return bnVar;
        }
    }
}
