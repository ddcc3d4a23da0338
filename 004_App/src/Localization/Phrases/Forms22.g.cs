namespace Localization.Phrases
{
    internal class CaseFactory31 : Exercises3.ExerciseFactory2
    {
        public CaseFactory31() : base()
        {
            name = App.Strings.StringTable.Text1850();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Active:
                    return new NumeralsThird.CountForms21();
                case Core.Phase.Completed:
                    return new NumeralsThird.Leaf40();
                case Core.Phase.Failed:
                    return new Forms22();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms22 : Exercises3.PairSumExercise
    {
        protected override string SecondPromptText()
            => App.Strings.StringTable.Text1852();

        protected override string Parent()
            => App.Strings.StringTable.Text1851();
    }

    internal class Leaf41 : Exercises3.DifferenceTableExercise
    {
    }

    internal class CaseFactory32 : Exercises3.AdvancedExerciseFactory
    {
        public CaseFactory32() : base()
        {
            name = App.Strings.StringTable.Text1853();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Failed:
                    return new Leaf43();
                case Core.Phase.Exited:
                    return new Leaf41();
                case Core.Phase.Resumed:
                    return new Leaf42();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf42 : Exercises3.TimedDifferenceExercise
    {
    }

    internal class Leaf43 : Exercises3.PairComparisonExercise
    {
    }

    internal class Leaf44 : Exercises3.PairSumLevel
    {
    }

    internal class CountForms22 : Exercises3.PairPickLevel
    {
        protected override string FormatPrompt(int mistake, int friend)
            => string.Format(App.Strings.StringTable.Text1830(), mistake, friend);
    }

    internal class CaseFactory33 : Exercises3.LevelFactory
    {
        public CaseFactory33() : base()
        {
            name = App.Strings.StringTable.Text1854();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Exited:
                    return new Leaf44();
                case Core.Phase.Resumed:
                    return new Leaf45();
                case Core.Phase.Paused:
                    return new CountForms22();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf45 : Exercises3.ChoicePickLevel
    {
    }

    internal class CountForms23 : Exercises3.EquationLevel
    {
        protected override string FormatSum(int three, int two)
            => string.Format(App.Strings.StringTable.Text1830(), three, two);

        protected override string FormatDifference(int three, int two)
            => string.Format(App.Strings.StringTable.Text1831(), three, two);

        protected override string FormatSumChain(int three, int two, int mistake)
            => string.Format(App.Strings.StringTable.Text1855(), three, two, mistake);

        protected override string FormatDifferenceChain(int three, int two, int mistake)
            => string.Format(App.Strings.StringTable.Text1849(), three, two, mistake);
    }

    internal class CaseFactory34 : Exercises3.DifficultyFactory
    {
        public CaseFactory34() : base()
        {
            name = App.Strings.StringTable.Text1856();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Resumed:
                    return new Leaf46();
                case Core.Phase.Paused:
                    return new CountForms23();
                case Core.Phase.Failed:
                    return new Forms23();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf46 : Exercises3.MentalMathLevel
    {
    }

    internal class Forms23 : Exercises3.CompareLevel
    {
        protected override string RightLabel()
            => App.Strings.StringTable.Text1816();

        protected override string Parent()
            => App.Strings.StringTable.Text1815();
    }

    internal class Leaf47 : Exercises3.SumQuestionLevel
    {
    }

    internal class Leaf48 : Exercises3.MultiplicationTableQuiz
    {
    }
}
