/*
 * Supplies the IntervalQuiz base with three texts, one for between two bounds, one for below a
 * value and one for above a value, each from its own template.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class SingleValueQuiz : Quiz.IntervalQuiz
	{
		protected override string FormatBetween(int a, int b)
		{
			return String.Format(StringTable.SW(), a, b);
		}

		protected override string FormatBelow(int i)
		{
			return String.Format(StringTable.Sw(), i);
		}

		protected override string FormatAbove(int i)
		{
			return String.Format(StringTable.SX(), i);
		}
	}
}
