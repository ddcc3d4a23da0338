/*
 * Gives AdditionTask its sum and difference texts by formatting both integers with
 * StringTable.mq() and mp(); PairFormatterH uses the same two formats.
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class IntPairFormatterB: AdditionTask
    {
        protected override string FormatSumText(int first, int second)
        {
            return string.Format(StringTable.mq(), first, second);
        }

        protected override string FormatDifferenceText(int first, int second)
        {
            return string.Format(StringTable.mp(), first, second);
        }
    }
}
