/*
 * Fills the AdditionSubtractionPuzzle texts. Sums put p and q into template Text1653 and
 * differences put them into Text1654, in slots 0 and 1 each time.
 */
namespace Dutch.Formatting
{
    using Core2;
    using Exercises3;

    internal class PairFormatterLower : AdditionSubtractionPuzzle
    {
        protected override string FormatSumText(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1653(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1654(), p, q);
        }
    }
}
