/*
 * Fills the TimesTablePuzzle texts. p and q go into Text1704 for products and into Text1701 for
 * quotients, the same templates PairFormatterSix uses.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterFive : TimesTablePuzzle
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
