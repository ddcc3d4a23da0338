/*
 * Pairs a DecompositionExercise with a NumberToWordsConverter for number labels, and wraps each
 * number string, already formatted, in template Text1675.
 */
namespace Dutch.Formatting
{
    using Core2;
    using NumberWords;
    using Exercises3;

    internal class SingleTextFormatter : DecompositionExercise
    {
        protected override INumericLabel CreateNumberFormatter()
        {
            return new NumberToWordsConverter();
        }

        protected override string FormatNumber(string p)
        {
            return string.Format(App.Strings.StringTable.Text1675(), p);
        }
    }
}
