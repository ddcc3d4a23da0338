/*
 * Shows a sum of two addends and asks which of four or five offered numbers between 500 and 999 it
 * equals. The constructor draws the numbers once and adds them as Choices in order. SetValue picks
 * one by WeightedSelector, stores its index as the answer and splits that number into a two-digit
 * first part and the remainder. The AdditivePair history prevents a recent split from returning in
 * either order.
 */
using System;
using System.Linq;
using Core2;
using NumberWords;
using Game;
using App.Strings;

namespace Exercises2 
{
    
    internal class PartSumSheet: CoreBasketSelector
    {
        #region fields and constructors
        int[] mNumbers;
        WeightedSelector mRandomizer;

        Core2.BoundedList<AdditivePair> mRepeatMyint;

        public PartSumSheet()
        {
            category = StringTable.Text2335();
            leafName = StringTable.Text2337();

            // n comes from Next(4, 6) and sizes both mNumbers and mRandomizer.
            var n = Core2.RandomUtil.GetRandom().Next(4, 6);
            mNumbers = new int[n];
            mRandomizer = new WeightedSelector(n);
            bool check;

            do
            {
                // The array is cleared before each redraw so that Contains does not reject values
                // from the discarded set.
                for (int i = 0; i < n; i++)
                    mNumbers[i] = 0;

                for (int i = 0; i < n; i++)
                {
                    int num;
                    do
                    {
                        num = RandomUtil.GetRandom().Next(500, 1000);
                    }
                    while (num % 10 == 0 || mNumbers.Contains(num));
                    mNumbers[i] = num;
                }
                check = true;
                // Any pair more than 50 apart sets check to false and j to 1, which ends both
                // loops and redraws the whole set; 512 and 571, which differ by 59, would cause
                // this.
                for (int i = 0, j = 0; 
                    i < n - 1 && j == 0;
                    ++i)
                {
                    for (int k = i + 1; k < n; k++)
                    {
                        if (System.Math.Abs(mNumbers[i] - mNumbers[k]) > 50)
                        {
                            check = false;
                            j = 1;
                            break;
                        }
                    }
                }
            } while (check == false);

            for (int i = 0; i < n; i++)
            {
                Choices().Add(new Core.Choice(mNumbers[i].ToString()));
            }
            SetCorrectIndex(8);

            mRepeatMyint = new BoundedList<AdditivePair>(20);
        }
        #endregion
        /// <summary>
        /// Equality ignores order, so 30 + 620 and 620 + 30 count as the same pair, and First *
        /// Second gives both orders the same hash.
        /// </summary>
        struct AdditivePair
        {
            public int First, Second;
            public override bool Equals(object obj)
            {
                var y = (AdditivePair)obj;
                return (First == y.First && Second == y.Second) ||
                    (First == y.Second && Second == y.First);
            }
            public override int GetHashCode()
            {
                return First * Second;
            }
        }

        #region override
        public override void SetValue(int index)
        {
            var item = new AdditivePair();
            var r = new ChoiceAnswer();
            r.Index(mRandomizer.Pick());
            var num = mNumbers[r.Index()];

            RandomUtil.RetryWhile(() =>
            {
                item.First = RandomUtil.GetRandom().Next(10, 100);
                // Second is what remains of the chosen number; 650 with First = 30 gives 620.
                item.Second = num - item.First;
                return item;
            }, s =>
            {
                return mRepeatMyint.Contains(s);
            }, 20);
            mRepeatMyint.Add(item);

            // The display order is random and does not change the answer.
            if (RandomUtil.NextBool())
                r.Content(item.First + "+" + item.Second);
            else
                r.Content(item.Second + "+" + item.First);
            SetModel(r);
        }
        #endregion 

    }
}
