/*
 * Formats a problem by filling two decimals and an integer into one string-table template.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class DecimalTripleFormatter : CoinProblemGenerator
    {
        protected override string FormatProblem(decimal p, decimal q, int r)
        {
            return string.Format(StringTable.rT(), p, q, r);
        }
    }
}
