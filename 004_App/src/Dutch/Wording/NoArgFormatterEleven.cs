/*
 * Gives a LargeNumberTask the Parent text Text895 and the hint Text896; both are fixed.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterEleven : LargeNumberTask
    {
        protected override string Parent()
        {
            return StringTable.Text895();
        }

        protected override string GetHint()
        {
            return StringTable.Text896();
        }
    }
}
