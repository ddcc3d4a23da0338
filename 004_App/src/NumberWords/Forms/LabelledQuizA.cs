/*
 * Gives the OrderingQuiz base its ascending and descending prompt texts from the string table.
 */
using App.Strings;

namespace NumberWords.Forms {
	internal class LabelledQuizA : Quiz.OrderingQuiz
	{
		protected override string AscendingPrompt()
		{
			return StringTable.SY();
		}

		protected override string DescendingPrompt()
		{
			return StringTable.Sy();
		}
	}
}
