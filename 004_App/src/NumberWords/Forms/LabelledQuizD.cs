/*
 * Gives the RoundingTrial base its first and second labels, both from the string table.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizD : Quiz.RoundingTrial
	{
		protected override string GetFirstLabel()
		{
			return StringTable.SZ();
		}

		protected override string GetSecondLabel()
		{
			return StringTable.Sz();
		}
	}
}
