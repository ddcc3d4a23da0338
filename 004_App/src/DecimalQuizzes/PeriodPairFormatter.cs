/*
 * Produces product and quotient texts by filling two integers into string-table templates, the
 * same pair PeriodAltPairFormatter uses.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class PeriodPairFormatter : TimesTablePuzzle
    {
        protected override string FormatProductText(int p, int q)
        {
            return string.Format(StringTable.Sl(), p, q);
        }

        protected override string FormatQuotientText(int p, int q)
        {
            return string.Format(StringTable.SK(), p, q);
        }
    }
}
