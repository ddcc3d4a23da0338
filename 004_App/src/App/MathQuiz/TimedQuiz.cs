/*
 * Builds division-with-remainder items from ProductQuiz.GenerateProduct at three sizes, asking for
 * the missing remainder or the missing divisor. Options are filled from 1 to 10. Each builder
 * first draws a remainder, then asks GenerateUnique for a dividend and divisor that leave it while
 * avoiding the 10 most recent pairs. Index 0 asks for the remainder, index 1 and unlisted indices
 * for the divisor, and index 2 for either one on a coin flip.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class TimedQuiz : CoreBalloonSelector, ICounter
	{
		private BoundedList<RandomUtil.Pair<int, int>> SuccessN1N2;

		public TimedQuiz()
		{
			category = StringTable.DivisionCategory();
			leafName = StringTable.TimedQuizTitle();
			range = new AdaptiveLevel(maximum, minimum);
			this.SetModel(new QuizContent());

			SuccessN1N2 = new BoundedList<RandomUtil.Pair<int, int>>(10);
		}

		public override void SetValue(int index)
		{
			((Stopwatch<QuizContent>)this).Model().Content().Clear();
			switch(index)
			{
				case 0:
					this.Low();
					return;
				case 1:
				default:
					this.Mid();
					return;
				case 2:
					this.High();
					return;
			}
		}

		private void Low()
		{
			TimedQuiz.LowRangeState state = new TimedQuiz.LowRangeState();
			// Remainder 1..5 with dividends from 10 to 100. The divisor exceeds the remainder, so
			// integer division gives the quotient; for example, 87 / 7 is 12 with remainder 3.
			state.Value = RandomUtil.GetRandom().Next(1, 6);

			RandomUtil.Pair<int, int> r = RandomUtil.GenerateUnique<RandomUtil.Pair<int, int>>(SuccessN1N2, new Func<RandomUtil.Pair<int, int>>(state.Generate), 20);

			int quotient = r.First / r.Second;
			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingRemainderFormat(), r.First, r.Second, quotient));

			RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(3, 5), ((Stopwatch<QuizContent>)this).Model().Content(),
				state.Value,
				1, 10,
				1, 6,
				null, null);
		}
		private void Mid()
		{
			TimedQuiz.MidRangeState state = new TimedQuiz.MidRangeState();
			// Remainder 1..6 with dividends from 100 to 1000. The prompt shows the dividend,
			// quotient and remainder, and the divisor is the answer.
			state.Value = RandomUtil.GetRandom().Next(1, 7);

			RandomUtil.Pair<int, int> r = RandomUtil.GenerateUnique<RandomUtil.Pair<int, int>>(SuccessN1N2, new Func<RandomUtil.Pair<int, int>>(state.Generate), 20);

			int num = r.First / r.Second;
			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingDivisorFormat(), r.First, num, state.Value));

			RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(),
				r.Second,
				1, 10,
				1, 6,
				null, null);
		}
		private void High()
		{
			TimedQuiz.HighRangeState state = new TimedQuiz.HighRangeState();
			// Remainder 1..8 with dividends from 1000 to 10000; a remainder of 8 leaves 9 as the
			// only divisor. Unlike the smaller levels, the numbers in the prompt go through
			// FormatDigits.
			state.Value = RandomUtil.GetRandom().Next(1, 9);

			RandomUtil.Pair<int, int> r = RandomUtil.GenerateUnique<RandomUtil.Pair<int, int>>(SuccessN1N2, new Func<RandomUtil.Pair<int, int>>(state.Generate), 20);

			int quotient = r.First / r.Second;

			if(RandomUtil.NextBool())
			{
				((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingDivisorFormat(), RandomUtil.FormatDigits(r.First), RandomUtil.FormatDigits(quotient), state.Value));
				RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(),
					r.Second,
					1, 10,
					1, 6,
					null, null);
				return;
			}
			else
			{
				((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingRemainderFormat(), RandomUtil.FormatDigits(r.First), RandomUtil.FormatDigits(r.Second), RandomUtil.FormatDigits(quotient)));
				RandomUtil.FillIntOptions(RandomUtil.GetRandom().Next(4, 6), ((Stopwatch<QuizContent>)this).Model().Content(), state.Value,
					1, 10,
					1, 6,
					null, null);
			}
		}

		/// <summary>
		/// Fixes the range 10..100 and the remainder for the Generate delegate. The two classes
		/// below differ only in their range.
		/// </summary>
		private sealed class LowRangeState
		{
			public int Value;

			public RandomUtil.Pair<int, int> Generate()
			{
				return ProductQuiz.GenerateProduct(10, 100, this.Value);
			}
		}
		private sealed class MidRangeState
		{
			public int Value;

			public RandomUtil.Pair<int, int> Generate()
			{
				return ProductQuiz.GenerateProduct(100, 1000, this.Value);
			}
		}
		private sealed class HighRangeState
		{
			public int Value;

			public RandomUtil.Pair<int, int> Generate()
			{
				return ProductQuiz.GenerateProduct(1000, 10000, this.Value);
			}
		}
	}
}
