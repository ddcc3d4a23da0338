/*
 * Adds no members of its own; every behavior comes from the base trial.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class BlankFormatterD : MultiplicationTrial
	{
	}
}
