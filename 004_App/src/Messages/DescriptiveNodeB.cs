/*
 * Supplies PairSumExercise's two prompt texts from StringTable.mI() and mi(); everything else is
 * inherited unchanged.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class DescriptiveNodeB: PairSumExercise
    {
        protected override string Parent()
        {
            return StringTable.mI();
        }

        protected override string SecondPromptText()
        {
            return StringTable.mi();
        }
    }
}
