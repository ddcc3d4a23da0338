/*
 * Shows a comparison statement between two numbers and asks whether it is true or false, using the
 * two patterns picked in the constructor as the choices. truthSelector decides each question. On 0
 * the statement shows the actual relation and truePattern is the expected action. Otherwise the
 * relation is reversed and falsePattern is expected. The three level builders differ only in how
 * they make the two numbers.
 */
namespace App.Quizzes
{
	using App.Strings;
	using Core2;
	using Game;
	using NumberWords;
	using System;
	using System.Collections.Generic;

	internal class SymbolComparisonQuestionSet
		: CoreNestedSelector, ICounter
	{
		private readonly Pattern truePattern;
		private readonly Pattern falsePattern;
		private WeightedSelector truthSelector;

		public SymbolComparisonQuestionSet()
		{
			category = StringTable.SymbolCategory();
			leafName = StringTable.SymbolName();

			Pattern[] patterns = ActionPicker.PickPatterns(2);
			truePattern = patterns[0];
			falsePattern = patterns[1];

			range = new AdaptiveLevel(maximum, minimum);
			truthSelector = new WeightedSelector(2);

			SetItems(new List<ActionItem>());
			// Item order fixes the labels: the first item carries truePattern and the second
			// carries falsePattern.
			Items().Add(new ActionItem(GetFirstLabel(), truePattern));
			Items().Add(new ActionItem(GetSecondLabel(), falsePattern));
		}

		public override void SetValue(int level)
		{
			if (level == 0)
			{
				SetModel(CreateDigitCountQuestion());
				return;
			}
			if (level == 1)
			{
				SetModel(CreateSingleDigitQuestion());
				return;
			}
			SetModel(CreateTailDigitsQuestion());
		}

		private ActionContent CreateDigitCountQuestion()
		{
			ActionContent ret = new ActionContent();
			int leftLength = 5;
			// Left always has five digits, and right has four or six. So right is either 1000 to
			// 9999, making left greater, or 100000 to 999999, making left smaller.
			int rightLength = RandomUtil.NextBool() ? 4 : 6;
			int left = RandomUtil.GetRandom().Next((int)Math.Pow(10, leftLength - 1), (int)Math.Pow(10, leftLength));
			int right = RandomUtil.GetRandom().Next((int)Math.Pow(10, rightLength - 1), (int)Math.Pow(10, rightLength));
			// Pick 0 shows the true relation and expects truePattern; any other pick shows the
			// reverse and expects falsePattern. For 12345 and 6789 this means "greater" on 0 and
			// "less" otherwise.
			if (truthSelector.Pick() == 0)
			{
				ret.Content(left > right ? FormatGreater(left, right) : FormatLess(left, right));
				ret.Action(truePattern);
			}
			else
			{
				ret.Content(left > right ? FormatLess(left, right) : FormatGreater(left, right));
				ret.Action(falsePattern);
			}
			return ret;
		}

		private ActionContent CreateSingleDigitQuestion()
		{
			ActionContent ret = new ActionContent();
			int length = RandomUtil.GetRandom().Next(4, 7);
			int left = RandomUtil.GetRandom().Next((int)Math.Pow(10, length - 1), (int)Math.Pow(10, length));
			// The digit at position length is read and replaced with a different non-zero digit.
			// As a result, right differs from left in exactly that one position.
			int digit = RandomUtil.DigitAt(left, length);
			int replacement;
			do
			{
				replacement = RandomUtil.GetRandom().Next(1, 10);
			} while (replacement == digit);
			int right = RandomUtil.ReplaceDigit(left, length, replacement);
			if (truthSelector.Pick() == 0)
			{
				ret.Content(left > right ? FormatGreater(left, right) : FormatLess(left, right));
				ret.Action(truePattern);
			}
			else
			{
				ret.Content(left > right ? FormatLess(left, right) : FormatGreater(left, right));
				ret.Action(falsePattern);
			}

			return ret;
		}

		private ActionContent CreateTailDigitsQuestion()
		{
			ActionContent ret = new ActionContent();
			int length = RandomUtil.GetRandom().Next(4, 7);
			int left = RandomUtil.GetRandom().Next((int)Math.Pow(10, length - 1), (int)Math.Pow(10, length));
			int[] digits = RandomUtil.ToDigits((long)left);
			int[] changedDigits = new int[digits.Length];
			// Copies length entries, so ToDigits must return at least length entries for left.
			Array.Copy(digits, changedDigits, length);
			do
			{
				// Redraws the last three entries, starting at index length - 3. For length 5 these
				// are indices 2, 3 and 4. It repeats until the rebuilt number differs from left.
				for (int i = length - 4 + 1; i < length; i++)
				{
					changedDigits[i] = RandomUtil.GetRandom().Next(0, 10);
				}
			} while (RandomUtil.FromDigits(changedDigits) == left);
			while (changedDigits[0] == 0)
			{
				changedDigits[0] = RandomUtil.GetRandom().Next(1, 10);
			}

			int right = RandomUtil.FromDigits(changedDigits);

			if (truthSelector.Pick() == 0)
			{
				ret.Content(left > right ? FormatGreater(left, right) : FormatLess(left, right));
				ret.Action(truePattern);
			}
			else
			{
				ret.Content(left > right ? FormatLess(left, right) : FormatGreater(left, right));
				ret.Action(falsePattern);
			}

			return ret;
		}

		/// <summary>
		/// The labels and formats are virtual, so a subclass can change the wording without
		/// touching the question logic.
		/// </summary>
		[MethodMarker]
		protected virtual string GetFirstLabel()
		{
			return StringTable.TrueLabel();
		}

		[MethodMarker]
		protected virtual string GetSecondLabel()
		{
			return StringTable.FalseLabel();
		}

		[MethodMarker]
		protected virtual string FormatGreater(int left, int right)
		{
			return string.Format(StringTable.GreaterFormat(), RandomUtil.FormatDigits(left), RandomUtil.FormatDigits(right));
		}

		[MethodMarker]
		protected virtual string FormatLess(int left, int right)
		{
			return string.Format(StringTable.LessFormat(), RandomUtil.FormatDigits(left), RandomUtil.FormatDigits(right));
		}
	}
}
