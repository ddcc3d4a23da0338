/*
 * Configures ChoiceQuiz with its category and leaf name strings from the string table.
 */
using App.Strings;
using Exercises;
namespace Bindings
{
    internal class ThresholdPanel : ChoiceQuiz
    {
        public ThresholdPanel()
        {
            base.category = StringTable.zl();
            base.leafName = StringTable.tp();
        }
    }
}
