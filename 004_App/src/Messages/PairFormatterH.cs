/*
 * Supplies AdditionSubtractionPuzzle's sum and difference texts from StringTable.mq() and mp(),
 * matching IntPairFormatterB; ChoiceFactoryC returns it for Phase.Paused.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterH: AdditionSubtractionPuzzle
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
