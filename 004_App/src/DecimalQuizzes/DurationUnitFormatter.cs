/*
 * Adds no members; all of its behavior comes from the base quiz.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class DurationUnitFormatter : ThreeNumberQuiz
	{
	}
}
