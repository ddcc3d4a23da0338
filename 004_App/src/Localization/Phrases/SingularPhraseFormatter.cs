/*
 * Supplies both operand labels from the string table, overriding the same methods as
 * RatioWordLabel but with different strings.
 */
using App.Strings;
using Exercises3;

namespace Localization.Phrases
{
    internal class SingularPhraseFormatter : SumPairQuiz
    {
        protected override string FirstOperandLabel()
        {
            return StringTable.Rx();
        }

        protected override string SecondOperandLabel()
        {
            return StringTable.RY();
        }
    }
}
