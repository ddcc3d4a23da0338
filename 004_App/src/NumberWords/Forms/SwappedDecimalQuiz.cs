/*
 * Formats the PercentageQuiz values into one template, filling v2 in before v1.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class SwappedDecimalQuiz : Quiz.PercentageQuiz
	{
		protected override string FormatValues(decimal v1, decimal v2)
		{
			return String.Format(StringTable.SV(), v2, v1);
		}
	}
}
