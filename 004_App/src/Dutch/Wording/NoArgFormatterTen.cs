/*
 * Gives a ScaleTrial fixed first and second labels from entries Text895 and Text896.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterTen : ScaleTrial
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
