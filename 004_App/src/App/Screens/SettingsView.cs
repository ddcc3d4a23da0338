/*
 * Reuses ModeChoicePuzzle, changing nothing but the Category and Title2 taken from StringTable.
 */
namespace App.Screens
{
    internal class SettingsView : Exercises2.ModeChoicePuzzle
    {
        public SettingsView()
        {
            Category = Strings.StringTable.Text2650();
            Title2 = Strings.StringTable.Text2651();
        }
    }
}
