/*
 * Configures RangeCompareExercise with its Category and Title4 strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class SubtractionPanel : RangeCompareExercise
    {
        public SubtractionPanel()
        {
            base.Category = StringTable.zj();
            base.Title4 = StringTable.tN();
        }
    }
}
