/*
 * Supplies the DigitCardTask base with a fixed prompt, answer text that pairs base10 with the
 * FormatDigits form of convert, and each card's ToString output.
 */
using System;
using App.Strings;
using Core2;
using NumberWords.Forms;

namespace NumberWords.Forms
{
	internal class TokenQuiz : Quiz.DigitCardTask
	{
		protected override string FormatPrompt()
		{
			return StringTable.sI();
		}

		protected override string FormatAnswerText(int base10, int convert)
		{
			return String.Format(StringTable.gj(), base10, RandomUtil.FormatDigits(convert));
		}

		protected override string FormatCard(Quiz.DigitCardTask.DigitCard seat)
		{
			return seat.ToString();
		}
	}
}
