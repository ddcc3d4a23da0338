/*
 * Supplies the FractionQuiz base with its text by filling both integers into one template.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class IntegerPairQuiz : Quiz.FractionQuiz
	{
		protected override string FormatFraction(int v1, int v2)
		{
			return String.Format(StringTable.Sv(), v1, v2);
		}
	}
}
