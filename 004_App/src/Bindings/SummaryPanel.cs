/*
 * Configures SequenceExercise with its Category and Title2 strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class SummaryPanel : SequenceExercise
    {
        public SummaryPanel()
        {
            base.Category = StringTable.zO();
            base.Title2 = StringTable.td();
        }
    }
}
