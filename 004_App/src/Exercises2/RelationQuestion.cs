/*
 * Builds a timed question comparing two two-digit numbers, where the placement's position decides
 * which number is larger. SetValue reads the position from Parent and sets the time limit from the
 * pacer's level. It then draws left and right to fit the position and passes the formatted
 * placement to SetModel.
 */
using Core;
using Core2;
using NumberWords;
using Game;
using Res = App.Strings.StringTable;

namespace Exercises2
{
    internal class RelationQuestion : TimedExerciseBase
    {
        readonly Layout layout;

        public RelationQuestion() : base()
        {
            Category = App.Strings.StringTable.Text2392();
            Title4 = App.Strings.StringTable.Text2393();
            Pacer = new AdaptiveLevel(2, 1);
            Hint = App.Strings.StringTable.Text1176();
            Explanation = App.Strings.StringTable.Text1177();
            layout = Layout.Wide;
        }

        public override void SetValue(int p)
        {
            var placement = new Placement();
            placement.Position = ((Question)this).Parent();
            // Level 0 gives the long limit and level 1 the medium one; any other level gives the
            // short limit.
            switch (Pacer.GetLevel())
            {
                case 0:
                    ((Question)this).Model(Question.LongLimit);
                    break;
                case 1:
                    ((Question)this).Model(Question.MediumLimit);
                    break;
                default:
                    ((Question)this).Model(Question.ShortLimit);
                    break;
            }

            int left;
            int right;
            // In the Wide layout, left is 11 to 99 and right is 10 to left - 1, so left is larger.
            // Otherwise the draws swap so that right is larger.
            if (placement.Position == layout)
            {
                left = RandomUtil.GetRandom().Next(11, 100);
                right = RandomUtil.GetRandom().Next(10, left);
            }
            else
            {
                right = RandomUtil.GetRandom().Next(11, 100);
                left = RandomUtil.GetRandom().Next(10, right);
            }

            placement.Content(string.Format(Res.Text2394(), left, right));
            SetModel(placement);
        }
    }
}
