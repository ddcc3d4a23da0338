/*
 * Gives CompareNumbersExercise its prompt and hint texts, taken from StringTable.mH() and
 * StringTable.mh().
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class DescriptiveNodeA: CompareNumbersExercise
    {
        protected override string CreatePromptText()
        {
            return StringTable.mH();
        }

        protected override string CreateHintText()
        {
            return StringTable.mh();
        }
    }
}
