/*
 * Adds no members; all behavior is inherited from its base lesson.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class BlankFormatterB : ProductGridLesson
	{
	}
}
