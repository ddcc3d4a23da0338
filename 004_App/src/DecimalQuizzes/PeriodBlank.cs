/*
 * Adds no members; all behavior is inherited from its base puzzle.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class PeriodBlank : SumPuzzle
	{
	}
}
