/*
 * Builds a PairPickLevel prompt by placing p and q into slots 0 and 1 of template Text906.
 */
namespace Dutch.Grammar
{
    using App.Strings;
    using Exercises3;

    internal class PairFormatterEight : PairPickLevel
    {
        protected override string FormatPrompt(int p, int q)
        {
            return string.Format(StringTable.Text906(), p, q);
        }
    }
}
