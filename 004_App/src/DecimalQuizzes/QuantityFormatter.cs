/*
 * Formats split texts for two or three parts, each filling its integers into its own string-table
 * template in argument order.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class QuantityFormatter : SplitSumExercise
    {
        protected override string FormatTwoParts(int p, int q)
        {
            return string.Format(StringTable.SE(), p, q);
        }

        protected override string FormatThreeParts(int p, int q, int r)
        {
            return string.Format(StringTable.SO(), p, q, r);
        }
    }
}
