/*
 * Formats a CoinProblemGenerator problem by inserting two decimals and an integer into a
 * StringTable template, in that order.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class ThreeValueDecimalFormatter : CoinProblemGenerator
	{
		protected override string FormatProblem(decimal p, decimal q, int r)
		{
			return string.Format(StringTable.Text1966(), p, q, r);
		}
	}
}
