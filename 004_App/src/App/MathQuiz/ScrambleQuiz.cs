/*
 * Presents multiplication statements that are either true or off by 1, 10 or 100, and the layout
 * records which: Wide for true and Stacked for false. The index chooses the factor pool and,
 * through the Question model, LongLimit, MediumLimit or ShortLimit. SetValue retries through the
 * owner's Model builder while the result is null or its text is among the last five shown.
 */
using System;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class ScrambleQuiz : TimedExerciseBase, ICounter
	{
		private const Layout CorrectLayout = Layout.Wide;
		private const Layout WrongLayout = Layout.Stacked;

		private static readonly int[] ONE = new int[]{ 2, 3, 4 };
		private static readonly int[] TWO = new int[]{ 4, 5, 6, 7 };
		private static readonly int[] THREE = new int[]{ 7, 8, 9 };
		private BoundedList<string> RepeatProtect;

		public ScrambleQuiz()
		{
			Category = StringTable.MultiplyDivideCategory();
			Title4 = StringTable.ScrambleQuizTitle();
			Pacer = new AdaptiveLevel(Stage, Tier);
			this.Hint = ExpressionFormatter.GetInstance().betweenStart;
			this.Explanation = ExpressionFormatter.GetInstance().betweenEnd;

			RepeatProtect = new BoundedList<string>(5);
		}

		public override void SetValue(int index)
		{
			ScrambleQuiz.ScrambleState state = new ScrambleQuiz.ScrambleState();
			state.Owner = this;
			if(index == 0)
			{
				state.Source = new Func<Placement>(this.One);
			}
			else if(index == 1)
			{
				state.Source = new Func<Placement>(this.Two);
			}
			else
			{
				state.Source = new Func<Placement>(this.Three);
			}
			this.SetModel(RandomUtil.RetryWhile<Placement>(new Func<Placement>(state.Build), new Func<Placement, bool>(state.IsUnique), 20));
			this.RepeatProtect.Add(((ContentItem)((Stopwatch<Placement>)this).Model()).Content());
		}

		private Placement One()
		{
			Placement placement = new Placement();
			this.Operation(placement, ONE);
			((Question)this).Model(Question.LongLimit);
			return placement;
		}

		private Placement Two()
		{
			Placement placement = new Placement();
			this.Operation(placement, TWO);
			((Question)this).Model(Question.MediumLimit);
			return placement;
		}

		private Placement Three()
		{
			Placement placement = new Placement();
			this.Operation(placement, THREE);
			((Question)this).Model(Question.ShortLimit);
			return placement;
		}

		private void Operation(Placement placement, int[] numbers)
		{
			int item = RandomUtil.RandomItem<int>(numbers);

			// 10 - 100 - 1000
			int num = RandomUtil.GetRandom().Next(10, 1000 / item);

			// num runs from 10 to 1000/item - 1, keeping the product below 1000. Item 9 allows up
			// to 110, which gives a product of 990.
			int num2 = num * item;

			if(RandomUtil.NextBool())
			{
				placement.Content(this.FormatProduct(num, item, num2));
				placement.Position = CorrectLayout;
				return;
			}
			// The product lies between 20 and 998, so at most two offsets fall outside 1..999:
			// minus 100 at or below 100, and plus 10 and plus 100 near the top. The loop therefore
			// reaches an in-range value within the first five entries.
			int[] array = new int[]{ num2 - 100, num2 - 10, num2 - 1, num2 + 1, num2 + 10, num2 + 100 };
			RandomUtil.Shuffle<int>(array);
			int num3 = array[0];
			for(int i = 0; i < 6; i++)
			{
				if(0 < num3 && num3 < 1000)
				{
					break;
				}
				num3 = array[i];
			}
			placement.Content(this.FormatProduct(num, item, num3));
			placement.Position = WrongLayout;
		}

		/// <summary>
		/// Called with the two factors first and their product third, plus the times symbol.
		/// </summary>
		protected string FormatProduct(int Quotient, int Divisor, int Dividend)
		{
			return string.Format(StringTable.ProductCheckFormat(), new object[]
			{
				Quotient,
				Divisor,
				Dividend,
				ExpressionFormatter.GetInstance().timesSymbol
			});
		}

		private sealed class ScrambleState
		{
			public ScrambleQuiz Owner;
			public Func<Placement> Source;

			public Placement Build()
			{
				return this.Owner.Model(this.Source);
			}

			/// <summary>
			/// True means retry, for a null result or for text already shown.
			/// </summary>
			public bool IsUnique(Placement p)
			{
				return p == null || this.Owner.RepeatProtect.Contains(((ContentItem)p).Content());
			}
		}
	}
}
