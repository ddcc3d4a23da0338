/*
 * Fills the SplitSumExercise texts. A two-part split uses template Text1653, the same one
 * PairFormatterBasic uses, and a three-part split uses Text1677.
 */
namespace Dutch.Formatting
{
    using Core2;
    using Exercises3;

    internal class TripleFormatter : SplitSumExercise
    {
        protected override string FormatTwoParts(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1653(), p, q);
        }

        protected override string FormatThreeParts(int p, int q, int r)
        {
            return string.Format(App.Strings.StringTable.Text1677(), p, q, r);
        }
    }
}
