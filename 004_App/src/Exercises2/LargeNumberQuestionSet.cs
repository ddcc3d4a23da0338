/*
 * Builds addition questions that add a single digit 1 to 9, times 1000, 10000 or 100000, to a
 * number from the same digit range. The builders redraw while RandomUtil.HasCarry reports a carry.
 * FillAnswers then writes the operands in random order and adds the sum plus distractors that
 * differ from it by the level's unit, by 1 or by 10, keeping only values inside the level's range.
 * The options are not shuffled; the correct one is placed at a random index.
 */
namespace Exercises2
{
	using App.Strings;
	using Core;
	using Core2;
	using Game;
	using NumberWords;

	internal class LargeNumberQuestionSet
		: CoreBalloonSelector, ICounter
	{
		public LargeNumberQuestionSet()
		{
			category = StringTable.LargeNumberCategory();
			leafName = StringTable.LargeNumberName();

			range = new AdaptiveLevel(maximum, minimum);
		}

		public override void SetValue(int level)
		{
			if (level == 0)
			{
				SetModel(CreateThousandsQuestion());
				return;
			}
			if (level == 1)
			{
				SetModel(CreateTenThousandsQuestion());
				return;
			}
			SetModel(CreateHundredThousandsQuestion());
		}

		private QuizContent CreateThousandsQuestion()
		{
			QuizContent content = new QuizContent();
			// Level 0 offers 3 or 4 options and level 1 offers 3 to 5, before FillAnswers caps the
			// count.
			int count = RandomUtil.GetRandom().Next(3, 5);
			int first, second;
			do
			{
				first = RandomUtil.GetRandom().Next(1, 10) * 1000;
				second = RandomUtil.GetRandom().Next(1000, 10000);
			} while (RandomUtil.HasCarry(first, second));
			int[] offsets = new int[] { 1000, -1000, 1, -1, 10, -10 };
			FillAnswers(content, count, first, second, offsets, 1000, 10000);
			return content;
		}

		private QuizContent CreateTenThousandsQuestion()
		{
			QuizContent content = new QuizContent();
			int count = RandomUtil.GetRandom().Next(3, 6);
			int first, second;
			do
			{
				first = RandomUtil.GetRandom().Next(1, 10) * 10000;
				second = RandomUtil.GetRandom().Next(10000, 100000);
			} while (RandomUtil.HasCarry(first, second));
			int[] offsets = new int[] { 10000, -10000, 1, -1, 10, -10 };
			FillAnswers(content, count, first, second, offsets, 10000, 100000);
			return content;
		}

		private QuizContent CreateHundredThousandsQuestion()
		{
			QuizContent content = new QuizContent();
			int first, second;
			do
			{
				first = RandomUtil.GetRandom().Next(1, 10) * 100000;
				second = RandomUtil.GetRandom().Next(100000, 1000000);
			} while (RandomUtil.HasCarry(first, second));
			int[] offsets = new int[] { 100000, -100000, 1, -1, 10, -10 };
			// Level 2 shows five options and so uses five of six offsets when the range
			// allows.
			FillAnswers(content, 5, first, second, offsets, 100000, 1000000);
			return content;
		}

		private void FillAnswers(QuizContent content, int count, int first, int second, int[] offsets, int lowerBound, int upperBound)
		{
			// Counts the offsets whose result stays in [lowerBound, upperBound). At level 0 a sum
			// of 9500 loses +1000, because 10500 is not below 10000, which leaves 5 valid offsets.
			int sum = first + second;
			int valid = 0;
			foreach (int offset in offsets)
			{
				if (lowerBound <= sum + offset && sum + offset < upperBound)
				{
					valid++;
				}
			}
			// Capping count at valid + 1 guarantees that the inner while below finds an in-range
			// offset for every distractor without running past the array.
			if (count > valid + 1)
			{
				count = valid + 1;
			}
			int correctIndex = RandomUtil.GetRandom().Next(0, count);
			if (RandomUtil.NextBool())
			{
				((ContentItem)content).Content(FormatNumbers(first, second));
			}
			else
			{
				((ContentItem)content).Content(FormatNumbers(second, first));
			}

			int j = 0;
			for (int i = 0; i < count; i++)
			{
				Answer answer = new Answer();
				if (i != correctIndex)
				{
					// Skips out-of-range offsets, so the distractors use the remaining offsets in
					// array order.
					while (lowerBound > sum + offsets[j] || sum + offsets[j] >= upperBound)
					{
						j++;
					}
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

		[MethodMarker]
		protected virtual string FormatNumbers(int first, int second)
		{
			string firstText = RandomUtil.FormatDigits(first);
			string secondText = RandomUtil.FormatDigits(second);
			return string.Format(StringTable.SumFormat(), firstText, secondText);
		}
	}
}
