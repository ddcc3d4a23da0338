/*
 * Formats interval text three ways, between two bounds, below one bound and above one bound, each
 * with its own string-table template filled in argument order.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class RangePhraseFormatter : IntervalQuiz
    {
        protected override string FormatBetween(int p, int q)
        {
            return string.Format(StringTable.rV(), p, q);
        }

        protected override string FormatBelow(int p)
        {
            return string.Format(StringTable.rv(), p);
        }

        protected override string FormatAbove(int p)
        {
            return string.Format(StringTable.rW(), p);
        }
    }
}
