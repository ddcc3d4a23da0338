/*
 * Declares a subclass with no members; the base level supplies all behavior.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class ScoreBlank : PairSumLevel
	{
	}
}
