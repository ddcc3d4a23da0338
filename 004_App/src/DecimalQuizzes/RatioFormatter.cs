/*
 * Supplies four templates to its base level: two-operand sum and difference, and three-operand sum
 * and difference chains, each filled with its integers in argument order. The two-operand
 * templates are the ones PeriodRangeFormatter uses.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class RatioFormatter : EquationLevel
    {
        protected override string FormatSum(int p, int q)
        {
            return string.Format(StringTable.SE(), p, q);
        }

        protected override string FormatDifference(int p, int q)
        {
            return string.Format(StringTable.Se(), p, q);
        }

        protected override string FormatSumChain(int p, int q, int r)
        {
            return string.Format(StringTable.SR(), p, q, r);
        }

        protected override string FormatDifferenceChain(int p, int q, int r)
        {
            return string.Format(StringTable.SO(), p, q, r);
        }
    }
}
