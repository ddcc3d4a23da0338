/*
 * Reuses PlaceValueQuestion, changing nothing but the category and leafName taken from
 * StringTable.
 */
namespace App.Screens
{
    internal class SummaryView : Exercises2.PlaceValueQuestion
    {
        public SummaryView()
        {
            category = Strings.StringTable.Text2655();
            leafName = Strings.StringTable.Text2395();
        }
    }
}
