/*
 * Customizes ScaleTrial with StringTable.sy() as the format for three integers, and with
 * StringTable.mH() and mh() as the first and second labels.
 */
namespace Localization2
{
    using App.Strings;
    using Quiz;

    internal class IntTripleLabelFormatter: ScaleTrial
    {
        protected override string FormatResult(int first, int second, int third)
        {
            return string.Format(StringTable.sy(), first, second, third);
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
