/*
 * Configures NumberOrderQuiz with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class TimingPanel : NumberOrderQuiz
    {
        public TimingPanel()
        {
            base.category = StringTable.zm();
            base.leafName = StringTable.tR();
        }
    }
}
