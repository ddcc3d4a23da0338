/*
 * Formats each question by placing both integers into one string-table template.
 */
using App.Strings;
using Quiz;

namespace DecimalQuizzes
{
    internal class DurationPairFormatter : MixedChoiceQuiz
    {
        protected override string FormatQuestion(int p, int q)
        {
            return string.Format(StringTable.SK(), p, q);
        }
    }
}
