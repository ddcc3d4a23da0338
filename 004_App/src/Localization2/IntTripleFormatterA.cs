/*
 * Customizes DivisibilityTrial: the triple text uses StringTable.Tb() as its format, and the two
 * labels come from StringTable.mH() and mh(), the same pair several other formatters return.
 */
namespace Localization2
{
    using App.Strings;
    using Quiz;

    internal class IntTripleFormatterA: DivisibilityTrial
    {
        protected override string FormatTriple(int first, int second, int third)
        {
            return string.Format(StringTable.Tb(), first, second, third);
        }

        protected override string GetFirstLabel()
        {
            return StringTable.mH();
        }

        protected override string GetSecondLabel()
        {
            return StringTable.mh();
        }
    }
}
