/*
 * Configures ThreeTermExercise with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class ProgressPanel : ThreeTermExercise
    {
        public ProgressPanel()
        {
            base.category = StringTable.zo();
            base.leafName = StringTable.tE();
        }
    }
}
