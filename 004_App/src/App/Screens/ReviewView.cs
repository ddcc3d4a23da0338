/*
 * Reuses RelationQuestion, setting only Category and Title4 from StringTable entries.
 */
namespace App.Screens
{
    internal class ReviewView : Exercises2.RelationQuestion
    {
        public ReviewView()
        {
            Category = Strings.StringTable.Text2654();
            Title4 = Strings.StringTable.Text2393();
        }
    }
}
