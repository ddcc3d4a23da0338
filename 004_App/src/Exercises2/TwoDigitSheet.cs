/*
 * Builds questions that add or subtract a two-digit number and a three-digit number, with answer
 * options around the result. Build takes the next PairKind to choose between SumText and
 * DifferenceText. The level methods decide whether the HasCarry or HasLowerDigit condition must
 * hold and how many options FillIntOptions receives. Repeats are checked on NumberPair values
 * rather than text, so the same numbers in swapped order count as a repeat.
 */
using System;
using System.Linq;
using NumberWords;
using Game;

namespace Exercises2 
{
    
    internal class TwoDigitSheet: CoreBalloonSelector, Core2.ICounter
    {
        #region fields and constructors

        Core2.ShuffledCycle<PairKind> mIndex;
        /// <summary>
        /// Two pairs are equal when their numbers match in either order and their Kind is the same;
        /// First * Second gives both orders the same hash.
        /// </summary>
        struct NumberPair
        {
            public int First, Second;
            public PairKind Kind;
            public override bool Equals(object obj)
            {
                var y = (NumberPair)obj;
                return ((First == y.First && Second == y.Second) ||
                    (First == y.Second && Second == y.First)) && Kind == y.Kind;
            }
            public override int GetHashCode()
            {
                return (17 * 31 + First * Second) * 31 + (int)Kind;
            }
        }
        Core2.BoundedList<NumberPair> mRepeatPlmAns;

        public TwoDigitSheet()
        {
            category = App.Strings.StringTable.Text2335();
            leafName = App.Strings.StringTable.Text2336();
            range = new Core2.AdaptiveLevel(maximum, minimum);

            mRepeatPlmAns = new Core2.BoundedList<NumberPair>(10);
            mIndex = new Core2.ShuffledCycle<PairKind>(new PairKind[0]);
        }
        #endregion

        #region override
        public override void SetValue(int index)
        {
            switch (index)
            {
                case 0:
                    SetModel(FirstLevel());
                    break;
                default:
                case 1:
                    SetModel(SecondLevel());
                    break;
                case 2:
                    SetModel(ThirdLevel());
                    break;
            }
        }

        /// <summary>
        /// yes is used only by SumText and format0 only by DifferenceText; time is passed to
        /// FillIntOptions together with the result num.
        /// </summary>
        NumberWords.QuizContent Build(bool yes, bool format0, int time)
        {
            var r = new QuizContent();
            
            int num;
            if (mIndex.Next() == PairKind.Sum)
                r.Content(SumText(yes, out num));
            else
                r.Content(DifferenceText(format0, out num));

            Core2.RandomUtil.FillIntOptions(time, r.Content(), num, 1, 1100, 1, 6, null, null);
            return r;
        }

        enum PairKind : int
        {
            Sum = 0,
            Difference = 1
        }

        string SumText(bool yes, out int num)
        {
            var v = new NumberPair();
            v.Kind = PairKind.Sum;
            num = 0;
            string result = null;
            int total = 0;
            Core2.RandomUtil.RetryWhile(() => {

                do
                {
                    v.First = Core2.RandomUtil.GetRandom().Next(100, 1000);
                    v.Second = Core2.RandomUtil.GetRandom().Next(10, 100);
                }
                while (Core2.RandomUtil.HasCarry(v.First, v.Second) == !yes);
                total = v.First + v.Second;
                // Either order may be shown; the total is the same.
                result = Core2.RandomUtil.NextBool() ?
                    v.First + App.Strings.StringTable.Text758() + v.Second :
                    v.Second + App.Strings.StringTable.Text758() + v.First;

                // Returning v makes the repeat check compare the pair against mRepeatPlmAns, not
                // the text.
                return v;
            }, s => mRepeatPlmAns.Contains(s), 20);
            mRepeatPlmAns.Add(v);
            num = total;
            return result;
        }

        string DifferenceText(bool yes, out int num)
        {
            var v = new NumberPair();
            v.Kind = PairKind.Difference;
            num = 0;
            string result = null;
            int total = 0;
            Core2.RandomUtil.RetryWhile(() => {
                do
                {
                    v.First = Core2.RandomUtil.GetRandom().Next(100, 1000);
                    v.Second = Core2.RandomUtil.GetRandom().Next(10, 100);
                }
                while (Core2.RandomUtil.HasLowerDigit(v.First, v.Second) == !yes);
                total = v.First - v.Second;
                result = v.First + App.Strings.StringTable.Text2034() + v.Second;
                
                return v;
            }, s => mRepeatPlmAns.Contains(s), 20);
            mRepeatPlmAns.Add(v);
            num = total;
            return result;
        }

        NumberWords.QuizContent FirstLevel()
        {
            var time = Core2.RandomUtil.GetRandom().Next(3, 5);
            // Level one keeps only pairs that the checks do not flag, for both sums and
            // differences.
            return Build(false, false, time);
        }

        NumberWords.QuizContent SecondLevel()
        {
            var time = Core2.RandomUtil.GetRandom().Next(4, 6);
            // Level two requires HasCarry for sums but not HasLowerDigit for differences.
            return Build(true, false, time);
        }

        NumberWords.QuizContent ThirdLevel()
        {
            var time = Core2.RandomUtil.GetRandom().Next(4, 6);
            // Level three requires the flagged condition for both kinds.
            return Build(true, true, time);
        }
        #endregion

    }
}
