/*
 * Configures ComplementExercise with its Category and Title4 strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class MixedPanel : ComplementExercise
    {
        public MixedPanel()
        {
            base.Category = StringTable.zL();
            base.Title4 = StringTable.tk();
        }
    }
}
