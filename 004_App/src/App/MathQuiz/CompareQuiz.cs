/*
 * Poses multiplication items from two factors between 10 and 100, hiding either one factor or the
 * product. It fills numeric answer options from the hidden value and a range. A per-call state
 * object draws the pair and checks it against the 20 most recent pairs, and SetValue uses the last
 * pair it drew.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class CompareQuiz : CoreGridSelector
	{
		private enum CompareChoice
		{
			First = 0,
			Second = 1,
			Product = 2
		}

		private BoundedList<RandomUtil.UnorderedPair<int, int>> SuccessN1N2;
		private ShuffledCycle<CompareChoice> Choices;

		public CompareQuiz()
		{
			category = StringTable.MultiplyDivideCategory();
			leafName = StringTable.CompareQuizTitle();
			this.SetModel(new QuizContent());
			SuccessN1N2 = new BoundedList<RandomUtil.UnorderedPair<int, int>>(20);
			Choices = new ShuffledCycle<CompareChoice>(new CompareChoice[0]);
		}

		public override void SetValue(int index)
		{
			CompareQuiz.CompareState state = new CompareQuiz.CompareState();
			state.Owner = this;
			((Stopwatch<QuizContent>)this).Model().Content().Clear();

			// random
			state.Pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
			// Generate writes each draw into state.Pair, and IsNew is true for a pair already in
			// the history. The value used below is the one left in state.Pair, not the return
			// value.
			RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(new Func<RandomUtil.UnorderedPair<int, int>>(state.Generate), new Func<RandomUtil.UnorderedPair<int, int>, bool>(state.IsNew), 20);

			this.SuccessN1N2.Add(state.Pair);

			int product = state.Pair.First * state.Pair.Second;

			int n1, min, max;

			switch(Choices.Next())
			{
				// Any other value takes the First branch. Example: factors 12 and 34 give 408.
				// First shows 34 and 408 with 12 as the answer in 10..100, while Product asks for
				// 408 in 100..10000.
				default:
				case CompareChoice.First:
					((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingFirstFactorFormat(), state.Pair.Second, RandomUtil.FormatDigits(product)));
					n1 = state.Pair.First;
					min = 10;
					max = 100;
					break;

				case CompareChoice.Second:
					((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.MissingSecondFactorFormat(), state.Pair.First, RandomUtil.FormatDigits(product)));
					n1 = state.Pair.Second;
					min = 10;
					max = 100;
					break;

				case CompareChoice.Product:
					((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Format(StringTable.ProductFormat(), state.Pair.First, state.Pair.Second));
					n1 = product;
					min = 100;
					max = 10000;
					break;
			}

			RandomUtil.FillIntOptions(
				RandomUtil.GetRandom().Next(3, 6),
				((Stopwatch<QuizContent>)this).Model().Content(),
				n1,
				min, max,
				1, 6,
				new Func<int, string>(RandomUtil.FormatDigits),
				null);
		}

		private sealed class CompareState
		{
			public RandomUtil.UnorderedPair<int, int> Pair;
			public CompareQuiz Owner;

			public RandomUtil.UnorderedPair<int, int> Generate()
			{
				this.Pair.First = RandomUtil.GetRandom().Next(10, 101);
				this.Pair.Second = RandomUtil.GetRandom().Next(10, 101);
				return this.Pair;
			}

			public bool IsNew(RandomUtil.UnorderedPair<int, int> pair)
			{
				return this.Owner.SuccessN1N2.Contains(pair);
			}
		}
	}
}
