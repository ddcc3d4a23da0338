/*
 * Supplies a PairSumExercise with two fixed texts: Parent returns entry Text1678 and
 * SecondPromptText returns Text1679.
 */
namespace Dutch.Formatting
{
    using Core2;
    using Exercises3;

    internal class NoArgFormatterTwo : PairSumExercise
    {
        protected override string Parent()
        {
            return App.Strings.StringTable.Text1678();
        }

        protected override string SecondPromptText()
        {
            return App.Strings.StringTable.Text1679();
        }
    }
}
