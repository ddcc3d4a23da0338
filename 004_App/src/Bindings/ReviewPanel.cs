/*
 * Configures SplitPairExercise with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class ReviewPanel : SplitPairExercise
    {
        public ReviewPanel()
        {
            base.category = StringTable.zn();
            base.leafName = StringTable.tc();
        }
    }
}
