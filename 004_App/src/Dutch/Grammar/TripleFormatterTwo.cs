/*
 * Gives a ProductQuizWithHints its question by placing p, q and r into slots 0 to 2 of Text1668,
 * plus the fixed intro Text895 and outro Text896.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class TripleFormatterTwo : ProductQuizWithHints
    {
        protected override string FormatQuestion(int p, int q, int r)
        {
            return string.Format(StringTable.Text1668(), p, q, r);
        }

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
