/*
 * Gives an OrderingQuiz its ascending prompt Text902 and descending prompt Text903, the entries
 * DutchNumberFormatter stores as notWord and existsWord.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterFive : OrderingQuiz
    {
        protected override string AscendingPrompt()
        {
            return StringTable.Text902();
        }

        protected override string DescendingPrompt()
        {
            return StringTable.Text903();
        }
    }
}
