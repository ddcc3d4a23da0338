/*
 * Configures DistinctNumberExercise with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class DivisionPanel : DistinctNumberExercise
    {
        public DivisionPanel()
        {
            base.category = StringTable.zk();
            base.leafName = StringTable.tG();
        }
    }
}
