/*
 * Gives the DivisibilityTrial base its first and second labels, both from the string table.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizE : Quiz.DivisibilityTrial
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
