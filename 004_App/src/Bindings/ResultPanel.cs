/*
 * Configures TenSplitExercise with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class ResultPanel : TenSplitExercise
    {
        public ResultPanel()
        {
            base.category = StringTable.zP();
            base.leafName = StringTable.tI();
        }
    }
}
