/*
 * Labels the two SumPairQuiz operands with entries Text1639 and Text1640, the pair NoArgFormatter
 * also uses.
 */
namespace Dutch.Wording
{
    using Exercises3;

    internal class NoArgFormatterFour : SumPairQuiz
    {
        protected override string FirstOperandLabel()
        {
            return App.Strings.StringTable.Text1639();
        }

        protected override string SecondOperandLabel()
        {
            return App.Strings.StringTable.Text1640();
        }
    }
}
