/*
 * Gives a SeriesLesson its primary label Text895 and its secondary label Text896; both are fixed.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterSeven : SeriesLesson
    {
        protected override string PrimaryLabel()
        {
            return StringTable.Text895();
        }

        protected override string SecondaryLabel()
        {
            return StringTable.Text896();
        }
    }
}
