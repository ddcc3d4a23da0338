/*
 * Supplies the prompt and hint texts the base exercise requests, each read straight from the
 * string table.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class CountLabel : CompareNumbersExercise
    {
        protected override string CreatePromptText()
        {
            return StringTable.Lt();
        }

        protected override string CreateHintText()
        {
            return StringTable.LU();
        }
    }
}
