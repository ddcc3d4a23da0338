/*
 * Formats a prompt by filling two integers into a string-table template.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class ScoreFormatter : PairPickLevel
    {
        protected override string FormatPrompt(int p, int q)
        {
            return string.Format(StringTable.SE(), p, q);
        }
    }
}
