/*
 * Labels the two operands of a SumPairQuiz with entries Text895 and Text896, a pair that several
 * other label overrides also return.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class NoArgFormatterSeventeen : SumPairQuiz
    {
        protected override string FirstOperandLabel()
        {
            return StringTable.Text895();
        }

        protected override string SecondOperandLabel()
        {
            return StringTable.Text896();
        }
    }
}
