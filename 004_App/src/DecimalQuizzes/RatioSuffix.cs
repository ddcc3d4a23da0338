/*
 * Declares a subclass with no members; the base quiz supplies all behavior.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class RatioSuffix : MultiplicationTableQuiz
	{
	}
}
