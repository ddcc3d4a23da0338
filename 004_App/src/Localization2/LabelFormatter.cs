/*
 * Supplies ComparisonQuiz's two fixed prompts. ReversePrompt reuses ClockFormatter's secondary
 * label entry.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class LabelFormatter : ComparisonQuiz
	{
		protected override string Parent()
		{
			return StringTable.Text1970();
		}
		protected override string ReversePrompt()
		{
			return StringTable.Text1315();
		}
	}
}
