/*
 * Adds no members; all behavior is inherited from its base task.
 */
using Quiz;

namespace Localization.Phrases
{
	internal class GenderRangeBlank : MixedArithmeticTask
	{
	}
}
