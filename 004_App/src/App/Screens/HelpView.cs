/*
 * Reuses PartSumSheet unchanged apart from a category read from StringTable.
 */
namespace App.Screens
{
    internal class HelpView : Exercises2.PartSumSheet
    {
        public HelpView()
        {
            category = Strings.StringTable.Text2653();
        }
    }
}
