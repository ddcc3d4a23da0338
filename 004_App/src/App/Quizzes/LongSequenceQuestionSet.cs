/*
 * Builds multiple-choice questions around one random number of four, five or six digits, with the
 * length chosen by level in SetValue. Each builder draws the number, sets the question text
 * through Model, and passes the number to FillAnswers. FillAnswers adds distinct values offset
 * from that number and then shuffles them.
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

	internal class LongSequenceQuestionSet
		: CoreGridSelector, ICounter
	{
		public LongSequenceQuestionSet()
		{
			category = StringTable.LongSequenceCategory();
			leafName = StringTable.LongSequenceName();

			range = new AdaptiveLevel(maximum, minimum);
		}

		/// <summary>
		/// Level 0 gives four digits and level 1 gives five. Every other level, including negative
		/// ones, gives six.
		/// </summary>
		public override void SetValue(int level)
		{
			if (level == 0)
			{
				SetModel(CreateFourDigitQuestion());
				return;
			}
			if (level == 1)
			{
				SetModel(CreateFiveDigitQuestion());
				return;
			}
			SetModel(CreateSixDigitQuestion());
		}

		private QuizContent CreateFourDigitQuestion()
		{
			QuizContent content = new QuizContent();
			int length = 4;
			// A four- or five-digit value fits in int, while the six-digit builder keeps the long
			// returned by RandomNumberOfLength.
			int number = (int)RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(Model((long)number));
			FillAnswers(content, length, (long)number, length);
			return content;
		}

		private QuizContent CreateFiveDigitQuestion()
		{
			QuizContent content = new QuizContent();
			int length = 5;
			int number = (int)RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(Model((long)number));
			FillAnswers(content, length, (long)number, length);
			return content;
		}

		private QuizContent CreateSixDigitQuestion()
		{
			QuizContent content = new QuizContent();
			int length = 6;
			long number = RandomUtil.RandomNumberOfLength(length);
			((ContentItem)content).Content(Model(number));
			// This is the only builder where count and length differ: six digits still produce
			// five options.
			FillAnswers(content, 5, number, length);
			return content;
		}

		private void FillAnswers(QuizContent content, int count, long number, int length)
		{
			List<long> usedValues = new List<long>(count);
			int correctIndex = RandomUtil.GetRandom().Next(0, count);
			long value, offset;
			int i = 0;
			while (i < count)
			{
				// Next excludes its upper bound, so the argument runs from 1 to length - 1. For
				// length 4 that is 1, 2 or 3.
				offset = RandomUtil.RandomLeadingDigitNumber(RandomUtil.GetRandom().Next(1, length));
				if (i != correctIndex)
				{
					// Only the entry at correctIndex keeps a positive offset, so it is the one
					// option whose value lies above number.
					offset = -offset;
				}
				value = number + offset;
				if (usedValues.Contains(value))
				{
					// A repeated value is dropped without advancing i, so the loop keeps drawing
					// until it has count distinct values.
					continue;
				}
				usedValues.Add(value);
				content.Content().Add(new Answer(RandomUtil.FormatDigits(value), i == correctIndex));
				i++;
			}
			// The shuffle sets the final order; correctIndex only decided which entry received the
			// positive offset.
			RandomUtil.Shuffle<Answer>(content.Content());
		}

		[MethodMarker]
		protected virtual string Model(long number)
		{
			string numberText = RandomUtil.FormatDigits(number);
			return string.Format(StringTable.LongSequenceFormat(), numberText);
		}
	}
}
