/*
 * Adds no members; all behavior is inherited from its base quiz.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class RatioWordUnit : OperationTripleQuiz
	{
	}
}
