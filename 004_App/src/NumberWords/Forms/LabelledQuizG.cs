/*
 * Gives the LargeNumberTask base its Parent and GetHint texts, both from the string table.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizG : Quiz.LargeNumberTask
	{
		protected override string Parent()
		{
			return StringTable.SZ();
		}

		protected override string GetHint()
		{
			return StringTable.Sz();
		}
	}
}
