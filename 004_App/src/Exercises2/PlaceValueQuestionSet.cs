/*
 * Builds addition questions whose wrong options differ from the sum by a single place value. Each
 * level builder draws two operands, redrawing while RandomUtil.HasCarry reports a carry. It then
 * shuffles a set of distinct nonzero offsets and passes them to FillAnswers. FillAnswers writes
 * the pair in random order through FormatPair and places the sum at a random index. The other
 * slots take the shuffled offsets in turn, so every distractor differs from the sum and from the
 * other distractors.
 */
namespace Exercises2
{
	using App.Strings;
	using Core;
	using Core2;
	using Game;
	using NumberWords;
	using System;

	internal class PlaceValueQuestionSet
		: CoreGridSelector, ICounter
	{
		public PlaceValueQuestionSet()
		{
			category = StringTable.PlaceValueCategory();
			leafName = StringTable.PlaceValueName();

			range = new AdaptiveLevel(maximum, minimum);
		}

		public override void SetValue(int level)
		{
			if (level == 0)
			{
				SetModel(CreateRoundNumbersQuestion());
				return;
			}
			if (level == 1)
			{
				SetModel(CreateShortNumbersQuestion());
				return;
			}
			SetModel(CreateLongNumbersQuestion());
		}

		private QuizContent CreateRoundNumbersQuestion()
		{
			QuizContent content = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 5);
			RandomUtil.GetRandom().Next(1, 9);
			int first, second, firstUnit, secondUnit, firstDigit;
			do
			{
				// One operand is a digit from 2 to 8 times 1000 and the other is a digit times
				// 10000, in random order.
				firstDigit = RandomUtil.GetRandom().Next(2, 9);
				int secondDigit = RandomUtil.GetRandom().Next(2, 9);
				if (RandomUtil.NextBool())
				{
					firstUnit = (int)Math.Pow(10, 3);
					secondUnit = (int)Math.Pow(10, 4);
				}
				else
				{
					firstUnit = (int)Math.Pow(10, 4);
					secondUnit = (int)Math.Pow(10, 3);
				}
				first = firstDigit * firstUnit;
				second = secondDigit * secondUnit;
			} while (RandomUtil.HasCarry(first, second) || first == second);
			// Four offsets and 3 or 4 options leave enough offsets for the at most three
			// distractors needed.
			int[] offsets = new int[] { firstUnit, -firstUnit, secondUnit, -secondUnit };
			RandomUtil.Shuffle<int>(offsets);
			FillAnswers(content, count, first, second, offsets);
			return content;
		}

		private QuizContent CreateShortNumbersQuestion()
		{
			QuizContent content = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 6);
			RandomUtil.GetRandom().Next(1, 9);
			int length = RandomUtil.RandomItem<int>(new int[] { 4, 5 });
			int first, second;
			do
			{
				first = (int)RandomUtil.RandomLeadingDigitNumber(length);
				second = (int)RandomUtil.RandomNumberOfLength(length);
			} while (RandomUtil.HasCarry(first, second));
			int unit = (int)Math.Pow(10, length - 1);
			// For length 4 the unit is 1000. A sum of 5432 can then get distractors 6432, 4432,
			// 5532, 5332, 5442 or 5422.
			int[] offsets = new int[] { unit, -unit, unit / 10, -unit / 10, unit / 100, -unit / 100 };
			RandomUtil.Shuffle<int>(offsets);
			FillAnswers(content, count, first, second, offsets);
			return content;
		}

		private QuizContent CreateLongNumbersQuestion()
		{
			QuizContent content = new QuizContent();
			RandomUtil.GetRandom().Next(1, 9);
			int length = RandomUtil.RandomItem<int>(new int[] { 5, 6 });
			int first, second;
			do
			{
				first = (int)RandomUtil.RandomLeadingDigitNumber(length);
				second = (int)RandomUtil.RandomNumberOfLength(length);
			} while (RandomUtil.HasCarry(first, second));
			int unit = (int)Math.Pow(10, length - 1);
			int[] offsets = new int[] { unit, -unit, unit / 10, -unit / 10, unit / 100, -unit / 100, unit / 1000, -unit / 1000 };
			RandomUtil.Shuffle<int>(offsets);
			// Eight offsets cover the four distractors needed for five options.
			FillAnswers(content, 5, first, second, offsets);
			return content;
		}

		private void FillAnswers(QuizContent content, int count, int first, int second, int[] offsets)
		{
			int correctIndex = RandomUtil.GetRandom().Next(0, count);
			int sum = first + second;
			if (RandomUtil.NextBool())
			{
				((ContentItem)content).Content(FormatPair(first, second));
			}
			else
			{
				((ContentItem)content).Content(FormatPair(second, first));
			}

			int j = 0;
			for (int i = 0; i < count; i++)
			{
				Answer answer = new Answer();
				if (i != correctIndex)
				{
					// j counts the distractors written so far and stays below count - 1, which
					// each builder keeps within the length of offsets.
					answer.Text(RandomUtil.FormatDigits(sum + offsets[j]));
					answer.IsCorrect(false);
					j++;
				}
				else
				{
					answer.Text(RandomUtil.FormatDigits(sum));
					answer.IsCorrect(true);
				}
				content.Content().Add(answer);
			}
		}

		/// <summary>
		/// Fills PlaceValueFormat with both numbers and with the plus and blank symbols from the
		/// shared ExpressionFormatter instance.
		/// </summary>
		protected string FormatPair(int first, int second)
		{
			string firstText = RandomUtil.FormatDigits(first);
			string secondText = RandomUtil.FormatDigits(second);
			return string.Format(StringTable.PlaceValueFormat(), new object[] { firstText, secondText, ExpressionFormatter.GetInstance().plusSymbol, ExpressionFormatter.GetInstance().blankSymbol });
		}
	}
}
