/*
 * Fills SplitNumberQuiz's split text by placing both numbers into the StringTable.TK() format
 * string.
 */
namespace Exercises
{
    using App.Strings;
    using Exercises3;

    internal class RangeFormatter: SplitNumberQuiz
    {
        protected override string FormatSplit(int first, int second)
        {
           return string.Format(StringTable.TK(), first, second);
        }
    }
}
