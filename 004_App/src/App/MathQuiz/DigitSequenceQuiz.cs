/*
 * Shows a four-digit number through the expression formatter and offers 3 to 5 numeric options,
 * one correct and the rest made by changing one digit. Values are drawn so that none of the 100
 * most recent ones repeats, and the options are then shuffled.
 */
using System;
using System.Linq;
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;

namespace App.MathQuiz
{
	class DigitSequenceQuiz : CoreBalloonSelector
	{
		private BoundedList<int> acc;

		#region override
		public DigitSequenceQuiz()
		{
			category = StringTable.NumbersCategory();
			leafName = StringTable.DigitSequenceQuizTitle();
			acc = new BoundedList<int>(100);
			base.SetModel(new QuizContent());
		}

		public override void SetValue(int index)
		{
			DigitSequenceQuiz.DigitState state = new DigitSequenceQuiz.DigitState();
			state.Owner = this;
			((Stopwatch<QuizContent>)this).Model().Content().Clear();
			// random
			state.Value = 0;
			RandomUtil.RetryWhile<int>(new Func<int>(state.Generate), new Func<int, bool>(state.IsNew), 20);
			acc.Add(state.Value);

			((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(RandomUtil.Capitalize(ExpressionFormatter.GetInstance().rootNode.Format(state.Value)));

			int tmpNums = RandomUtil.GetRandom().Next(3, 6);

			// Unfilled slots hold 0. They never clash with a candidate, because ChangeDigit keeps
			// the leading digit of a value of at least 1000.
			int[] tmpList = new int[tmpNums];
			tmpList[0] = state.Value;

			// 正解は一つにして、出力します。
			((Stopwatch<QuizContent>)this).Model().Content().Add(new Answer(RandomUtil.FormatDigits(state.Value), true));

			int[] tmpSingleDigits = RandomUtil.ToDigits((long)state.Value);

			int i = 1;
			while(i < tmpNums)
			{
				int rnd = ChangeDigit(tmpSingleDigits);

				if(!tmpList.Contains(rnd))
				{
					tmpList[i] = rnd;
					((Stopwatch<QuizContent>)this).Model().Content().Add(new Answer(RandomUtil.FormatDigits(rnd), false));
					i++;
				}
			}

			RandomUtil.Shuffle<Answer>(((Stopwatch<QuizContent>)this).Model().Content());
		}
		#endregion

		/// <summary>
		/// Treats digits[0] as the most significant digit and never changes it. The new digit
		/// differs from the old one, so the result differs from the input. Example: 4729 with
		/// position 2 set to 5 gives 4759.
		/// </summary>
		private static int ChangeDigit(int[] digits)
		{
			int index = RandomUtil.GetRandom().Next(1, digits.Length);
			int digit;
			do
			{
				digit = RandomUtil.GetRandom().Next(0, 10);
			} while(digits[index] == digit);

			int result = 0;
			int place = (int)Math.Pow(10d, (double)(digits.Length - 1));
			for(int i = 0; i < digits.Length; i++)
			{
				if(i != index)
				{
					result += place * digits[i];
				}
				else
				{
					result += place * digit;
				}
				place /= 10;
			}
			return result;
		}

		private sealed class DigitState
		{
			public int Value;
			public DigitSequenceQuiz Owner;

			public int Generate()
			{
				return this.Value = RandomUtil.GetRandom().Next(1000, 10000);
			}

			public bool IsNew(int n3)
			{
				return this.Owner.acc.Contains(n3);
			}
		}
	}
}
