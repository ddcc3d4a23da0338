/*
 * Builds PairPickLevel's prompt for two integers with the StringTable.mq() format.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterI: PairPickLevel
    {
        protected override string FormatPrompt(int first, int second)
        {
            return string.Format(StringTable.mq(), first, second);
        }
    }
}
