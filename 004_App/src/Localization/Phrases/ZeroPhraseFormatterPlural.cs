/*
 * Adds no members of its own; every behavior comes from the base quiz.
 */
using Exercises3;

namespace Localization.Phrases
{
	internal class ZeroPhraseFormatterPlural : OperationTripleQuiz
	{
	}
}
