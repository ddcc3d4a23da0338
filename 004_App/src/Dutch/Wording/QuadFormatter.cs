/*
 * Fills all four EquationLevel texts. The two-operand sum and difference use Text1653 and
 * Text1654, and the three-operand chains use Text1683 and Text1677.
 */
namespace Dutch.Wording
{
    using Core2;
    using Exercises3;

    internal class QuadFormatter : EquationLevel
    {
        protected override string FormatSum(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1653(), p, q);
        }

        protected override string FormatDifference(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1654(), p, q);
        }

        protected override string FormatSumChain(int p, int q, int r)
        {
            return string.Format(App.Strings.StringTable.Text1683(), p, q, r);
        }

        /// <summary>
        /// Text1677 is also TripleFormatter's three-part template, so editing it changes both
        /// texts.
        /// </summary>
        protected override string FormatDifferenceChain(int p, int q, int r)
        {
            return string.Format(App.Strings.StringTable.Text1677(), p, q, r);
        }
    }
}
