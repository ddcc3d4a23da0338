/*
 * Builds a PairPickLevel prompt by placing p and q into slots 0 and 1 of template Text1653.
 */
namespace Dutch.Formatting
{
    using Core2;
    using Exercises3;

    internal class PairFormatterBasic : PairPickLevel
    {
        protected override string FormatPrompt(int p, int q)
        {
            return string.Format(App.Strings.StringTable.Text1653(), p, q);
        }
    }
}
