/*
 * Provides the first and second label strings for its base trial, both read from the string table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class GenderLabelFormatter : ScaleTrial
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
