/*
 * Fills the TimesTableChoicePuzzle texts with the templates PairFormatterFive uses: Text1704 for
 * products and Text1701 for quotients.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterSix : TimesTableChoicePuzzle
    {
        protected override string FormatProductText(int p, int q)
        {
            return string.Format(StringTable.Text1704(), p, q);
        }

        protected override string FormatQuotientText(int p, int q)
        {
            return string.Format(StringTable.Text1701(), p, q);
        }
    }
}
