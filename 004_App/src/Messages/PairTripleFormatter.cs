/*
 * Formats SplitSumExercise's two-part text with StringTable.mq() and its three-part text with
 * mR(), the same two formats QuadFormatter uses.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class PairTripleFormatter: SplitSumExercise
    {
        protected override string FormatTwoParts(int first, int second)
        {
            return string.Format(StringTable.mq(), first, second);
        }

        protected override string FormatThreeParts(int first, int second, int third)
        {
            return string.Format(StringTable.mR(), first, second, third);
        }
    }
}
