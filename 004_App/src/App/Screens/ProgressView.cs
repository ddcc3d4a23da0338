/*
 * Reuses FormulaPuzzle, changing nothing but the Category and Title4 taken from StringTable.
 */
namespace App.Screens
{
    internal class ProgressView : Exercises2.FormulaPuzzle
    {
        public ProgressView()
        {
            Category = Strings.StringTable.Text2648();
            Title4 = Strings.StringTable.Text2649();
        }
    }
}
