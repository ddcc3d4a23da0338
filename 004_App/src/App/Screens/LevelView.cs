/*
 * Reuses DigitOptionDrill, setting only category and leafName from StringTable entries.
 */
namespace App.Screens
{
    internal class LevelView : Quizzes.DigitOptionDrill
    {
        public LevelView()
        {
            category = Strings.StringTable.Text2656();
            leafName = Strings.StringTable.Text2657();
        }
    }
}
