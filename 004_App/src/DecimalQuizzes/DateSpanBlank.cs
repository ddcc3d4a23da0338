/*
 * Declares a subclass with no members; the base class supplies all behavior.
 */
using Quiz;

namespace DecimalQuizzes
{
	internal class DateSpanBlank : FactorPairTask
	{
	}
}
