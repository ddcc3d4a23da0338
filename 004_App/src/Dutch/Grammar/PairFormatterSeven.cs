/*
 * Fills the AdditionSubtractionPuzzle texts from Text906 for sums and Text904 for differences, the
 * templates DutchNumberFormatter uses in FormatGreaterThan and FormatLessThan.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterSeven : AdditionSubtractionPuzzle
    {
        protected override string FormatSumText(int p, int q)
        {
            return string.Format(StringTable.Text906(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q)
        {
            return string.Format(StringTable.Text904(), p, q);
        }
    }
}
