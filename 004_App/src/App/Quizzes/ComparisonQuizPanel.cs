/*
 * Generates true-or-false comparison statements. A sum or difference of two numbers under 20 is
 * set against a third number with greater, less or equal. SetValue maps the level to a time limit
 * and a minimum operand gap. It then asks RetryWhile, with a limit argument of 20, for a question
 * that is non-null and whose text is not among the recent ones. CreateQuestion decides at random
 * whether the shown relation is the true one and records that choice in the Placement's Position.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.Quizzes
{
    internal class ComparisonQuizPanel : TimedExerciseBase
    {
        public ComparisonQuizPanel()
        {
            this.Category = StringTable.xY();
            this.Title4 = StringTable.xy();
            // Holds recently accepted question texts; it is constructed with 5 and is consulted
            // before any new text is accepted.
            this.recentQuestions = new BoundedList<string>(5);
            this.Pacer = new AdaptiveLevel(base.HighestLevel(), base.InitialLevel());
            base.Hint = ExpressionFormatter.GetInstance().betweenStart;
            base.Explanation = ExpressionFormatter.GetInstance().betweenEnd;
        }

        public override void SetValue(int p)
        {
            int level;
            bool isHardMode = false;
            // Level 0 allows any operand gap and level 1 needs operands at least 4 apart. Higher
            // levels keep that gap and turn on hard mode, which favours subtractions with both
            // operands 10 or more.
            if (p == 0)
            {
                ((Question)this).Model(Question.LongLimit);
                level = 0;
            }
            else if (p == 1)
            {
                ((Question)this).Model(Question.MediumLimit);
                level = 4;
            }
            else
            {
                ((Question)this).Model(Question.ShortLimit);
                level = 4;
                isHardMode = true;
            }
            this.SetModel(RandomUtil.RetryWhile<Placement>(() => this.Model(() => this.CreateQuestion(level, isHardMode)), item => item == null || this.recentQuestions.Contains(((ContentItem)item).Content()), 20));
            // Records the accepted text so the following draws reject it.
            this.recentQuestions.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
        }

        private Placement CreateQuestion(int minGap, bool isHardMode)
        {
            // flag decides whether the displayed relation is true; flag2 chooses addition over
            // subtraction.
            bool flag = RandomUtil.NextBool();
            bool flag2;
            int num;
            int num2;
            int num3;
            int num4;
            do
            {
                flag2 = RandomUtil.NextBool();
                // In hard mode about 80% of subtractions take the first operand from 11..19 and
                // the second from 10 up to one below it, e.g. 17 − 12 = 5.
                if (!flag2 && isHardMode && RandomUtil.GetRandom().NextDouble() <= 0.8)
                {
                    num = RandomUtil.GetRandom().Next(11, 20);
                    num2 = RandomUtil.GetRandom().Next(10, num);
                }
                else
                {
                    num = RandomUtil.GetRandom().Next(1, 20);
                    num2 = RandomUtil.GetRandom().Next(1, 20);
                    RandomUtil.SwapIfGreater(ref num, ref num2);
                }
                num3 = RandomUtil.GetRandom().Next(1, 20);
                if (flag2)
                {
                    num4 = num + num2;
                }
                else
                {
                    num4 = num - num2;
                }
            }
            while (num4 < 0 || num4 > 20 || num3 == num || num3 == num2 || System.Math.Abs(num - num2) < minGap);
            ComparisonKind actualKind;
            if (num4 > num3)
            {
                actualKind = ComparisonKind.Greater;
            }
            else if (num4 < num3)
            {
                actualKind = ComparisonKind.Less;
            }
            else
            {
                actualKind = ComparisonKind.Equal;
            }
            ComparisonKind shownKind;
            if (flag)
            {
                shownKind = actualKind;
            }
            else
            {
                // For a false statement, any relation other than the true one is drawn. For
                // example, 7 + 3 = 10 against 12 is Less, so Greater or Equal is shown.
                do
                {
                    shownKind = RandomUtil.RandomEnumValue<ComparisonKind>();
                }
                while (shownKind == actualKind);
            }
            var placement = new Placement();
            placement.Content(this.FormatComparisonText(num, flag2, num2, shownKind, num3));
            // Wide marks a statement whose relation is true and Stacked a false one, so Position
            // alone records which case was generated.
            placement.Position = flag ? CorrectLayout : WrongLayout;
            return placement;
        }

        protected string FormatComparisonText(int left, bool isAddition, int right, ComparisonKind kind, int compared)
        {
            string text;
            switch (kind)
            {
                case ComparisonKind.Greater:
                    text = StringTable.LQ();
                    break;
                case ComparisonKind.Less:
                    text = StringTable.Lq();
                    break;
                case ComparisonKind.Equal:
                    text = StringTable.LR();
                    break;
                default:
                    // Only the three enum values have text; any other value throws.
                    throw new System.ArgumentOutOfRangeException("kind");
            }
            // The pattern receives left, the plus or minus symbol, right, the relation text and
            // the compared number as arguments 0 to 4.
            return string.Format(StringTable.MJ(), left, isAddition ? ExpressionFormatter.GetInstance().plusSymbol : ExpressionFormatter.GetInstance().minusSymbol, right, text, compared);
        }

        private const Layout CorrectLayout = Layout.Wide;

        private const Layout WrongLayout = Layout.Stacked;

        private BoundedList<string> recentQuestions;

        protected enum ComparisonKind
        {
            Less,

            Equal,

            Greater
        }
    }
}
