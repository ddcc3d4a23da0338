/*
 * Supplies ProductTrial's product text by formatting both integers with StringTable.TC().
 */
namespace Localization2
{
    using App.Strings;
    using Quiz;

    internal class IntPairFormatterA: ProductTrial
    {
        protected override string FormatProduct(int first, int second)
        {
            return string.Format(StringTable.TC(), first, second);
        }
    }
}
