/*
 * Builds a comparison question from two totals that are each shown only as a pair of addends. The
 * learner adds both pairs and says which total is larger, or that they are equal. SetValue first
 * draws the relation and stores it as the question's Duration value. It then draws totals that
 * satisfy that relation and splits each one into two parts. The three Choices carry values 0, 1
 * and 2, the same numbers as the BreakdownKind members, and recent texts in mRepeatErrors cause a
 * redraw.
 */
using System;
using NumberWords;
using Game;

namespace Exercises2 
{
    
    internal class BreakdownSheet: ExerciseBase
    {
        #region fields and constructors

        /// <summary>
        /// Supplies the relation for each question; the value it returns decides how b and b_a are
        /// drawn.
        /// </summary>
        Core2.ShuffledCycle<BreakdownKind> mRandomizer;
        Core2.BoundedList<string> mRepeatErrors;

        public BreakdownSheet()
        {
            Category = App.Strings.StringTable.Text2338();
            Title2 = App.Strings.StringTable.Text2342();
            Pacer = new Core2.AdaptiveLevel(2, 1);

            mRandomizer = new Core2.ShuffledCycle<BreakdownKind>(new BreakdownKind[0]);
            mRepeatErrors = new Core2.BoundedList<string>(10);

            // Choice values 0, 1 and 2 line up with FirstBigger, Equal and SecondBigger, which
            // SetValue writes into Duration.
            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1176(), 0));
            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1178(), 1));
            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1177(), 2));
        }
        #endregion

        enum BreakdownKind : int
        {
            FirstBigger = 0,
            Equal = 1,
            SecondBigger = 2,
        }

        #region override
        public override void SetValue(int index)
        {
            SetMaximum(ExerciseBase.StepCount(Pacer.GetLevel()));
            var result = new NumberWords.TweenSettings();
            var kind = mRandomizer.Next();

            result.Duration((int)kind);
            result.Ease(Deck.Next());
            result.Delay(Pool.Pick());
            result.Scale(ComputeBonus(Pacer.GetLevel()));

            Core2.RandomUtil.RetryWhile(() =>
            {
                int b, b_a, d, d_c, e, e_c;

                switch (kind)
                {
                    case BreakdownKind.FirstBigger:
                        // For FirstBigger, b_a is drawn below b; for example, b = 64 can give b_a
                        // = 40.
                        b = Core2.RandomUtil.GetRandom().Next(23,100);
                        b_a = Core2.RandomUtil.GetRandom().Next(22, b);
                        break;
                    case BreakdownKind.Equal:
                        b = b_a = Core2.RandomUtil.GetRandom().Next(22, 100);
                        break;
                    case BreakdownKind.SecondBigger:
                        b_a = Core2.RandomUtil.GetRandom().Next(23,100);
                        b = Core2.RandomUtil.GetRandom().Next(22, b_a);
                        break;
                    default:
                        throw new NotSupportedException();
                }
                // Each total is split into two shown parts; b = 64 with d = 25 gives 25 and 39.
                // The placeholders in Text2599 receive d, d_c, e and e_c in that order.
                d = Core2.RandomUtil.GetRandom().Next(11, b);
                d_c = b - d;

                e = Core2.RandomUtil.GetRandom().Next(11, b_a);
                e_c = b_a - e;

                result.Content(string.Format(App.Strings.StringTable.Text2599(), 
                    d, d_c,
                    e, e_c));
                return ((Core.ContentItem)result).Content();
            }, 
                s => { return mRepeatErrors.Contains(s); }, 20);
            
            // Only the accepted text is stored, after the retry has finished.
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            SetModel(result);
        }
        #endregion 
    }
}
