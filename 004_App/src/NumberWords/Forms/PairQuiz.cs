/*
 * Supplies the AdditionTask base with its sum and difference texts, each filling two numbers into
 * its own template.
 */
using System;
using App.Strings;

namespace NumberWords.Forms {
	internal class PairQuiz : Quiz.AdditionTask
	{
		protected override string FormatSumText(int coin, int add)
		{
			return String.Format(StringTable.sH(), coin, add);
		}

		protected override string FormatDifferenceText(int coin, int add)
		{
			return String.Format(StringTable.sh(), coin, add);
		}
	}
}
