/*
 * Fills product and quotient texts from two string-table templates; the quotient template is the
 * one DurationPairFormatter uses, and PeriodPairFormatter uses both.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class PeriodAltPairFormatter : TimesTableChoicePuzzle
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
