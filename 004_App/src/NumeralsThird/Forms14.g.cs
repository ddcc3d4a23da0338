using Core;

namespace NumeralsThird
{
    internal class CaseFactory18 : Quiz.QuizFactory
    {
        public CaseFactory18() : base()
        {
            name = App.Strings.StringTable.Text1814();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Paused:
                    return new NumeralsSecond.Forms11();
                case Phase.Exited:
                    return new NumeralsSecond.CountForms13();
                case Phase.Failed:
                    return new Forms12();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms12 : Quiz.ComparisonQuiz
    {
        protected override string Parent()
            => App.Strings.StringTable.Text1815();

        protected override string ReversePrompt()
            => App.Strings.StringTable.Text1816();
    }

    internal class Leaf23 : Quiz.PlaceValueLesson
    {
    }

    internal class Forms13 : Quiz.SeriesLesson
    {
        protected override string PrimaryLabel()
            => App.Strings.StringTable.Text1815();

        protected override string SecondaryLabel()
            => App.Strings.StringTable.Text1816();
    }

    internal class Leaf24 : Quiz.ProductGridLesson
    {
    }

    internal class CaseFactory19 : Quiz.MeasurementLessonFactory
    {
        public CaseFactory19() : base()
        {
            name = App.Strings.StringTable.Text1817();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Active:
                    return new Leaf23();
                case Phase.Paused:
                    return new Leaf24();
                case Phase.Completed:
                    return new Forms13();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf25 : Quiz.ThousandsLesson
    {
    }

    internal class Leaf26 : Quiz.MultiplicationTrial
    {
    }

    internal class CaseFactory20 : Quiz.ScaleLessonFactory
    {
        public CaseFactory20() : base()
        {
            name = App.Strings.StringTable.Text1818();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Active:
                    return new Leaf25();
                case Phase.Paused:
                    return new Leaf26();
                case Phase.Resumed:
                    return new Leaf27();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf27 : Quiz.ComparisonTrial
    {
    }

    internal class UnitForms1 : Quiz.OrderingTrial
    {
        protected override void SetAnswerText(NumberWords.QuizContent query, int number, int dimention)
        {
            ((ContentItem)query).Content(string.Format(App.Strings.StringTable.Text1819(), number, PlaceNames[dimention]));
        }

        private static readonly string[] PlaceNames = new string[]
        {
                        App.Strings.StringTable.Text163(),
                        App.Strings.StringTable.Text1820(),
                        App.Strings.StringTable.Text1821(),
                        App.Strings.StringTable.Text1822(),
                        App.Strings.StringTable.Text1823(),
                        App.Strings.StringTable.Text1824(),
                        App.Strings.StringTable.Text1825(),
                        App.Strings.StringTable.Text1826(),
                    };
    }

    internal class Forms14 : Quiz.RoundingTrial
    {
        protected override string GetFirstLabel()
            => App.Strings.StringTable.Text1815();

        protected override string GetSecondLabel()
            => App.Strings.StringTable.Text1816();
    }

    internal class CountForms14 : Quiz.CountingTrial
    {
        protected override string FormatValue(long number)
        {
            string result = Core2.RandomUtil.FormatDigits(number);
            return string.Format(App.Strings.StringTable.Text1827(), result);
        }
    }

    internal class CaseFactory21 : Quiz.TrialFactory
    {
        public CaseFactory21() : base()
        {
            name = App.Strings.StringTable.Text1828();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Active:
                    return new UnitForms1();
                case Phase.Paused:
                    return new CountForms14();
                case Phase.Completed:
                    return new Forms14();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms15 : Quiz.DivisibilityTrial
    {
        protected override string GetFirstLabel()
            => App.Strings.StringTable.Text1815();

        protected override string GetSecondLabel()
            => App.Strings.StringTable.Text1816();
    }

    internal class CaseFactory22 : Quiz.ReversedTrialFactory
    {
        public CaseFactory22() : base()
        {
            name = App.Strings.StringTable.Text1829();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Resumed:
                    return new Leaf28();
                case Phase.Failed:
                    return new Forms16();
                case Phase.Completed:
                    return new Forms15();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf28 : Quiz.ProductTrial
    {
    }

    internal class Forms16 : Quiz.ScaleTrial
    {
        protected override string GetFirstLabel()
            => App.Strings.StringTable.Text1815();

        protected override string GetSecondLabel()
            => App.Strings.StringTable.Text1816();
    }

    internal class CountForms15 : Quiz.AdditionTask
    {
        protected override string FormatSumText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1830(), three, two);

        protected override string FormatDifferenceText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1831(), three, two);
    }

    internal class CaseFactory23 : Quiz.ShuffledTrialFactory
    {
        public CaseFactory23() : base()
        {
            name = App.Strings.StringTable.Text1832();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Failed:
                    return new Forms17();
                case Phase.Paused:
                    return new CountForms15();
                case Phase.Resumed:
                    return new Leaf29();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf29 : Quiz.MixedArithmeticTask
    {
    }

    internal class Forms17 : Quiz.LargeNumberTask
    {
        protected override string Parent()
            => App.Strings.StringTable.Text1815();

        protected override string GetHint()
            => App.Strings.StringTable.Text1816();
    }

    internal class Leaf30 : Quiz.SequenceTask
    {
    }

    internal class CountForms16 : Quiz.DigitCardTask
    {
        protected override string FormatPrompt()
            => App.Strings.StringTable.Text1833();

        protected override string FormatAnswerText(int number, int pair)
            => string.Format(App.Strings.StringTable.Text1834(), number, Core2.RandomUtil.FormatDigits(pair));

        protected override string FormatCard(Quiz.DigitCardTask.DigitCard direction)
            => direction.ToString();
    }

    internal class TripleForms2 : Quiz.PlaceValueTask
    {
        protected override string FormatPlaceText(
            Quiz.PlaceValueTask.PlaceDigit first,
            Quiz.PlaceValueTask.PlaceDigit second,
            Quiz.PlaceValueTask.PlaceDigit third)
        {
            return string.Format(App.Strings.StringTable.Text1228(), FormatPlace(first), FormatPlace(second), FormatPlace(third));
        }

        private string FormatPlace(Quiz.PlaceValueTask.PlaceDigit group)
        {
            switch (group.digitKind)
            {
                case Quiz.PlaceValueTask.DigitKind.Units:
                    return group.digitValue + App.Strings.StringTable.Text1835();
                case Quiz.PlaceValueTask.DigitKind.Tens:
                    return group.digitValue + App.Strings.StringTable.Text1836();
                case Quiz.PlaceValueTask.DigitKind.Hundreds:
                    return group.digitValue + App.Strings.StringTable.Text1837();
            }

            throw new System.NotImplementedException();
        }
    }

    internal class CaseFactory24 : Quiz.TaskFactory
    {
        public CaseFactory24() : base()
        {
            name = App.Strings.StringTable.Text1838();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Paused:
                    return new TripleForms2();
                case Phase.Exited:
                    return new CountForms16();
                case Phase.Active:
                    return new Leaf30();
            }

            throw new Core2.LookupException(difficulty);
        }
    }

    internal class Leaf31 : Quiz.FactorPairTask
    {
    }

    internal class Leaf32 : Quiz.MultiplyChoiceQuiz
    {
    }

    internal class CaseFactory25 : Quiz.SessionFactory
    {
        public CaseFactory25() : base()
        {
            name = App.Strings.StringTable.Text1839();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Failed:
                    return new Forms18();
                case Phase.Exited:
                    return new Leaf31();
                case Phase.Completed:
                    return new Leaf32();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms18 : Quiz.ProductQuiz
    {
        protected override string GetIntro()
            => App.Strings.StringTable.Text1815();

        protected override string GetOutro()
            => App.Strings.StringTable.Text1816();
    }

    internal class Leaf33 : Quiz.DivisionQuiz
    {
    }

    internal class CountForms17 : Quiz.MixedChoiceQuiz
    {
        protected override string FormatQuestion(int left, int right)
            => string.Format(App.Strings.StringTable.Text1840(), left, right);
    }

    internal class CaseFactory26 : Quiz.ModeFactory
    {
        public CaseFactory26() : base()
        {
            name = App.Strings.StringTable.Text1841();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Failed:
                    return new Forms19();
                case Phase.Paused:
                    return new CountForms17();
                case Phase.Active:
                    return new Leaf33();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms19 : Exercises3.ProductQuizWithHints
    {
        protected override string GetIntro()
            => App.Strings.StringTable.Text1815();

        protected override string GetOutro()
            => App.Strings.StringTable.Text1816();
    }

    internal class Leaf34 : Exercises3.TripleSumQuiz
    {
    }

    internal class Leaf35 : Exercises3.ThreeNumberQuiz
    {
    }

    internal class CaseFactory27 : Exercises3.ExerciseFactory
    {
        public CaseFactory27() : base()
        {
            name = App.Strings.StringTable.Text1842();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Completed:
                    return new Leaf35();
                case Phase.Resumed:
                    return new Leaf36();
                case Phase.Exited:
                    return new Leaf34();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf36 : Exercises3.SumPuzzle
    {
    }

    internal class CountForms18 : Exercises3.TimesTablePuzzle
    {
        protected override string FormatProductText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1843(), three, two);

        protected override string FormatQuotientText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1844(), three, two);
    }

    internal class Forms20 : Exercises3.TimesTableHintPuzzle
    {
        protected override string FormatPrompt()
            => App.Strings.StringTable.Text1815();

        protected override string FormatHintText()
            => App.Strings.StringTable.Text1816();
    }

    internal class CountForms19 : Exercises3.TimesTableChoicePuzzle
    {
        protected override string FormatProductText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1843(), three, two);

        protected override string FormatQuotientText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1844(), three, two);
    }

    internal class CaseFactory28 : Exercises3.PuzzleFactory
    {
        public CaseFactory28() : base()
        {
            name = App.Strings.StringTable.Text1845();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Paused:
                    return new CountForms19();
                case Phase.Active:
                    return new CountForms18();
                case Phase.Completed:
                    return new Forms20();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class CountForms20 : Exercises3.AdditionSubtractionPuzzle
    {
        protected override string FormatSumText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1830(), three, two);

        protected override string FormatDifferenceText(int three, int two)
            => string.Format(App.Strings.StringTable.Text1831(), three, two);
    }

    internal class CaseFactory29 : Exercises3.ArithmeticPuzzleFactory
    {
        public CaseFactory29() : base()
        {
            name = App.Strings.StringTable.Text1846();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Resumed:
                    return new Leaf37();
                case Phase.Paused:
                    return new CountForms20();
                case Phase.Failed:
                    return new Leaf38();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf37 : Exercises3.SequenceChoicePuzzle
    {
    }

    internal class Leaf38 : Exercises3.MixedOperationPuzzle
    {
    }

    internal class Leaf39 : Exercises3.MultiDigitPuzzle
    {
    }

    internal class ConverterForms2 : Exercises3.DecompositionExercise
    {
        protected override Core2.INumericLabel CreateNumberFormatter()
            => new NumberWords.NumberWordConverter3();

        protected override string FormatNumber(string day)
            => string.Format(App.Strings.StringTable.Text1847(), day);
    }

    internal class CaseFactory30 : Exercises3.GroupedPuzzleFactory
    {
        public CaseFactory30() : base()
        {
            name = App.Strings.StringTable.Text1848();
        }

        public override ITimedItem Resolve(Phase difficulty)
        {
            switch (difficulty)
            {
                case Phase.Active:
                    return new Leaf39();
                case Phase.Resumed:
                    return new Forms21();
                case Phase.Paused:
                    return new ConverterForms2();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms21 : Exercises3.CompareNumbersExercise
    {
        protected override string CreatePromptText()
            => App.Strings.StringTable.Text1815();

        protected override string CreateHintText()
            => App.Strings.StringTable.Text1816();
    }

    internal class CountForms21 : Exercises3.SplitSumExercise
    {
        protected override string FormatTwoParts(int mistake, int friend)
            => string.Format(App.Strings.StringTable.Text1830(), mistake, friend);

        protected override string FormatThreeParts(int x, int y, int foe)
            => string.Format(App.Strings.StringTable.Text1849(), x, y, foe);
    }

    internal class Leaf40 : Exercises3.QuadSplitExercise
    {
    }
}
