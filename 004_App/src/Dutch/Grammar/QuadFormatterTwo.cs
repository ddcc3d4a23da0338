/*
 * Fills all four EquationLevel texts. The two-operand sum and difference use Text906 and Text904,
 * and the three-operand chains use Text905 and Text907.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class QuadFormatterTwo : EquationLevel
    {
        protected override string FormatSum(int p, int q)
        {
            return string.Format(StringTable.Text906(), p, q);
        }

        protected override string FormatDifference(int p, int q)
        {
            return string.Format(StringTable.Text904(), p, q);
        }

        /// <summary>
        /// Text905 is also the template of DutchNumberFormatter.FormatInRange, so editing it
        /// changes both texts.
        /// </summary>
        protected override string FormatSumChain(int p, int q, int r)
        {
            return string.Format(StringTable.Text905(), p, q, r);
        }

        protected override string FormatDifferenceChain(int p, int q, int r)
        {
            return string.Format(StringTable.Text907(), p, q, r);
        }
    }
}
