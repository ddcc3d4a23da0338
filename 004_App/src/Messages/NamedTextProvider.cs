/*
 * Customizes DecompositionExercise to turn numbers into words with RussianNumberWords and to wrap
 * each number string in the StringTable.Tg() format.
 */
namespace Messages
{
    using Core2;
    using App.Strings;
    using Exercises3;

    internal class NamedTextProvider: DecompositionExercise
    {
        protected override INumericLabel CreateNumberFormatter()
        {
            return new RussianNumberWords();
        }

        protected override string FormatNumber(string number)
        {
            return string.Format(StringTable.Tg(), number);
        }
    }
}
