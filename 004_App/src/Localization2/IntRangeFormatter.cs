/*
 * Gives IntervalQuiz its between, below and above phrasings. Each inserts the raw, unformatted
 * integers into its own StringTable template.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class IntRangeFormatter : IntervalQuiz
	{
		protected override string FormatBetween(int p, int q)
		{
			return string.Format(StringTable.Text1325(), p, q);
		}
		protected override string FormatBelow(int p)
		{
			return string.Format(StringTable.Text1343(), p);
		}
		protected override string FormatAbove(int p)
		{
			return string.Format(StringTable.Text1344(), p);
		}
	}
}
