/*
 * Builds percent-of questions whose options are whole numbers near the answer. SetValue chooses a
 * builder by level, then regenerates while the question text matches, ignoring case, a text held
 * in usedQuestions. It then records the accepted text there. Every builder puts the correct answer
 * first, appends distractors from the fixed offsets -1, 1, -2, 2 in that order, and shuffles the
 * list.
 */
namespace Exercises2
{
	using App.Strings;
	using Core;
	using Core2;
	using Game;
	using NumberWords;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	internal class ComparisonQuestionSet
		: CoreGridSelector, ICounter
	{
		private BoundedList<string> usedQuestions;

		public ComparisonQuestionSet()
		{
			category = StringTable.ComparisonCategory();
			leafName = StringTable.ComparisonName();

			range = new AdaptiveLevel(maximum, minimum);

			// Holds accepted question texts for the repeat check in SetValue.
			usedQuestions = new BoundedList<string>(5);
		}

		public override void SetValue(int level)
		{
			Func<QuizContent> generator;
			if (level == 0)
			{
				generator = CreatePercentOfHundredQuestion;
			}
			else if (level == 1)
			{
				generator = CreateLargePercentQuestion;
			}
			else
			{
				generator = CreateQuarterPercentQuestion;
			}

			// Repeats until the generated text is not among the recent ones. The check reads the
			// text back from the model that SetModel just stored.
			do
			{
				SetModel(generator());
			} while (usedQuestions.Contains(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content(), StringComparer.OrdinalIgnoreCase));
			usedQuestions.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
		}

		private QuizContent CreatePercentOfHundredQuestion()
		{
			QuizContent content = new QuizContent();

			decimal percent = RandomUtil.GetRandom().Next(4, 101);
			// A percent of 100 is the percent itself, so 37 gives 37.
			int answer = (int)(percent / 100m * 100m);
			((ContentItem)content).Content(FormatComparison(percent, 100m));
			content.Content().Add(new Answer(answer.ToString(), true));

			int[] offsets = new int[] { -1, 1, -2, 2, -3, 3 };
			int count = RandomUtil.GetRandom().Next(4, 6);
			// count is 4 or 5, so three or four distractors are added and j never passes the
			// fourth offset. With answer 37 and count 4, the distractors are 36, 38 and 35.
			for (int i = 0, j = 0; i < count - 1 && j < offsets.Length; i++, j++)
			{
				content.Content().Add(new Answer((answer + offsets[j]).ToString(), false));
			}
			RandomUtil.Shuffle<Answer>(content.Content());

			return content;
		}

		private QuizContent CreateLargePercentQuestion()
		{
			QuizContent content = new QuizContent();
			decimal[] percents = new decimal[] { 50, 200, 300 };
			// Each ratio sits at the same index as its percent, with whole = factor * Value and
			// answer = factor * Key. For 200% and factor 15, the question is about 15 and the
			// answer is 30. For 50%, the question is about 30 and the answer is 15.
			KeyValuePair<int, int>[] ratios = new KeyValuePair<int, int>[] { new KeyValuePair<int, int>(1, 2), new KeyValuePair<int, int>(2, 1), new KeyValuePair<int, int>(3, 1) };

			int index = RandomUtil.GetRandom().Next(0, percents.Length);
			decimal percent = percents[index];
			KeyValuePair<int, int> ratio = ratios[index];

			int factor = RandomUtil.GetRandom().Next(10, 50);
			int whole = factor * ratio.Value;
			int answer = factor * ratio.Key;

			((ContentItem)content).Content(FormatComparison(percent, whole));
			content.Content().Add(new Answer(answer.ToString(), true));

			int[] offsets = new int[] { -1, 1, -2, 2, -3, 3 };
			int count = RandomUtil.GetRandom().Next(4, 6);
			for (int i = 0, j = 0; i < count - 1 && j < offsets.Length; i++, j++)
			{
				content.Content().Add(new Answer((answer + offsets[j]).ToString(), false));
			}
			RandomUtil.Shuffle<Answer>(content.Content());

			return content;
		}

		private QuizContent CreateQuarterPercentQuestion()
		{
			QuizContent content = new QuizContent();
			decimal[] percents = new decimal[] { 25, 50, 75 };
			KeyValuePair<int, int>[] ratios = new KeyValuePair<int, int>[] { new KeyValuePair<int, int>(1, 4), new KeyValuePair<int, int>(1, 2), new KeyValuePair<int, int>(3, 4) };

			int index = RandomUtil.GetRandom().Next(0, percents.Length);
			decimal percent = percents[index];
			KeyValuePair<int, int> ratio = ratios[index];

			// Factors 2 to 19 keep the quarter fractions whole. For example, 75% with factor 3
			// gives whole 12 and answer 9.
			int factor = RandomUtil.GetRandom().Next(2, 20);
			int whole = factor * ratio.Value;
			int answer = factor * ratio.Key;

			((ContentItem)content).Content(FormatComparison(percent, whole));
			content.Content().Add(new Answer(answer.ToString(), true));

			int[] offsets = new int[] { -1, 1, -2, 2, -3, 3 };
			int count = RandomUtil.GetRandom().Next(4, 6);
			for (int i = 0, j = 0; i < count - 1 && j < offsets.Length; i++, j++)
			{
				content.Content().Add(new Answer((answer + offsets[j]).ToString(), false));
			}
			RandomUtil.Shuffle<Answer>(content.Content());

			return content;
		}

		[MethodMarker]
		protected virtual string FormatComparison(decimal percent, decimal whole)
		{
			return string.Format(StringTable.PercentOfFormat(), percent, whole);
		}
	}
}
