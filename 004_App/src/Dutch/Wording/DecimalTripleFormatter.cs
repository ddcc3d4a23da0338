/*
 * Formats a CoinProblemGenerator problem by placing two decimals and an integer into Text923, the
 * template of FormatDecimalRange.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class DecimalTripleFormatter : CoinProblemGenerator
    {
        protected override string FormatProblem(decimal p, decimal q, int r)
        {
            return string.Format(StringTable.Text923(), p, q, r);
        }
    }
}
