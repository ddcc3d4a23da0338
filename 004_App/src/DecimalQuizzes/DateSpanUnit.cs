/*
 * Adds no members; all behavior is inherited from its base quiz.
 */
using Quiz;

namespace DecimalQuizzes
{
	internal class DateSpanUnit : MultiplyChoiceQuiz
	{
	}
}
