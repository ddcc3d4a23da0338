/*
 * Fills two integers into sum and difference templates from the string table, the same pair
 * GenderRangeFormatter uses.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class PeriodRangeFormatter : AdditionSubtractionPuzzle
    {
        protected override string FormatSumText(int p, int q)
        {
            return string.Format(StringTable.SE(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q)
        {
            return string.Format(StringTable.Se(), p, q);
        }
    }
}
