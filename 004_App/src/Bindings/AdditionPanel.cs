/*
 * Configures ColumnSpanExercise with its category string from the string table.
 */
using App.Strings;
using Exercises;

namespace Bindings
{
    internal class AdditionPanel : ColumnSpanExercise
    {
        public AdditionPanel()
        {
            this.category = StringTable.zJ();
        }
    }
}
