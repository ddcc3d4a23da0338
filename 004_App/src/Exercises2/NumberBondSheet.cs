/*
 * Ties each question to one of four patterns, each of which stands for its own number that the
 * learner works out from a sum or a difference. The constructor picks the patterns, gives each a
 * different number and adds the pairs as Items. Generate picks a pattern by WeightedSelector,
 * attaches it as the Action, and writes a text whose answer is that pattern's number, shaped by
 * the next FormKind and PositionForm. Texts seen recently are regenerated.
 */
using System;
using System.Linq;
using NumberWords;
using Game;

namespace Exercises2 
{
    
    internal class NumberBondSheet: CoreNestedSelector
    {
        #region fields and constructors

        int[] mAns;
        Core2.Pattern[] mX;
        Core2.BoundedList<string> mRepeatErrors;

        public NumberBondSheet()
        {
            category = App.Strings.StringTable.Text2317();
            leafName = App.Strings.StringTable.Text2331();

            mX = Core2.ActionPicker.PickPatterns(4);
            mAns = new int[mX.Length];
            // Numbers are redrawn until unused, so the Items carry different values; the initial
            // zeros in mAns never match, because draws start at 3.
            for (int i = 0; i < mAns.Length; i++)
            {
                int n;
                do
                {
                    n = Core2.RandomUtil.GetRandom().Next(3, 20);
                }
                while (mAns.Contains(n));
                mAns[i] = n;

                Items().Add(new Core2.ActionItem(n.ToString(), mX[i]));
            }

            mRepeatErrors = new Core2.BoundedList<string>(10);
            mRandomizer = new Core2.ShuffledCycle<PositionForm>(new PositionForm[0]);
            mOrder = new Core2.ShuffledCycle<FormKind>(new FormKind[0]);
            mRandomizerIndex = new Core2.WeightedSelector(mAns.Length);
        }

        enum FormKind : int
        {
            Primary = 0,
            Secondary = 1
        }

        enum PositionForm : int
        {
            Forward = 0,
            Reversed = 1,
            Balanced = 2
        }

        Core2.ShuffledCycle<PositionForm> mRandomizer;
        Core2.ShuffledCycle<FormKind> mOrder;

        Core2.WeightedSelector mRandomizerIndex;
        #endregion

        #region override
        public override void SetValue(int index)
        {
            SetModel(Generate());
        }

        NumberWords.ActionContent Generate()
        {
            var result = new ActionContent();

            var dtOrder = mOrder.Next();
            var dtRand = mRandomizer.Next();
            var n = mRandomizerIndex.Pick();
            // mX[n] and mAns[n] share the index n, which links the shown pattern to the expected
            // number.
            result.Action(mX[n]);

            var ans = mAns[n];

            Core2.RandomUtil.RetryWhile(() =>{
                result.Content((dtOrder == FormKind.Primary) ? 
                    PrimaryForm(ans, dtRand) : SecondaryForm(ans, dtRand));
                return ((Core.ContentItem)result).Content();
            }, s => {
                return mRepeatErrors.Contains(s);
            }, 20);

            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            return result;
        }
        #endregion

        /// <summary>
        /// Forward and Reversed both draw q above the answer, below 21, and set p = q - answer;
        /// only the template differs. Balanced splits the answer so that p + q equals it. Example:
        /// answer 7 with q = 12 gives p = 5, and Balanced with p = 3 gives q = 4.
        /// </summary>
        string PrimaryForm(int left_plus_right, PositionForm index)
        {
            int p, q;
            if (index == PositionForm.Forward)
            {
                q = Core2.RandomUtil.GetRandom().Next(left_plus_right + 1, 21);
                p = q - left_plus_right;
                return string.Format(App.Strings.StringTable.Text1246(), p, q);
            }
            else
            if (index == PositionForm.Reversed)
            {
                q = Core2.RandomUtil.GetRandom().Next(left_plus_right + 1, 21);
                p = q - left_plus_right;
                return string.Format(App.Strings.StringTable.Text1247(), p, q);
            }
            else
            {
                p = Core2.RandomUtil.GetRandom().Next(1, left_plus_right);
                q = left_plus_right - p;
                return string.Format(App.Strings.StringTable.Text2332(), p, q);
            }
        }

        /// <summary>
        /// Forward splits the answer into p + q and prints q first. Reversed and Balanced print q
        /// and p with q - p equal to the answer; for example, answer 9 with q = 15 gives p = 6.
        /// </summary>
        string SecondaryForm(int left_minus_right, PositionForm index)
        {
            int p, q;
            if (index == PositionForm.Forward)
            {
                p = Core2.RandomUtil.GetRandom().Next(1, left_minus_right);
                q = left_minus_right - p;
                return string.Format(App.Strings.StringTable.Text2333(), q, p);
            }
            else
            if (index == PositionForm.Reversed)
            {
                q = Core2.RandomUtil.GetRandom().Next(left_minus_right + 1, 21);
                p = q - left_minus_right;
                return string.Format(App.Strings.StringTable.Text1248(), q, p);
            }
            else
            {
                q = Core2.RandomUtil.GetRandom().Next(left_minus_right + 1, 21);
                p = q - left_minus_right;
                return string.Format(App.Strings.StringTable.Text2334(), q, p);
            }
        }
    }
}
