/*
 * Supplies the prompt and hint texts for its base puzzle, both read directly from the string
 * table.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class PeriodLabel : TimesTableHintPuzzle
    {
        protected override string FormatPrompt()
        {
            return StringTable.Lt();
        }

        protected override string FormatHintText()
        {
            return StringTable.LU();
        }
    }
}
