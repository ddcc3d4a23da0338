namespace NumeralsSecond
{
    internal class CountForms11 : Quiz.CoinProblemGenerator
    {
        protected override string FormatProblem(decimal first, decimal second, int number)
            => string.Format(App.Strings.StringTable.Text1805(), first, second, number);
    }

    internal class CountForms12 : Quiz.PercentageQuiz
    {
        protected override string FormatValues(decimal speed, decimal fact)
            => string.Format(App.Strings.StringTable.Text1806(), fact, speed);
    }

    internal class CaseFactory17 : Quiz.ProblemFactory
    {
        public CaseFactory17() : base()
        {
            name = App.Strings.StringTable.Text1807();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Paused:
                    return new CountForms12();
                case Core.Phase.Resumed:
                    return new Leaf22();
                case Core.Phase.Completed:
                    return new CountForms11();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf22 : Quiz.FractionQuiz
    {
        protected override string FormatFraction(int left, int right)
            => string.Format(App.Strings.StringTable.Text1808(), left, right);
    }

    internal class CountForms13 : Quiz.IntervalQuiz
    {
        protected override string FormatAbove(int time)
            => string.Format(App.Strings.StringTable.Text1811(), time);

        protected override string FormatBetween(int time, int divider)
            => string.Format(App.Strings.StringTable.Text1809(), time, divider);

        protected override string FormatBelow(int fact)
            => string.Format(App.Strings.StringTable.Text1810(), fact);
    }

    internal class Forms11 : Quiz.OrderingQuiz
    {
        protected override string AscendingPrompt()
            => App.Strings.StringTable.Text1812();

        protected override string DescendingPrompt()
            => App.Strings.StringTable.Text1813();
    }
}
