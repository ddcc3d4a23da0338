/*
 * Returns the label and hint strings its base task asks for, both from the string table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class GenderRangeLabel : LargeNumberTask
    {
        protected override string Parent()
        {
            return StringTable.Lt();
        }

        protected override string GetHint()
        {
            return StringTable.LU();
        }
    }
}
