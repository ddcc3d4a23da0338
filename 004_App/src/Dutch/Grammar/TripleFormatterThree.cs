/*
 * Fills the SplitSumExercise texts. Two parts go into Text906 and three parts into Text907,
 * templates shared with QuadFormatterTwo.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class TripleFormatterThree : SplitSumExercise
    {
        protected override string FormatTwoParts(int p, int q)
        {
            return string.Format(StringTable.Text906(), p, q);
        }

        protected override string FormatThreeParts(int p, int q, int r)
        {
            return string.Format(StringTable.Text907(), p, q, r);
        }
    }
}
