/*
 * Formats a split by filling two integers into a string-table template.
 */
using App.Strings;
using Exercises3;

namespace Localization.Phrases
{
    internal class PairPhraseFormatter : SplitNumberQuiz
    {
        protected override string FormatSplit(int p, int q)
        {
            return string.Format(StringTable.rs(), p, q);
        }
    }
}
