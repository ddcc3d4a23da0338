/*
 * Shows four shuffled numbers that add up to a total chosen by the question's layout, drawn with
 * Next(101, 120) for Wide and Next(80, 100) otherwise. The total is split into a multiple of ten
 * and the rest, and each of these is split again into two numbers.
 */
using System.Linq;
using NumberWords;
using Game;

namespace Exercises2 
{
    internal class QuadrupleSplitSheet: TimedExerciseBase
    {
        #region fields and constructors
        const Core2.Layout mLeft = Core2.Layout.Wide;
        const Core2.Layout mRight = Core2.Layout.Stacked;

        public QuadrupleSplitSheet()
        {
            Category = App.Strings.StringTable.Text2338();
            Title4 = App.Strings.StringTable.Text2343();
            Pacer = new Core2.AdaptiveLevel(2, 1);

            Hint = App.Strings.StringTable.Text2344();
            Explanation = App.Strings.StringTable.Text2345();
        }
        #endregion

        #region override
        public override void SetValue(int index)
        {
            // Model is set from the current level before the question is built.
            Model(TimedExerciseBase.Model(Pacer.GetLevel()));

            var result = new Placement();
            result.Position = ((Core2.Question)this).Parent();
            int n;
            if (result.Position == mLeft)
                n = Core2.RandomUtil.GetRandom().Next(101,120);
            else
                n = Core2.RandomUtil.GetRandom().Next(80, 100);

            // Example: n = 95 gives d = 9, then r10 = 40 from a Next(2, 7) draw times 10, leaving
            // r20 = 55.
            var d = n / 10;
            var r10 = Core2.RandomUtil.GetRandom().Next(2, d - 2) * 10 ;
            var r20 = n - r10;

            int r10_1, r10_2;
                
            do
            {
                // r20 is redrawn until HasCarry rejects the split; r10 is split with no such
                // check.
                r10_1 = Core2.RandomUtil.GetRandom().Next(10, r20);
                r10_2 = r20 - r10_1;
            }
            while (Core2.RandomUtil.HasCarry(r10_1, r10_2)); 

            int r1_d = Core2.RandomUtil.GetRandom().Next(10, r10);
            int r1_dv = r10 - r1_d;

            var numbers = new[] { r10_1, r10_2, r1_d, r1_dv };
            Core2.RandomUtil.Shuffle(numbers);

            result.Content(string.Join(
                App.Strings.StringTable.Text329(),
                numbers.Select(x => x.ToString()).ToArray()));

            SetModel(result);
        }
        #endregion

    }
}
