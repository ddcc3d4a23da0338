/*
 * Builds a MixedChoiceQuiz question by placing p and q into template Text1701.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterFour : MixedChoiceQuiz
    {
        protected override string FormatQuestion(int p, int q)
        {
            return string.Format(StringTable.Text1701(), p, q);
        }
    }
}
