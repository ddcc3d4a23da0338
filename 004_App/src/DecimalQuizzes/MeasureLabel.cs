/*
 * Adds no members of its own; every behavior comes from the base exercise.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class MeasureLabel : PairComparisonExercise
	{
	}
}
