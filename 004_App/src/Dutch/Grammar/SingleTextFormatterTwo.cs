/*
 * Pairs a DecompositionExercise with a NumberWordConverter for number words, and wraps each number
 * string in Text909, the template DutchNumberFormatter.FormatText also uses.
 */
namespace Dutch.Grammar
{
    using Core2;
    using NumberWords;
    using Exercises3;
    using App.Strings;

    internal class SingleTextFormatterTwo : DecompositionExercise
    {
        protected override INumericLabel CreateNumberFormatter()
        {
            return new NumberWordConverter();
        }

        protected override string FormatNumber(string p)
        {
            return string.Format(StringTable.Text909(), p);
        }
    }
}
