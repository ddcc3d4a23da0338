/*
 * Declares a subclass with no members; the base lesson supplies all behavior.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class BlankFormatterA : PlaceValueLesson
	{
	}
}
