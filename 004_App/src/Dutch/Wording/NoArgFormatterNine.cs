/*
 * Gives a DivisibilityTrial fixed first and second labels from entries Text895 and Text896.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterNine : DivisibilityTrial
    {
        protected override string GetFirstLabel()
        {
            return StringTable.Text895();
        }

        protected override string GetSecondLabel()
        {
            return StringTable.Text896();
        }
    }
}
