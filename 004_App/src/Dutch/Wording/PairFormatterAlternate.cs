/*
 * Builds a SplitNumberQuiz split text by placing p and q into template Text1685.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterAlternate : SplitNumberQuiz
    {
        protected override string FormatSplit(int p, int q)
        {
            return string.Format(StringTable.Text1685(), p, q);
        }
    }
}
