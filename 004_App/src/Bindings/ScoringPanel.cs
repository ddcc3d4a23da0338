/*
 * Configures OffsetQuiz with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class ScoringPanel : OffsetQuiz
    {
        public ScoringPanel()
        {
            base.category = StringTable.zN();
            base.leafName = StringTable.tS();
        }
    }
}
