/*
 * Supplies OrderingQuiz's ascending and descending prompts, each a fixed StringTable entry.
 */
using App.Strings;
using Exercises3;
using Quiz;

namespace Localization2
{
	internal class CaptionFormatter : OrderingQuiz
	{
		protected override string AscendingPrompt()
		{
			return StringTable.Text1968();
		}
		protected override string DescendingPrompt()
		{
			return StringTable.Text1969();
		}
	}
}
