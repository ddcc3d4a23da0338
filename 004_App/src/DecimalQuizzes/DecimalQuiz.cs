/*
 * Supplies the CoinProblemGenerator base with its problem text by filling two decimals and an
 * integer into one string-table template.
 */
using System;
using App.Strings;

namespace DecimalQuizzes {
	internal class DecimalQuiz : Quiz.CoinProblemGenerator
	{
		protected override string FormatProblem(decimal v1, decimal v2, int i)
		{
			return String.Format(StringTable.Su(), v1, v2, i);
		}
	}
}
