/*
 * Supplies primary and secondary label strings to its base lesson, both taken from the string
 * table.
 */
using App.Strings;
using Quiz;

namespace Localization.Phrases
{
    internal class LabelFormatterA : SeriesLesson
    {
        protected override string PrimaryLabel()
        {
            return StringTable.Lt();
        }

        protected override string SecondaryLabel()
        {
            return StringTable.LU();
        }
    }
}
