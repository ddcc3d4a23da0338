/*
 * Adds no members of its own; every behavior comes from the base level.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class ScoreUnit : ChoicePickLevel
	{
	}
}
