/*
 * Fills PercentageQuiz's StringTable template with q as {0} and p as {1}.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class TwoValueDecimalFormatter : PercentageQuiz
	{
		protected override string FormatValues(decimal p, decimal q)
		{
			return string.Format(StringTable.Text1346(), q, p);
		}
	}
}
