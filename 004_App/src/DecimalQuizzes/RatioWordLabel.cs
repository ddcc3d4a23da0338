/*
 * Supplies both operand labels from the string table; SingularPhraseFormatter overrides the same
 * two methods with other strings.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class RatioWordLabel : SumPairQuiz
    {
        protected override string FirstOperandLabel()
        {
            return StringTable.Lt();
        }

        protected override string SecondOperandLabel()
        {
            return StringTable.LU();
        }
    }
}
