namespace NumeralsSecond
{
    internal class CaseFactory5 : Quiz.SessionFactory
    {
        public CaseFactory5() : base()
        {
            name = App.Strings.StringTable.Text1785();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Failed:
                    return new Forms4();
                case Core.Phase.Exited:
                    return new Localization.CountLeaf1();
                case Core.Phase.Completed:
                    return new Localization.CountLeaf2();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms4 : Quiz.ProductQuiz
    {
        protected override string GetIntro()
            => App.Strings.StringTable.Text1768();

        protected override string GetOutro()
            => App.Strings.StringTable.Text1769();
    }

    internal class Leaf4 : Quiz.DivisionQuiz
    {
    }

    internal class CountForms3 : Quiz.MixedChoiceQuiz
    {
        protected override string FormatQuestion(int left, int right)
            => string.Format(App.Strings.StringTable.Text1786(), left, right);
    }

    internal class CaseFactory6 : Quiz.ModeFactory
    {
        public CaseFactory6() : base()
        {
            name = App.Strings.StringTable.Text1787();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Failed:
                    return new Forms5();
                case Core.Phase.Paused:
                    return new CountForms3();
                case Core.Phase.Active:
                    return new Leaf4();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms5 : Exercises3.ProductQuizWithHints
    {
        protected override string GetIntro()
            => App.Strings.StringTable.Text1768();

        protected override string GetOutro()
            => App.Strings.StringTable.Text1769();
    }

    internal class Leaf5 : Exercises3.TripleSumQuiz
    {
    }

    internal class Leaf6 : Exercises3.ThreeNumberQuiz
    {
    }

    internal class CaseFactory7 : Exercises3.ExerciseFactory
    {
        public CaseFactory7() : base()
        {
            name = App.Strings.StringTable.Text1788();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Completed:
                    return new Leaf6();
                case Core.Phase.Resumed:
                    return new Leaf7();
                case Core.Phase.Exited:
                    return new Leaf5();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf7 : Exercises3.SumPuzzle
    {
    }

    internal class CountForms4 : Exercises3.TimesTablePuzzle
    {
        protected override string FormatProductText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1789(), left, right);

        protected override string FormatQuotientText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1786(), left, right);
    }

    internal class Forms6 : Exercises3.TimesTableHintPuzzle
    {
        protected override string FormatPrompt()
            => App.Strings.StringTable.Text1768();

        protected override string FormatHintText()
            => App.Strings.StringTable.Text1769();
    }

    internal class CountForms5 : Exercises3.TimesTableChoicePuzzle
    {
        protected override string FormatProductText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1789(), left, right);

        protected override string FormatQuotientText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1786(), left, right);
    }

    internal class CaseFactory8 : Exercises3.PuzzleFactory
    {
        public CaseFactory8() : base()
        {
            name = App.Strings.StringTable.Text1790();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Paused:
                    return new CountForms5();
                case Core.Phase.Active:
                    return new CountForms4();
                case Core.Phase.Completed:
                    return new Forms6();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class CountForms6 : Exercises3.AdditionSubtractionPuzzle
    {
        protected override string FormatSumText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1776(), left, right);

        protected override string FormatDifferenceText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1777(), left, right);
    }

    internal class CaseFactory9 : Exercises3.ArithmeticPuzzleFactory
    {
        public CaseFactory9() : base()
        {
            name = App.Strings.StringTable.Text1791();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Resumed:
                    return new Leaf8();
                case Core.Phase.Paused:
                    return new CountForms6();
                case Core.Phase.Failed:
                    return new Leaf9();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf8 : Exercises3.SequenceChoicePuzzle
    {
    }

    internal class Leaf9 : Exercises3.MixedOperationPuzzle
    {
    }

    internal class Leaf10 : Exercises3.MultiDigitPuzzle
    {
    }

    internal class ConverterForms1 : Exercises3.DecompositionExercise
    {
        protected override Core2.INumericLabel CreateNumberFormatter()
            => new NumberWords.NumberWordsAlt();

        protected override string FormatNumber(string day)
            => string.Format(App.Strings.StringTable.Text1792(), day);
    }

    internal class CaseFactory10 : Exercises3.GroupedPuzzleFactory
    {
        public CaseFactory10() : base()
        {
            name = App.Strings.StringTable.Text1793();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Active:
                    return new Leaf10();
                case Core.Phase.Resumed:
                    return new Forms7();
                case Core.Phase.Paused:
                    return new ConverterForms1();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class CountForms7 : Exercises3.SplitSumExercise
    {
        protected override string FormatTwoParts(int left, int right)
            => string.Format(App.Strings.StringTable.Text1776(), left, right);

        protected override string FormatThreeParts(int left, int right, int three)
            => string.Format(App.Strings.StringTable.Text1794(), left, right, three);
    }

    internal class Forms7 : Exercises3.CompareNumbersExercise
    {
        protected override string CreatePromptText()
            => App.Strings.StringTable.Text1768();

        protected override string CreateHintText()
            => App.Strings.StringTable.Text1769();
    }

    internal class Leaf11 : Exercises3.QuadSplitExercise
    {
    }

    internal class CaseFactory11 : Exercises3.ExerciseFactory2
    {
        public CaseFactory11() : base()
        {
            name = App.Strings.StringTable.Text1795();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Active:
                    return new CountForms7();
                case Core.Phase.Completed:
                    return new Leaf11();
                case Core.Phase.Failed:
                    return new Forms8();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms8 : Exercises3.PairSumExercise
    {
        protected override string Parent()
            => App.Strings.StringTable.Text1796();

        protected override string SecondPromptText()
            => App.Strings.StringTable.Text1797();
    }

    internal class Leaf12 : Exercises3.DifferenceTableExercise
    {
    }

    internal class CaseFactory12 : Exercises3.AdvancedExerciseFactory
    {
        public CaseFactory12() : base()
        {
            name = App.Strings.StringTable.Text1798();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Failed:
                    return new Leaf14();
                case Core.Phase.Exited:
                    return new Leaf12();
                case Core.Phase.Resumed:
                    return new Leaf13();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf13 : Exercises3.TimedDifferenceExercise
    {
    }

    internal class Leaf14 : Exercises3.PairComparisonExercise
    {
    }

    internal class Leaf15 : Exercises3.PairSumLevel
    {
    }

    internal class CaseFactory13 : Exercises3.LevelFactory
    {
        public CaseFactory13() : base()
        {
            name = App.Strings.StringTable.Text1799();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Exited:
                    return new Leaf15();
                case Core.Phase.Resumed:
                    return new Leaf16();
                case Core.Phase.Paused:
                    return new CountForms8();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf16 : Exercises3.ChoicePickLevel
    {
    }

    internal class CountForms8 : Exercises3.PairPickLevel
    {
        protected override string FormatPrompt(int left, int right)
            => string.Format(App.Strings.StringTable.Text1776(), left, right);
    }

    internal class CountForms9 : Exercises3.EquationLevel
    {
        protected override string FormatSum(int left, int right)
            => string.Format(App.Strings.StringTable.Text1776(), left, right);

        protected override string FormatDifference(int left, int right)
            => string.Format(App.Strings.StringTable.Text1777(), left, right);

        protected override string FormatSumChain(int left, int right, int three)
            => string.Format(App.Strings.StringTable.Text1800(), left, right, three);

        protected override string FormatDifferenceChain(int left, int right, int three)
            => string.Format(App.Strings.StringTable.Text1794(), left, right, three);
    }

    internal class CaseFactory14 : Exercises3.DifficultyFactory
    {
        public CaseFactory14() : base()
        {
            name = App.Strings.StringTable.Text1801();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Paused:
                    return new CountForms9();
                case Core.Phase.Resumed:
                    return new Leaf17();
                case Core.Phase.Failed:
                    return new Forms9();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf17 : Exercises3.MentalMathLevel
    {
    }

    internal class Forms9 : Exercises3.CompareLevel
    {
        protected override string Parent()
            => App.Strings.StringTable.Text1768();

        protected override string RightLabel()
            => App.Strings.StringTable.Text1769();
    }

    internal class Leaf18 : Exercises3.SumQuestionLevel
    {
    }

    internal class Leaf19 : Exercises3.MultiplicationTableQuiz
    {
    }

    internal class Forms10 : Exercises3.SumPairQuiz
    {
        protected override string FirstOperandLabel()
            => App.Strings.StringTable.Text1768();

        protected override string SecondOperandLabel()
            => App.Strings.StringTable.Text1769();
    }

    internal class CaseFactory15 : Exercises3.BasicQuizFactory
    {
        public CaseFactory15() : base()
        {
            name = App.Strings.StringTable.Text1802();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Exited:
                    return new Leaf19();
                case Core.Phase.Active:
                    return new Leaf18();
                case Core.Phase.Completed:
                    return new Forms10();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf20 : Exercises3.SequenceQuiz
    {
    }

    internal class Leaf21 : Exercises3.OperationTripleQuiz
    {
    }

    internal class CountForms10 : Exercises3.SplitNumberQuiz
    {
        protected override string FormatSplit(int left, int right)
            => string.Format(App.Strings.StringTable.Text1803(), left, right);
    }

    internal class CaseFactory16 : Exercises3.ExtendedQuizFactory
    {
        public CaseFactory16() : base()
        {
            name = App.Strings.StringTable.Text1804();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Active:
                    return new Leaf20();
                case Core.Phase.Paused:
                    return new CountForms10();
                case Core.Phase.Completed:
                    return new Leaf21();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }
}
