/*
 * Formats FactorPairTask's factor text from two integers using StringTable.pz().
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterC: FactorPairTask
    {
        protected override string FormatFactorText(int first, int second)
        {
            return string.Format(StringTable.pz(), first, second);
        }
    }
}
