/*
 * Fills all four text hooks of TimesTableHintPuzzle. The product and quotient texts for three
 * integers use StringTable.sy() and Tb(), the formats IntTripleLabelFormatter and
 * IntTripleFormatterA use, and the prompt and hint come from mH() and mh().
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class TripleFormatterG: TimesTableHintPuzzle
    {
        protected override string FormatProductText(int first, int second, int third)
        {
            return string.Format(StringTable.sy(), first, second, third);
        }

        protected override string FormatQuotientText(int first, int second, int third)
        {
            return string.Format(StringTable.Tb(), first, second, third);
        }

        protected override string FormatPrompt()
        {
            return StringTable.mH();
        }

        protected override string FormatHintText()
        {
            return StringTable.mh();
        }
    }
}
