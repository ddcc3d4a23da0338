/*
 * Gives a ProductQuiz the fixed intro Text895 and outro Text896, as TripleFormatterTwo does.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class NoArgFormatterTwelve : ProductQuiz
    {
        protected override string GetIntro()
        {
            return StringTable.Text895();
        }

        protected override string GetOutro()
        {
            return StringTable.Text896();
        }
    }
}
