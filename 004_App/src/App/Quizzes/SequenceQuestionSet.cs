/*
 * Asks for a number whose digit at a given position equals a stated digit. The prompt pairs that
 * digit with a unit word, and the options are numbers built with RandomUtil.ReplaceDigit. SetValue
 * picks a builder by level. Each builder stores its digit in lastDigit, draws a number, writes the
 * prompt through AddUnitWord and fills the options through FillAnswers. SetValue keeps
 * regenerating until lastDigit differs from its value before the call, so two consecutive
 * questions never use the same digit.
 */
namespace App.Quizzes
{
	using App.Strings;
	using Core;
	using Core2;
	using Game;
	using NumberWords;
	using System;
	using System.Collections.Generic;

	internal class SequenceQuestionSet
		: CoreBalloonSelector, ICounter
	{
		private const int MinNumber = 1000;
		/// <summary>
		/// Next excludes its upper bound, so numbers drawn with these limits run from 1000 to
		/// 999999.
		/// </summary>
		private const int MaxNumber = 1000000;
		private const int SingleCount = 1;
		private const int DigitLimit = 10;
		/// <summary>
		/// Starts at -1, which no builder produces, so the first SetValue loop runs exactly once.
		/// </summary>
		private int lastDigit = -1;
		/// <summary>
		/// Indexed by position. The builders only use positions 1 to 6, so they never read the
		/// first entry.
		/// </summary>
		private readonly string[] units = new string[] {
			StringTable.Text163(),
			StringTable.UnitText1(),
			StringTable.UnitText2(),
			StringTable.UnitText3(),
			StringTable.UnitText4(),
			StringTable.UnitText5(),
			StringTable.UnitText6(),
		};

		public SequenceQuestionSet()
		{
			category = StringTable.SequenceCategory();
			leafName = StringTable.SequenceName();

			range = new AdaptiveLevel(maximum, minimum);
		}

		public override void SetValue(int level)
		{
			Func<QuizContent> generator;
			if (level == 0)
			{
				generator = CreateLowPositionQuestion;
			}
			else if (level == 1)
			{
				generator = CreateMiddlePositionQuestion;
			}
			else
			{
				generator = CreateHighPositionQuestion;
			}

			int previousDigit = lastDigit;
			do
			{
				SetModel(generator());
			} while (previousDigit == lastDigit);
		}

		private QuizContent CreateLowPositionQuestion()
		{
			// The low level uses position 1 or 2 with 3 or 4 options; the middle level uses
			// position 3 or 4 with 3 to 5 options.
			int position = RandomUtil.GetRandom().NextDouble() < 0.5 ? 1 : 2;

			QuizContent ret = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 5);
			int digit = RandomUtil.GetRandom().Next(1, 10);
			lastDigit = digit;
			int number = RandomUtil.GetRandom().Next(MinNumber, MaxNumber);
			number = RandomUtil.ReplaceDigit(number, position, digit);
			AddUnitWord(ret, digit, position);
			FillAnswers(ret, MinNumber, MaxNumber, count, digit, position, number);

			return ret;
		}

		private QuizContent CreateMiddlePositionQuestion()
		{
			int position = RandomUtil.GetRandom().NextDouble() < 0.5 ? 3 : 4;

			QuizContent ret = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 6);
			int digit = RandomUtil.GetRandom().Next(1, 10);
			lastDigit = digit;
			int number = RandomUtil.GetRandom().Next(MinNumber, MaxNumber);
			number = RandomUtil.ReplaceDigit(number, position, digit);
			AddUnitWord(ret, digit, position);
			FillAnswers(ret, MinNumber, MaxNumber, count, digit, position, number);

			return ret;
		}

		private QuizContent CreateHighPositionQuestion()
		{
			// Next(4, 7) gives position 4, 5 or 6 in a number from 100000 to 999999, always with
			// five options.
			int position = RandomUtil.GetRandom().Next(4, 7);

			QuizContent ret = new QuizContent();
			int digit = RandomUtil.GetRandom().Next(1, 10);
			lastDigit = digit;
			int lowerBound = (int)Math.Pow(10, 5);
			int upperBound = (int)Math.Pow(10, 6);
			int number = RandomUtil.GetRandom().Next(lowerBound, upperBound);
			number = RandomUtil.ReplaceDigit(number, position, digit);
			AddUnitWord(ret, digit, position);
			FillAnswers(ret, lowerBound, upperBound, 5, digit, position, number);

			return ret;
		}

		protected virtual void AddUnitWord(QuizContent content, int digit, int position)
		{
			string unit = units[position];
			if (digit == SingleCount)
			{
				// When the digit is 1, every trailing 's' character is removed from the unit word.
				unit = unit.TrimEnd(new char[] { 's' });
			}

			if (digit != SingleCount || position != 2)
			{
				((ContentItem)content).Content(string.Format(StringTable.UnitCountFormat(), digit, unit));
				return;
			}
			((ContentItem)content).Content(string.Format(StringTable.UnitCountFormat(), digit, unit));
		}

		private void FillAnswers(QuizContent ret, int lowerBound, int upperBound, int count, int digit, int position, int number)
		{
			// Only the correct digit is ever in this list. Distractors therefore avoid that digit
			// but may share a digit with each other, including 0.
			List<int> usedDigits = new List<int>(count - 1)
			{
				digit
			};
			Answer[] items = new Answer[count];
			// The correct option starts at index 0, and the shuffle below decides where it ends
			// up.
			items[0] = new Answer(RandomUtil.FormatDigits(number), true);
			for (int i = 1; i < count; i++)
			{
				int other = RandomUtil.GetRandom().Next(lowerBound, upperBound);
				int otherDigit;
				do
				{
					otherDigit = RandomUtil.GetRandom().Next(0, DigitLimit);
				}
				while (usedDigits.Contains(otherDigit));
				other = RandomUtil.ReplaceDigit(other, position, otherDigit);
				items[i] = new Answer(RandomUtil.FormatDigits(other), false);
			}
			RandomUtil.Shuffle<Answer>(items);
			// Clearing first ensures the options list holds exactly these count items.
			ret.Content().Clear();
			foreach (Answer item in items)
			{
				ret.Content().Add(item);
			}
		}
	}
}
