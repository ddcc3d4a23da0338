/*
 * Adds no members of its own; every behavior comes from the base class.
 */
using Exercises3;

namespace DecimalQuizzes
{
	internal class CountBlank : MultiDigitPuzzle
	{
	}
}
