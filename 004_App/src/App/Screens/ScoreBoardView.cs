/*
 * Reuses FractionQuestion2 unchanged apart from a Category read from StringTable.
 */
namespace App.Screens
{
    internal class ScoreBoardView : MathQuiz.FractionQuestion2
    {
        public ScoreBoardView()
        {
            Category = Strings.StringTable.Text2644();
        }
    }
}
