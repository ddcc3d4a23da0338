/*
 * Phrases MixedChoiceQuiz's question with StringTable.mP(), the quotient format PairFormatterF
 * also uses.
 */
namespace Messages
{
    using App.Strings;
    using Quiz;

    internal class PairFormatterE: MixedChoiceQuiz
    {
        protected override string FormatQuestion(int first, int second)
        {
            return string.Format(StringTable.mP(), first, second);
        }
    }
}
