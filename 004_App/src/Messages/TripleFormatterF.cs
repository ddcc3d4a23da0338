/*
 * Works like TripleFormatterE but for ProductQuizWithHints, with StringTable.QC() as the question
 * format and the same sX() intro and mh() outro.
 */
namespace Messages
{
    using App.Strings;
    using Exercises3;

    internal class TripleFormatterF: ProductQuizWithHints
    {
        protected override string FormatQuestion(int first, int second, int third)
        {
            return string.Format(StringTable.QC(), first, second, third);
        }

        protected override string GetIntro()
        {
            return StringTable.sX();
        }

        protected override string GetOutro()
        {
            return StringTable.mh();
        }
    }
}
