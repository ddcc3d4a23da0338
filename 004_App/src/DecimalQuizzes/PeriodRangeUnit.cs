/*
 * Adds no members of its own; every behavior comes from the base puzzle.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class PeriodRangeUnit : MixedOperationPuzzle
	{
	}
}
