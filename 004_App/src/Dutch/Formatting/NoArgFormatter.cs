/*
 * Gives a CompareNumbersExercise its two fixed texts: the prompt from entry Text1639 and the hint
 * from Text1640.
 */
namespace Dutch.Formatting
{
    using Core2;
    using Exercises3;

    internal class NoArgFormatter : CompareNumbersExercise
    {
        protected override string CreatePromptText()
        {
            return App.Strings.StringTable.Text1639();
        }

        protected override string CreateHintText()
        {
            return App.Strings.StringTable.Text1640();
        }
    }
}
