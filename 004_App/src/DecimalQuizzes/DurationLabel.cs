/*
 * Gives the base quiz its intro and outro texts, both taken from the string table.
 */
using App.Strings;
using Quiz;

namespace DecimalQuizzes
{
    internal class DurationLabel : ProductQuiz
    {
        protected override string GetIntro()
        {
            return StringTable.Lt();
        }

        protected override string GetOutro()
        {
            return StringTable.LU();
        }
    }
}
