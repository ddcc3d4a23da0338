/*
 * Labels the inherited MissingOperandSheet screen with its category from the string table.
 */
using Exercises2;
using App.Strings;

namespace App.Screens
{
    internal class SplitDrillView : MissingOperandSheet
    {
        public SplitDrillView()
        {
            category = StringTable.zg();
        }
    }
}
