/*
 * Declares a subclass with no members; the base quiz supplies all behavior.
 */
using Exercises3;

namespace Localization.Phrases
{
	internal class ZeroPhraseFormatter : SequenceQuiz
	{
	}
}
