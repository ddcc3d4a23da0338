namespace Localization
{
    internal class CaseFactory1 : Quiz.TrialFactory
    {
        public CaseFactory1() : base()
        {
            name = App.Strings.StringTable.Text1774();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Active:
                    return new NumberWordsPresenter();
                case Core.Phase.Paused:
                    return new WordFormatter();
                case Core.Phase.Completed:
                    return new SingleUnitFormatterTwo();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Forms1 : Quiz.DivisibilityTrial
    {
        protected override string GetFirstLabel()
            => App.Strings.StringTable.Text1768();

        protected override string GetSecondLabel()
            => App.Strings.StringTable.Text1769();
    }

    internal class CaseFactory2 : Quiz.ReversedTrialFactory
    {
        public CaseFactory2() : base()
        {
            name = App.Strings.StringTable.Text1775();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Resumed:
                    return new Leaf1();
                case Core.Phase.Failed:
                    return new Forms2();
                case Core.Phase.Completed:
                    return new Forms1();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf1 : Quiz.ProductTrial
    {
    }

    internal class Forms2 : Quiz.ScaleTrial
    {
        protected override string GetFirstLabel()
            => App.Strings.StringTable.Text1768();

        protected override string GetSecondLabel()
            => App.Strings.StringTable.Text1769();
    }

    internal class CountForms1 : Quiz.AdditionTask
    {
        protected override string FormatSumText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1776(), left, right);

        protected override string FormatDifferenceText(int left, int right)
            => string.Format(App.Strings.StringTable.Text1777(), left, right);
    }

    internal class CaseFactory3 : Quiz.ShuffledTrialFactory
    {
        public CaseFactory3() : base()
        {
            name = App.Strings.StringTable.Text1778();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Failed:
                    return new Forms3();
                case Core.Phase.Paused:
                    return new CountForms1();
                case Core.Phase.Resumed:
                    return new Leaf2();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class Leaf2 : Quiz.MixedArithmeticTask
    {
    }

    internal class Forms3 : Quiz.LargeNumberTask
    {
        protected override string Parent()
            => App.Strings.StringTable.Text1768();

        protected override string GetHint()
            => App.Strings.StringTable.Text1769();
    }

    internal class Leaf3 : Quiz.SequenceTask
    {
    }

    internal class CountForms2 : Quiz.DigitCardTask
    {
        protected override string FormatPrompt()
            => App.Strings.StringTable.Text1779();

        protected override string FormatAnswerText(int count, int number)
            => string.Format(App.Strings.StringTable.Text1780(), count, Core2.RandomUtil.FormatDigits(number));

        /// <summary>
        /// Переводит тип к строке.
        /// </summary>
        protected override string FormatCard(Quiz.DigitCardTask.DigitCard type)
            => type.ToString();
    }

    internal class TripleForms1 : Quiz.PlaceValueTask
    {
        protected override string FormatPlaceText(
            Quiz.PlaceValueTask.PlaceDigit one,
            Quiz.PlaceValueTask.PlaceDigit two,
            Quiz.PlaceValueTask.PlaceDigit three)
            => string.Format(App.Strings.StringTable.Text1228(), FormatPlace(one), FormatPlace(two), FormatPlace(three));

        private string FormatPlace(Quiz.PlaceValueTask.PlaceDigit x)
        {
            switch (x.digitKind)
            {
                case Quiz.PlaceValueTask.DigitKind.Units:
                    return x.digitValue + App.Strings.StringTable.Text1781();
                case Quiz.PlaceValueTask.DigitKind.Tens:
                    return x.digitValue + App.Strings.StringTable.Text1782();
                case Quiz.PlaceValueTask.DigitKind.Hundreds:
                    return x.digitValue + App.Strings.StringTable.Text1783();
                default:
                    throw new System.NotImplementedException();
            }
        }
    }

    internal class CaseFactory4 : Quiz.TaskFactory
    {
        public CaseFactory4() : base()
        {
            name = App.Strings.StringTable.Text1784();
        }

        public override Core.ITimedItem Resolve(Core.Phase difficulty)
        {
            switch (difficulty)
            {
                case Core.Phase.Paused:
                    return new TripleForms1();
                case Core.Phase.Exited:
                    return new CountForms2();
                case Core.Phase.Active:
                    return new Leaf3();
                default:
                    throw new Core2.LookupException(difficulty);
            }
        }
    }

    internal class CountLeaf1 : Quiz.FactorPairTask
    {
    }

    internal class CountLeaf2 : Quiz.MultiplyChoiceQuiz
    {
    }
}
