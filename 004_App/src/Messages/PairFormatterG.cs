/*
 * Applies the same product and quotient formats as PairFormatterF, mr() and mP(), to
 * TimesTableChoicePuzzle; ChoiceFactoryB creates it for Phase.Paused.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterG: TimesTableChoicePuzzle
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
