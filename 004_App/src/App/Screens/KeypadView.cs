/*
 * Reuses SplitQuestion, setting only category and leafName from StringTable entries.
 */
namespace App.Screens
{
    internal class KeypadView : Exercises2.SplitQuestion
    {
        public KeypadView()
        {
            category = Strings.StringTable.Text2660();
            leafName = Strings.StringTable.Text2400();
        }
    }
}
