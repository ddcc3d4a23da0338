/*
 * Builds addition or subtraction equations within 100 on a Question screen. SetValue sets one of
 * three limits by level, then asks RetryWhile for an equation from CreateUniqueEquation. It
 * retries while IsRecent finds the equation null or among the stored texts, then records the
 * chosen text. SetRotation lets the base class handle the answer first and then reports a win or
 * loss to difficulty.
 */
using Core;
using Core2;
using NumberWords;
using System;

namespace Exercises3
{
	internal class MixedOperationPuzzle : Question, ICounter
	{
		private AdaptiveLevel difficulty;
		private BoundedList<string> recentQuestions;
		public MixedOperationPuzzle()
		{
			((Stopwatch<Placement>)this).SetTargetCount(16);
			this.difficulty = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());
			this.recentQuestions = new BoundedList<string>(5);
			base.Hint = App.Strings.StringTable.Text329();
			base.Explanation = App.Strings.StringTable.Text048();
		}
		public int HighestLevel()
		{
			return 2;
		}
		public int InitialLevel()
		{
			return 1;
		}
		public override void Start()
		{
			this.SetValue(this.difficulty.GetLevel());
		}
		public void SetValue(int mode)
		{
			// Mode 0 uses LongLimit, mode 1 MediumLimit and any other mode ShortLimit.
			if (mode == 0)
			{
				this.Model(Question.LongLimit);
			}
			else
			{
				if (mode == 1)
				{
					this.Model(Question.MediumLimit);
				}
				else
				{
					this.Model(Question.ShortLimit);
				}
			}
            base.SetModel(RandomUtil.RetryWhile<Placement>(new Func<Placement>(this.CreateUniqueEquation), new Func<Placement, bool>(this.IsRecent), 20));
			this.recentQuestions.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
		}
		public override void SetRotation(bool correct)
		{
			base.SetRotation(correct);
			if (correct)
			{
				this.difficulty.RecordWin();
				return;
			}
			this.difficulty.RecordLoss();
		}
        private Placement CreateEquation()
        {
            Placement placement = new Placement();
            int first;
            int second;
            int result;
            if (RandomUtil.NextBool())
            {
                do
                {
                    // Operands run from 1 to 99, with a sum of at most 100 and no pair that
                    // HasCarry flags. Sums use the Wide layout.
                    first = RandomUtil.GetRandom().Next(1, 100);
                    second = RandomUtil.GetRandom().Next(1, 100);
                    result = first + second;
                }
                while (result > 100 || RandomUtil.HasCarry(first, second));
                placement.Position = Layout.Wide;
            }
            else
            {
                do
                {
                    // The second operand runs from 1 to first - 1, so the difference is at least
                    // 1, e.g. 64 - 21 = 43. Differences use the Stacked layout.
                    first = RandomUtil.GetRandom().Next(2, 100);
                    second = RandomUtil.GetRandom().Next(1, first);
                    result = first - second;
                }
                while (result < 0 || RandomUtil.HasLowerDigit(first, second));
                placement.Position = Layout.Stacked;
            }
            ((ContentItem)placement).Content(this.FormatText(first, second, result));
            return placement;
        }
        /// <summary>
        /// Receives the result as well as the operands, so the whole equation, e.g. 64, 21 and 43,
        /// goes into the text.
        /// </summary>
        [MethodMarker]
        protected virtual string FormatText(int first, int second, int result)
        {
            return string.Format((App.Strings.StringTable.EquationFormat()), first, second, result);
        }
        private Placement CreateUniqueEquation()
        {
            return this.Model(new Func<Placement>(this.CreateEquation));
        }
        private bool IsRecent(Placement placement)
        {
            // A null placement counts as recent, so a null from CreateUniqueEquation is treated
            // like a repeat.
            return placement == null || this.recentQuestions.Contains(((ContentItem)placement).Content());
        }
	}
}
