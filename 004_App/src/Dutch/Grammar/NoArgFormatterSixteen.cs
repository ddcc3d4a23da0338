/*
 * Gives a CompareLevel its Parent text from entry Text895 and its RightLabel from Text896.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class NoArgFormatterSixteen : CompareLevel
    {
        protected override string Parent()
        {
            return StringTable.Text895();
        }

        protected override string RightLabel()
        {
            return StringTable.Text896();
        }
    }
}
