/*
 * Formats MultiplyChoiceQuiz's question from three integers using StringTable.QA().
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class TripleFormatterD: MultiplyChoiceQuiz
    {
        protected override string FormatQuestion(int first, int second, int third)
        {
            return string.Format(StringTable.QA(), first, second, third);
        }
    }
}
