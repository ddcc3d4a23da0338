/*
 * Fills the AdditionTask texts: sums use Text906 and differences use Text904, the templates
 * PairFormatterSeven also uses.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterReverse : AdditionTask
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
