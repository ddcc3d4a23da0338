/*
 * Declares a subclass with no members; the base class supplies all behavior.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class BlankFormatterC : ThousandsLesson
	{
	}
}
