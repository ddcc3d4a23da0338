/*
 * Declares a subclass with no members; the base class supplies all behavior.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class MeasureBlank : DifferenceTableExercise
	{
	}
}
