/*
 * Fills SeriesLesson's text hooks. FormatVolume runs its three integers through
 * RandomUtil.FormatDigits and inserts them into a StringTable template in order, and both labels
 * are fixed entries.
 */
using Core2;
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class ClockFormatter : SeriesLesson
	{
		protected override string FormatVolume(int p, int q, int r)
		{
			return string.Format(StringTable.Text1973(), RandomUtil.FormatDigits(p), RandomUtil.FormatDigits(q), RandomUtil.FormatDigits(r));
		}
		protected override string PrimaryLabel()
		{
			return StringTable.Text1314();
		}
		protected override string SecondaryLabel()
		{
			return StringTable.Text1315();
		}
	}
}
