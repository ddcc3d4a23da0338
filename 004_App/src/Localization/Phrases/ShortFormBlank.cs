/*
 * Declares a subclass with no members; the base task supplies all behavior.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class ShortFormBlank : SequenceTask
	{
	}
}
