/*
 * Builds three-digit addition or subtraction formulas for a timed exercise. A formula is shown
 * either with its true result (Layout.Wide) or with the result shifted by ±1, ±10 or ±100
 * (Layout.Stacked). SetValue passes the level through TimedExerciseBase.Model and draws formulas
 * through RetryWhile with IsRejected and a limit of 20. It then records the chosen text in a
 * five-entry history, so recent formulas are rejected.
 */
using System;
using System.Linq;
using Core;
using Core2;
using App.Strings;
using Game;
using NumberWords;

namespace Exercises2
{
    internal class FormulaPuzzle : TimedExerciseBase, ICounter
    {
        private readonly BoundedList<string> history;
        /// <summary>
        /// Shifts for wrong results; while operands are drawn, every shift must keep the result
        /// within 1 to 1000.
        /// </summary>
        private static readonly int[] Offsets = {100, -100, 1, -1, 10, -10};

        public FormulaPuzzle()
        {
            Category = StringTable.ArithmeticCategory();
            Title4 = StringTable.FormulaName();
            Pacer = new AdaptiveLevel(Stage, Tier);
            history = new BoundedList<string>(5);
            Hint = ExpressionFormatter.GetInstance().betweenStart;
            Explanation = ExpressionFormatter.GetInstance().betweenEnd;
        }

        public override void SetValue(int p)
        {
            Model(TimedExerciseBase.Model(p));
            base.SetModel(RandomUtil.RetryWhile<Placement>(CreateUniqueFormula, IsRejected, 20));
            // The text is recorded only after the model is set, so IsRejected compares later draws
            // against formulas actually shown.
            history.Add(((ContentItem) ((Stopwatch<Placement>) this).Model()).Content());
        }

        private Placement CreateFormula()
        {
            var placement = new Placement();
            var flag = RandomUtil.NextBool();
            int num;
            int num2;
            int num4;
            var text = StringTable.Text163();
            // The offsets in random order; the stacked case takes one entry from this order.
            var array = RandomUtil.ShuffledCopy<int>(Offsets);
            if (flag)
            {
                bool flag2;
                do
                {
                    num = RandomUtil.GetRandom().Next(100, 1000);
                    num2 = RandomUtil.GetRandom().Next(100, 1000);
                    num4 = num + num2;
                    // A sum is kept only if it is at most 1000 and HasCarry is false, e.g. 420 +
                    // 350 = 770, whose shifted results 670 to 870 all fit.
                    flag2 = num4 <= 1000 && !RandomUtil.HasCarry(num, num2);
                    if (!flag2)
                    {
                        continue;
                    }
                    foreach (var num5 in array)
                    {
                        if (num4 + num5 <= 0 || num4 + num5 > 1000)
                        {
                            flag2 = false;
                            break;
                        }
                    }
                } while (!flag2);
                text = ExpressionFormatter.GetInstance().plusSymbol;
            }
            else
            {
                bool flag3;
                do
                {
                    num = RandomUtil.GetRandom().Next(101, 1000);
                    // The subtrahend is drawn below the minuend, so the difference is positive.
                    // The offset check also rejects any difference of 100 or less, since
                    // subtracting 100 would leave it at or below 0: 760 - 230 = 530 passes, while
                    // 480 - 400 = 80 is rejected.
                    num2 = RandomUtil.GetRandom().Next(100, num);
                    num4 = num - num2;
                    flag3 = num4 > 0 && !RandomUtil.HasLowerDigit(num, num2);
                    if (!flag3)
                    {
                        continue;
                    }
                    foreach (var num6 in array)
                    {
                        if (num4 + num6 <= 0 || num4 + num6 > 1000)
                        {
                            flag3 = false;
                            break;
                        }
                    }
                } while (!flag3);
                text = ExpressionFormatter.GetInstance().minusSymbol;
            }
            // Half the time the true result is shown; otherwise one randomly chosen offset is
            // added to it.
            if (RandomUtil.NextBool())
            {
                placement.Position = Layout.Wide;
                placement.Content(FormatFormula(num, text, num2, num4));
            }
            else
            {
                placement.Position = Layout.Stacked;
                var num7 = RandomUtil.GetRandom().Next(0, array.Length);
                placement.Content(FormatFormula(num, text, num2, num4 + array[num7]));
            }
            return placement;
        }

        protected string FormatFormula(int p, string q, int r, int s)
        {
            // PadLeft(3) right-aligns the result to three characters, so 70 is written as " 70".
            return string.Format(StringTable.FormulaFormat(), p, q, r, s.ToString().PadLeft(3));
        }

        private Placement CreateUniqueFormula()
        {
            return Model(new Func<Placement>(CreateFormula));
        }

        /// <summary>
        /// Rejects a missing placement, or one whose text is among the last five recorded.
        /// </summary>
        private bool IsRejected(Placement p)
        {
            return p == null || history.Contains(((ContentItem) p).Content());
        }
    }
}
