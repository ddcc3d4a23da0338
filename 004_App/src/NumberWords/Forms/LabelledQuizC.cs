/*
 * Gives the SeriesLesson base its primary and secondary labels, both from the string table.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizC : Quiz.SeriesLesson
	{
		protected override string PrimaryLabel()
		{
			return StringTable.SZ();
		}

		protected override string SecondaryLabel()
		{
			return StringTable.Sz();
		}
	}
}
