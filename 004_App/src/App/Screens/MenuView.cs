/*
 * Reuses TwoDigitSheet unchanged apart from a category read from StringTable.
 */
namespace App.Screens
{
    internal class MenuView : Exercises2.TwoDigitSheet
    {
        public MenuView()
        {
            category = Strings.StringTable.Text2652();
        }
    }
}
