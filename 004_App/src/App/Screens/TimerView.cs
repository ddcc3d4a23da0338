/*
 * Reuses FractionComparisonQuestion unchanged apart from a category read from StringTable.
 */
namespace App.Screens
{
    internal class TimerView : MathQuiz.FractionComparisonQuestion
    {
        public TimerView()
        {
            category = Strings.StringTable.Text2645();
        }
    }
}
