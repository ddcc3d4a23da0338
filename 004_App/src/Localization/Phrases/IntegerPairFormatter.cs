/*
 * Formats a fraction by placing both integers into one string-table template.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class IntegerPairFormatter : FractionQuiz
    {
        protected override string FormatFraction(int p, int q)
        {
            return string.Format(StringTable.ru(), p, q);
        }
    }
}
