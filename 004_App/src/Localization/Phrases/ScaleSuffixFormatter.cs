/*
 * Supplies its base quiz's forward and reverse prompt strings, both read from the string table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class ScaleSuffixFormatter : ComparisonQuiz
    {
        protected override string Parent()
        {
            return StringTable.Lt();
        }

        protected override string ReversePrompt()
        {
            return StringTable.LU();
        }
    }
}
