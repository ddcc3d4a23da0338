/*
 * Generates two-number subtraction questions at three levels and fills numeric options around the
 * difference. SetValue sends index 0 to SmallRange, 2 to LargeRange and any other value to
 * MediumRange. Each level draws the first number and a smaller second number, filters the pair
 * with HasLowerDigit, and regenerates while the text is still in mRepeatErrors. It then passes the
 * difference to FillIntOptions.
 */
using System;
using NumberWords;

namespace Exercises2 
{
    
    /// <summary>
    ///     Phép trừ 2 số trong phạm vi 20, 100
    /// </summary>
    internal class SubtractionSheetOne: Game.CoreGridSelector, Core2.ICounter
    {
        #region fields and constructors

        public SubtractionSheetOne()
        {
            category = App.Strings.StringTable.Text2319();
            leafName = App.Strings.StringTable.Text2328();
            range = new Core2.AdaptiveLevel(maximum, minimum);

            // Shared by all three levels, so a repeat is detected across them.
            mRepeatErrors = new Core2.BoundedList<string>(10);
        }

        Core2.BoundedList<string> mRepeatErrors;

        #endregion

        #region override
        public override void SetValue(int index)
        {
            switch (index)
            {
                case 0:
                    SetModel(SmallRange());
                    break;
                default:
                case 1:
                    SetModel(MediumRange());
                    break;
                case 2:
                    SetModel(LargeRange());
                    break;
            }
        }

        NumberWords.QuizContent SmallRange()
        {
            var result = new QuizContent();
            int num, num2, answer = 0;
            Core2.RandomUtil.RetryWhile(() =>
            {
                do
                {
                    // The first number is drawn below 20 and the second below it; pairs that
                    // HasLowerDigit flags are redrawn.
                    num = Core2.RandomUtil.GetRandom().Next(3, 20);
                    num2 = Core2.RandomUtil.GetRandom().Next(1, num);
                }
                while (Core2.RandomUtil.HasLowerDigit(num, num2));
                // answer is rewritten on every attempt, so after RetryWhile it belongs to the text
                // that was kept.
                answer = num - num2;
                result.Content(string.Format(App.Strings.StringTable.Text1257(), 
                    num, num2));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            // This level passes 1 and 20 where the other two pass 1 and 100.
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(3,5), result.Content(), answer, 1, 20, 
                1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent MediumRange()
        {
            var result = new QuizContent();
            int num, num2, answer = 0;
            Core2.RandomUtil.RetryWhile(() =>
            {
                do
                {
                    // Uses the same filter as SmallRange, with a two-digit first number.
                    num = Core2.RandomUtil.GetRandom().Next(10, 100);
                    num2 = Core2.RandomUtil.GetRandom().Next(1, num);
                }
                while (Core2.RandomUtil.HasLowerDigit(num, num2));
                answer = num - num2;

                result.Content(string.Format(App.Strings.StringTable.Text1257(), 
                    num, num2));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);

            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4, 6), result.Content(), answer, 1, 100,
                1, 6, null, null);
            return result;
        }

        NumberWords.QuizContent LargeRange()
        {
            var result = new QuizContent();
            int num, num2, answer = 0;
            Core2.RandomUtil.RetryWhile(() =>
            {
                do
                {
                    num = Core2.RandomUtil.GetRandom().Next(12, 100);
                    // The second number is at least 10, and the filter is inverted: only pairs
                    // that HasLowerDigit flags are kept.
                    num2 = Core2.RandomUtil.GetRandom().Next(10, num);
                }
                while (!(Core2.RandomUtil.HasLowerDigit(num, num2)));
                answer = num - num2;
                result.Content(string.Format(App.Strings.StringTable.Text1257(), 
                    num, num2));
                return ((Core.ContentItem)result).Content();
            }, s => { return mRepeatErrors.Contains(s); }, 20);

            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            Core2.RandomUtil.FillIntOptions(Core2.RandomUtil.GetRandom().Next(4, 6), result.Content(), answer, 1, 100,
                1, 6, null, null);
            return result;
        }
        #endregion 

    }
}
