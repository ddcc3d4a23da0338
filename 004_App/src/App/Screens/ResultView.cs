/*
 * Reuses DifferencePuzzle, changing nothing but the category and leafName taken from StringTable.
 */
namespace App.Screens
{
    internal class ResultView : Exercises2.DifferencePuzzle
    {
        public ResultView()
        {
            category = Strings.StringTable.Text2647();
            leafName = Strings.StringTable.Text1218();
        }
    }
}
