/*
 * Declares a subclass with no members; its base class supplies everything.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class DurationUnitBlank : TripleSumQuiz
	{
	}
}
