/*
 * Writes each CountingTrial value by filling the RandomUtil.FormatDigits output for it into a
 * string-table template.
 */
using System;
using App.Strings;
using Core2;

namespace NumberWords.Forms {
	internal class LongQuiz : Quiz.CountingTrial
	{
		protected override string FormatValue(long value)
		{
			var word = RandomUtil.FormatDigits(value);
			return String.Format(StringTable.sf(), word);
		}
	}
}
