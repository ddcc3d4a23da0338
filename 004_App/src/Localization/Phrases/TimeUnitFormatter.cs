/*
 * Adds no members; all behavior is inherited from its base trial.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class TimeUnitFormatter : ComparisonTrial
	{
	}
}
