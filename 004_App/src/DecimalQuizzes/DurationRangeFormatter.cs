/*
 * Formats each question by filling its two integers into one string-table template.
 */
using App.Strings;
using Quiz;

namespace DecimalQuizzes
{
    internal class DurationRangeFormatter : DivisionQuiz
    {
        protected override string FormatQuestion(int p, int q)
        {
            return string.Format(StringTable.iU(), p, q);
        }
    }
}
