/*
 * Supplies EquationLevel's four texts: two-operand sum and difference with StringTable.mq() and
 * mp(), and three-operand chains with mQ() and mR(). Each method only fills its format string, so
 * operands appear in the order the base class passes them.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class QuadFormatter: EquationLevel
    {
        protected override string FormatSum(int first, int second)
        {
            return string.Format(StringTable.mq(), first, second);
        }

        protected override string FormatDifference(int first, int second)
        {
            return string.Format(StringTable.mp(), first, second);
        }

        protected override string FormatSumChain(int first, int second, int third)
        {
            return string.Format(StringTable.mQ(), first, second, third);
        }

        protected override string FormatDifferenceChain(int first, int second, int third)
        {
            return string.Format(StringTable.mR(), first, second, third);
        }
    }
}
