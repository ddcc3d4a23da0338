/*
 * Fills two decimal values into one string-table template to form the displayed text.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class DecimalPairFormatter : PercentageQuiz
    {
        protected override string FormatValues(decimal p, decimal q)
        {
            return string.Format(StringTable.rt(), p, q);
        }
    }
}
