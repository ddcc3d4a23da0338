/*
 * Writes the IntervalQuiz texts: a range from two bounds in Text920, and single-bound below and
 * above texts in Text921 and Text922, matching FormatSpanAlt, FormatSingle and FormatCount.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class TripleValueFormatter : IntervalQuiz
    {
        protected override string FormatBetween(int p, int q)
        {
            return string.Format(StringTable.Text920(), p, q);
        }

        protected override string FormatBelow(int p)
        {
            return string.Format(StringTable.Text921(), p);
        }

        protected override string FormatAbove(int p)
        {
            return string.Format(StringTable.Text922(), p);
        }
    }
}
