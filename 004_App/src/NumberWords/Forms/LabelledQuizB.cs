/*
 * Gives the ComparisonQuiz base the two string-table texts returned by Parent and ReversePrompt.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizB : Quiz.ComparisonQuiz
	{
		protected override string Parent()
		{
			return StringTable.SZ();
		}

		protected override string ReversePrompt()
		{
			return StringTable.Sz();
		}
	}
}
