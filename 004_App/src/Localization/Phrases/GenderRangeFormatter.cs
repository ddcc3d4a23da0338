/*
 * Formats sum and difference texts from two integers with the same two string-table templates
 * PeriodRangeFormatter and RatioFormatter use.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class GenderRangeFormatter : AdditionTask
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
