/*
 * Builds a FractionQuiz text by placing p and q into Text924, the template of FormatIndexed.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterPlain : FractionQuiz
    {
        protected override string FormatFraction(int p, int q)
        {
            return string.Format(StringTable.Text924(), p, q);
        }
    }
}
