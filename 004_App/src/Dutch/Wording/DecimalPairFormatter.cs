/*
 * Formats the two decimal values of a PercentageQuiz into Text925, the same template
 * DutchNumberFormatter.FormatDecimal uses.
 */
namespace Dutch.Wording
{
    using App.Strings;
    using Quiz;

    internal class DecimalPairFormatter : PercentageQuiz
    {
        protected override string FormatValues(decimal p, decimal q)
        {
            return string.Format(StringTable.Text925(), p, q);
        }
    }
}
