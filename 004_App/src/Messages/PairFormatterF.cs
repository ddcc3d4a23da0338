/*
 * Gives TimesTablePuzzle its product and quotient texts, formatting the two integers with
 * StringTable.mr() and mP(); PairFormatterG supplies the same pair for another base class.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterF: TimesTablePuzzle
    {
        protected override string FormatProductText(int first, int second)
        {
            return string.Format(StringTable.mr(), first, second);
        }

        protected override string FormatQuotientText(int first, int second)
        {
            return string.Format(StringTable.mP(), first, second);
        }
    }
}
