/*
 * Supplies a PairSumExercise with the fixed texts Text897 and Text683, the entries
 * DutchNumberFormatter stores as rangeLow and rangeHigh.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class NoArgFormatterFifteen : PairSumExercise
    {
        protected override string Parent()
        {
            return StringTable.Text897();
        }

        protected override string SecondPromptText()
        {
            return StringTable.Text683();
        }
    }
}
