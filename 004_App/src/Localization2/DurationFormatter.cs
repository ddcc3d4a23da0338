/*
 * Builds the PlaceValueLesson prompt by formatting both long values with RandomUtil.FormatDigits,
 * then inserting them into a StringTable template.
 */
using Core2;
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class DurationFormatter : PlaceValueLesson
	{
		protected override string FormatValues(long p, long q)
		{
			return string.Format(StringTable.Text1971(), RandomUtil.FormatDigits(p), RandomUtil.FormatDigits(q));
		}
	}
}
