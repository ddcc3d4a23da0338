/*
 * Supplies its base trial's first and second labels, both looked up in the string table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class OrdinalLabelFormatter : DivisibilityTrial
    {
        protected override string GetFirstLabel()
        {
            return StringTable.Lt();
        }

        protected override string GetSecondLabel()
        {
            return StringTable.LU();
        }
    }
}
