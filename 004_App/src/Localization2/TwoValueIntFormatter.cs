/*
 * Fills FractionQuiz's StringTable template with p as {0} and q as {1}, unformatted.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class TwoValueIntFormatter : FractionQuiz
	{
		protected override string FormatFraction(int p, int q)
		{
			return string.Format(StringTable.Text1324(), p, q);
		}
	}
}
