/*
 * Configures SelectionQuiz with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class CountingPanel : SelectionQuiz
    {
        public CountingPanel()
        {
            base.category = StringTable.zM();
            base.leafName = StringTable.tq();
        }
    }
}
