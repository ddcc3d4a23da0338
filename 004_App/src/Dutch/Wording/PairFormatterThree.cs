/*
 * Builds a DivisionQuiz question from p and q with Text924, the template PairFormatterPlain
 * shares.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterThree : DivisionQuiz
    {
        protected override string FormatQuestion(int p, int q)
        {
            return string.Format(StringTable.Text924(), p, q);
        }
    }
}
