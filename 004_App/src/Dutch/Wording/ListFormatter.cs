/*
 * Sets an OrderingTrial answer to template Text918, filled with a unit name chosen by r and the
 * value q.
 */
namespace Dutch.Wording
{
    using Core;
    using App.Strings;
    using NumberWords;
    using Quiz;

    internal class ListFormatter : OrderingTrial
    {
        /// <summary>
        /// Index 0 holds Text163 and indices 1 to 6 hold Text912 to Text917, so r runs one above
        /// the q that FormatSpan takes; r outside 0 to 6 throws IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] unitNames = new string[] { StringTable.Text163(), StringTable.Text912(), StringTable.Text913(), StringTable.Text914(), StringTable.Text915(), StringTable.Text916(), StringTable.Text917() };

        protected override void SetAnswerText(QuizContent p, int q, int r)
        {
            ((ContentItem) p).Content(string.Format(StringTable.Text918(), unitNames[r], q));
        }
    }
}
