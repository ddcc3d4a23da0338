/*
 * Reuses SumChoiceQuestion, changing nothing but the category and leafName taken from StringTable.
 */
namespace App.Screens
{
    internal class TutorialView : Exercises2.SumChoiceQuestion
    {
        public TutorialView()
        {
            category = Strings.StringTable.Text2661();
            leafName = Strings.StringTable.Text2401();
        }
    }
}
