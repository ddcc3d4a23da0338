/*
 * Fills the TimesTableChoicePuzzle texts by placing p and q into Text1671 for products and
 * Text1672 for quotients.
 */
namespace Dutch.Formatting
{
    using Exercises3;

    internal class PairFormatterUpper : TimesTableChoicePuzzle
    {
        protected override string FormatProductText(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1671(), p, q);
        }

        protected override string FormatQuotientText(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1672(), p, q);
        }
    }
}
