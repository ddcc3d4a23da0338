/*
 * Hands the base exercise a new NumberWordConverter2 for spelling numbers and wraps each number
 * string it passes in one string-table template.
 */
using App.Strings;
using NumberWords;
using Exercises3;
using Core2;

namespace DecimalQuizzes
{
    internal class CountFormatter : DecompositionExercise
    {
        protected override INumericLabel CreateNumberFormatter()
        {
            return new NumberWordConverter2();
        }

        protected override string FormatNumber(string p)
        {
            return string.Format(StringTable.SN(), p);
        }
    }
}
