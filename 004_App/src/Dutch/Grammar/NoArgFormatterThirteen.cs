/*
 * Gives a TimesTableHintPuzzle a fixed prompt, entry Text895, and a fixed hint, Text896; neither
 * text takes any numbers.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class NoArgFormatterThirteen : TimesTableHintPuzzle
    {
        protected override string FormatPrompt()
        {
            return StringTable.Text895();
        }

        protected override string FormatHintText()
        {
            return StringTable.Text896();
        }
    }
}
