/*
 * Builds a comparison question in which one number appears only as a difference, num3 minus num4,
 * and must be compared with num2. The question type is drawn from a WeightedSelector over the
 * three Choices and stored as Duration. Type 0 makes num2 smaller than the hidden number, type 2
 * makes it larger, and type 1 makes the two equal. Texts still held in mRepeatErrors are
 * regenerated.
 */
using System;
using NumberWords;
using Game;

namespace Exercises2 
{
    /// <summary>
    ///     Phép tính 2 số trong phạm vi 100
    /// </summary>
    internal class MultiStepSheet: ExerciseBase
    {
        #region fields and constructors

        const int mQuestion0 = 0;
        const int mQuestion1 = 1;
        const int mQuestion2 = 2;

        Core2.BoundedList<string> mRepeatErrors = new Core2.BoundedList<string>(10);

        public MultiStepSheet()
        {
            Category = App.Strings.StringTable.Text2319();
            Title2 = App.Strings.StringTable.Text2329();
            Pacer = new Core2.AdaptiveLevel(2, 1);

            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1176(), mQuestion0));
            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1178(), mQuestion1));
            Choices().Add(new Core2.Choice(
                App.Strings.StringTable.Text1177(), mQuestion2));

            // Sized from Choices().Count, so it must be created after the three Add calls; its
            // picks match the Choice values 0, 1 and 2.
            mQuestion = 
                new Core2.WeightedSelector(
                    Choices().Count);
        }

        Core2.WeightedSelector mQuestion;
        #endregion

        #region override
        public override void SetValue(int index)
        {
            this.SetMaximum(ExerciseBase.StepCount(Pacer.GetLevel()));
            var result = new NumberWords.TweenSettings();

            result.Duration(mQuestion.Pick());
            result.Ease(Deck.Next());
            result.Delay(Pool.Pick());
            result.Scale(ComputeBonus(Pacer.GetLevel()));

            Core2.RandomUtil.RetryWhile(() =>
            {
                int num, num2, num3, num4;
                // Type 0 example: num = 40, num2 = 25 and num3 = 70 give num4 = 30, so the text
                // shows 70, 30 and 25, and 70 - 30 = 40 is larger than 25.
                if (result.Duration() == mQuestion0)
                {
                    do
                    {
                        num = Core2.RandomUtil.GetRandom().Next(2, 99);
                        num2 = Core2.RandomUtil.GetRandom().Next(1, num);
                        // num3 is drawn above num, so num4 = num3 - num is positive; pairs flagged
                        // by HasLowerDigit are redrawn.
                        num3 = Core2.RandomUtil.GetRandom().Next(num + 1, 100);
                        num4 = num3 - num;
                    }
                    while (Core2.RandomUtil.HasLowerDigit(num3, num4));
                }
                else if (result.Duration() == mQuestion2)
                {
                    do
                    {
                        num2 = Core2.RandomUtil.GetRandom().Next(2, 99);
                        // Here num is drawn below num2, which reverses the relation of type 0.
                        num = Core2.RandomUtil.GetRandom().Next(1, num2);
                        num3 = Core2.RandomUtil.GetRandom().Next(num + 1, 100);
                        num4 = num3 - num;
                    }
                    while (Core2.RandomUtil.HasLowerDigit(num3, num4));
                }
                else
                {
                    do
                    {
                        // num and num2 come from the same draw, so the hidden difference equals
                        // the shown number.
                        num = num2 = Core2.RandomUtil.GetRandom().Next(1, 99);
                        num3 = Core2.RandomUtil.GetRandom().Next(num + 1, 100);
                        num4 = num3 - num;
                    }
                    while (Core2.RandomUtil.HasLowerDigit(num3, num4));
                }
                // num itself is never shown; the learner rebuilds it from num3 and num4.
                result.Content(string.Format(App.Strings.StringTable.Text1280(), 
                    num3, num4, num2));
                return ((Core.ContentItem)result).Content();
            }, 
                s => { return mRepeatErrors.Contains(s); }, 20);
            
            mRepeatErrors.Add(((Core.ContentItem)result).Content());
            this.SetModel(result);
        }
        #endregion 

    }
}
