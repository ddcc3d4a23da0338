/*
 * Reuses FractionEquivalenceQuestion unchanged apart from a Category read from StringTable.
 */
namespace App.Screens
{
    internal class HintView : MathQuiz.FractionEquivalenceQuestion
    {
        public HintView()
        {
            Category = Strings.StringTable.Text2646();
        }
    }
}
