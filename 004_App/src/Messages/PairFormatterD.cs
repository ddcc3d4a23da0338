/*
 * Phrases DivisionQuiz's question from two integers with StringTable.iU() as the format.
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterD: DivisionQuiz
    {
        protected override string FormatQuestion(int first, int second)
        {
            return string.Format(StringTable.iU(), first, second);
        }
    }
}
