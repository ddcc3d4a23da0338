/*
 * Adds no members; all behavior is inherited from its base level.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class RatioBlank : SumQuestionLevel
	{
	}
}
