/*
 * Shows a product of two factors from 10 to 100 and offers 3 to 5 numeric options, with the
 * options drawn from 100 to 10000. Pairs are drawn so that none of the 20 most recent repeats. The
 * pair kept is the last one the state object generated.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class SumQuiz : CoreBalloonSelector
	{
		private BoundedList<RandomUtil.UnorderedPair<int, int>> History;

		#region override
		public SumQuiz()
		{
			category = StringTable.MultiplyDivideCategory();
			leafName = StringTable.SumQuizTitle();
			this.SetModel(new QuizContent());
			History = new BoundedList<RandomUtil.UnorderedPair<int, int>>(20);
		}

		public override void SetValue(int index)
		{
			SumQuiz.SumState state = new SumQuiz.SumState();
			state.Owner = this;
			((Stopwatch<QuizContent>)this).Model().Content().Clear();
			// random
			state.Pair = RandomUtil.MakeUnorderedPair<int, int>(0, 0);
			RandomUtil.RetryWhile<RandomUtil.UnorderedPair<int, int>>(new Func<RandomUtil.UnorderedPair<int, int>>(state.Generate), new Func<RandomUtil.UnorderedPair<int, int>, bool>(state.IsNew), 20);
			// Recorded so that later calls reject the pair while it stays among the 20 kept. The
			// prompt below places StringTable.Text338 on both sides of the times symbol.
			this.History.Add(state.Pair);
			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(string.Concat(new object[]
			{
				state.Pair.First,
				StringTable.Text338(),
				ExpressionFormatter.GetInstance().timesSymbol,
				StringTable.Text338(),
				state.Pair.Second
			}));
			RandomUtil.FillIntOptions(
				RandomUtil.GetRandom().Next(3, 6),
				((Stopwatch<QuizContent>)this).Model().Content(),
				state.Pair.First * state.Pair.Second,
				100, 10000,
				1, 6,
				new Func<int, string>(RandomUtil.FormatDigits),
				null);
		}
		#endregion

		private sealed class SumState
		{
			public RandomUtil.UnorderedPair<int, int> Pair;
			public SumQuiz Owner;

			public RandomUtil.UnorderedPair<int, int> Generate()
			{
				this.Pair.First = RandomUtil.GetRandom().Next(10, 101);
				this.Pair.Second = RandomUtil.GetRandom().Next(10, 101);
				return this.Pair;
			}

			public bool IsNew(RandomUtil.UnorderedPair<int, int> pair)
			{
				// Reports true for a pair already in History.
				return this.Owner.History.Contains(pair);
			}
		}
	}
}
