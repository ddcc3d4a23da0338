/*
 * Gives a ComparisonQuiz its Parent text Text895 and its reverse prompt Text896; both are fixed.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterSix : ComparisonQuiz
    {
        protected override string Parent()
        {
            return StringTable.Text895();
        }

        protected override string ReversePrompt()
        {
            return StringTable.Text896();
        }
    }
}
