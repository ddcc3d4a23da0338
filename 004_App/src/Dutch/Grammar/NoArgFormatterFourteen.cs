/*
 * Gives a CompareNumbersExercise the prompt Text895 and the hint Text896, the pair
 * DutchNumberFormatter keeps as betweenStart and betweenEnd.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class NoArgFormatterFourteen : CompareNumbersExercise
    {
        protected override string CreatePromptText()
        {
            return StringTable.Text895();
        }

        protected override string CreateHintText()
        {
            return StringTable.Text896();
        }
    }
}
