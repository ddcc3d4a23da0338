/*
 * Returns the two prompt strings its base exercise asks for, both looked up in the string table.
 */
using App.Strings;
using Exercises3;

namespace DecimalQuizzes
{
    internal class QuantityLabel : PairSumExercise
    {
        protected override string Parent()
        {
            return StringTable.SP();
        }

        protected override string SecondPromptText()
        {
            return StringTable.Sp();
        }
    }
}
