/*
 * Presents division statements to be judged true or false with two randomly picked button
 * patterns. Operation draws a divisor from the pool for the level and a quotient. It then states
 * either the true quotient with the correct button or a quotient off by 1 or 2 with the wrong
 * button. SetValue retries a generator while its text is among the last five shown, and records
 * the text it keeps.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class PatternQuiz : CoreNestedSelector, ICounter
	{
		private BoundedList<string> RepeatProtect;
		private readonly Pattern CorrectButton;
		private readonly Pattern WrongButton;
		private WeightedSelector Selector;
		/// <summary>
		/// Divisor pools for level 0, level 1 and level 2 or above.
		/// </summary>
		private static readonly int[] ONE = new int[]{ 2, 3, 4 };
		private static readonly int[] TWO = new int[]{ 4, 5, 6, 7 };
		private static readonly int[] THREE = new int[]{ 7, 8, 9 };

		public PatternQuiz()
		{
			category = StringTable.MultiplyDivideCategory();
			leafName = StringTable.PatternQuizTitle();

			Pattern[] Buttons = ActionPicker.PickPatterns(2);
			CorrectButton = Buttons[0];
			WrongButton = Buttons[1];

			range = new AdaptiveLevel(maximum, minimum);

			Selector = new WeightedSelector(2);
			base.SetItems((IList<ActionItem>)new List<ActionItem>());
			this.Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenStart, CorrectButton));
			this.Items().Add(new ActionItem(ExpressionFormatter.GetInstance().betweenEnd, WrongButton));

			RepeatProtect = new BoundedList<string>(5);
		}

		public override void SetValue(int index)
		{
			Func<ActionContent> func;
			if(index == 0)
			{
				func = this.One;
			}
			else if(index == 1)
			{
				func = this.Two;
			}
			else
			{
				func = this.Three;
			}
			((Stopwatch<ActionContent>)this).SetModel(RandomUtil.RetryWhile<ActionContent>(func, new Func<ActionContent, bool>(this.IsRepeated), 20));
			RepeatProtect.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
		}

		private ActionContent One()
		{
			ActionContent content = new ActionContent();
			this.Operation(content, ONE);
			return content;
		}

		private ActionContent Two()
		{
			ActionContent content = new ActionContent();
			this.Operation(content, TWO);
			return content;
		}

		private ActionContent Three()
		{
			ActionContent content = new ActionContent();
			this.Operation(content, THREE);
			return content;
		}

		private void Operation(ActionContent content, int[] numbers)
		{
			int item = RandomUtil.RandomItem<int>(numbers);
			// The quotient runs from 3 up to 1000/divisor - 1, so the dividend stays below 1000
			// and a wrong quotient of num - 2 is at least 1. Example: divisor 4 and quotient 50
			// give 200, shown with 50 when true or with 48, 49, 51 or 52 when false.
			int num = RandomUtil.GetRandom().Next(3, 1000 / item);
			int num2 = item * num;
			if(Selector.Pick() == 0)
			{
				content.Content(this.FormatProduct(num2, item, num));
				content.Action(CorrectButton);
				return;
			}
			int[] array = new int[]{ num - 2, num - 1, num + 1, num + 2 };
			RandomUtil.Shuffle<int>(array);
			content.Content(this.FormatProduct(num2, item, array[0]));
			content.Action(WrongButton);
		}

		protected string FormatProduct(int Dividend, int Divisor, int Quotient)
		{
			return string.Format(StringTable.ProductCheckFormat(), new object[]
			{
				Dividend,
				Divisor,
				Quotient,
				ExpressionFormatter.GetInstance().divideSymbol
			});
		}

		private bool IsRepeated(ActionContent p)
		{
			return this.RepeatProtect.Contains(((ContentItem)p).Content());
		}
	}
}
