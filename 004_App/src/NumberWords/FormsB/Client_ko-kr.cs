/*
 * Provides puzzle, exercise, level and quiz items together with the selectors that return them.
 * Each selector takes its name from StringTable in its constructor. Its Resolve builds a new item
 * for three Phase values and throws LookupException on any other. The items only override text
 * hooks, mostly filling StringTable templates with string.Format, and several are empty
 * subclasses. Templates are shared: Text1603 fills the two-number sum texts of four classes here,
 * and Text1594/Text1595 serve every label pair except CurrencyNounForms, so one table edit changes
 * all of them.
 */
namespace NumberWords.FormsB {
    using Core;
    using Core2;
    using NumberWords;
    using Exercises3;
    using App.Strings;

    internal class ScaleUnitSelector : ExerciseFactory {
        public ScaleUnitSelector() {
            name = StringTable.Text1615();
        }

        /// <summary>
        /// Every item comes from NumberFormsAlternate, and Completed, Resumed and Exited are the
        /// accepted phases.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Completed:
                    return new NumberFormsAlternate.RangeNounWords();
                case Phase.Resumed:
                    return new NumberFormsAlternate.RangeSuffixWords();
                case Phase.Exited:
                    return new NumberFormsAlternate.RangeCountWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// ScaleFormatterA and ScaleFormatterB fill the same two templates, Text1616 for products and
    /// Text1613 for quotients, on different bases. Their wording is identical, and only the base
    /// behaviour differs.
    /// </summary>
    internal class ScaleFormatterA : TimesTablePuzzle {
        protected override string FormatProductText(int p, int q) {
            return string.Format(StringTable.Text1616(), p, q);
        }

        protected override string FormatQuotientText(int p, int q) {
            return string.Format(StringTable.Text1613(), p, q);
        }
    }

    internal class ScaleNounForms : TimesTableHintPuzzle {
        /// <summary>
        /// Prompt and hint are plain table entries, so no numbers are inserted.
        /// </summary>
        protected override string FormatPrompt() {
            return StringTable.Text1594();
        }

        protected override string FormatHintText() {
            return StringTable.Text1595();
        }
    }

    internal class ScaleFormatterB : TimesTableChoicePuzzle {
        protected override string FormatProductText(int p, int q) {
            return string.Format(StringTable.Text1616(), p, q);
        }

        protected override string FormatQuotientText(int p, int q) {
            return string.Format(StringTable.Text1613(), p, q);
        }
    }

    internal class ScaleSelector : PuzzleFactory {
        public ScaleSelector() {
            name = StringTable.Text1617();
        }

        /// <summary>
        /// Accepts Paused, Active and Completed, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new ScaleFormatterB();
                case Phase.Active:
                    return new ScaleFormatterA();
                case Phase.Completed:
                    return new ScaleNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class ScaleRangeFormatter : AdditionSubtractionPuzzle {
        /// <summary>
        /// Same sum and difference templates as DecimalPlaceFormsA, here on an
        /// AdditionSubtractionPuzzle base.
        /// </summary>
        protected override string FormatSumText(int p, int q) {
            return string.Format(StringTable.Text1603(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q) {
            return string.Format(StringTable.Text1604(), p, q);
        }
    }

    /// <summary>
    /// ScaleCountWords and ScaleSuffixWords add nothing to their puzzle bases.
    /// </summary>
    internal class ScaleCountWords : SequenceChoicePuzzle {
    }

    internal class ScaleSuffixWords : MixedOperationPuzzle {
    }

    internal class DecimalSelector : ArithmeticPuzzleFactory {
        public DecimalSelector() {
            name = StringTable.Text1618();
        }

        /// <summary>
        /// Accepts Resumed, Paused and Failed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Resumed:
                    return new ScaleCountWords();
                case Phase.Paused:
                    return new ScaleRangeFormatter();
                case Phase.Failed:
                    return new ScaleSuffixWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Adds nothing to MultiDigitPuzzle, and CurrencySelector returns it for Phase.Active.
    /// </summary>
    internal class DecimalSuffixWords : MultiDigitPuzzle {
    }

    internal class DecimalCurrencyForms : DecompositionExercise {
        /// <summary>
        /// Creates a new TurkishSmallNumberSpeller on every call rather than sharing one.
        /// </summary>
        protected override INumericLabel CreateNumberFormatter() {
            return new TurkishSmallNumberSpeller();
        }

        /// <summary>
        /// Wraps the given string in Text1619 without changing it.
        /// </summary>
        protected override string FormatNumber(string p) {
            return string.Format(StringTable.Text1619(), p);
        }
    }

    internal class DecimalNounForms : CompareNumbersExercise {
        /// <summary>
        /// Prompt and hint come straight from the shared label pair.
        /// </summary>
        protected override string CreatePromptText() {
            return StringTable.Text1594();
        }

        protected override string CreateHintText() {
            return StringTable.Text1595();
        }
    }

    internal class CurrencySelector : GroupedPuzzleFactory {
        public CurrencySelector() {
            name = StringTable.Text1620();
        }

        /// <summary>
        /// Accepts Active, Resumed and Paused.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new DecimalSuffixWords();
                case Phase.Resumed:
                    return new DecimalNounForms();
                case Phase.Paused:
                    return new DecimalCurrencyForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class CurrencyFormatter : SplitSumExercise {
        /// <summary>
        /// Two parts use Text1603 and three parts use Text1621, with the numbers filling the
        /// templates in argument order.
        /// </summary>
        protected override string FormatTwoParts(int p, int q) {
            return string.Format(StringTable.Text1603(), p, q);
        }

        protected override string FormatThreeParts(int p, int q, int r) {
            return string.Format(StringTable.Text1621(), p, q, r);
        }
    }

    internal class CurrencySuffixWords : QuadSplitExercise {
    }

    internal class CurrencyNounForms : PairSumExercise {
        /// <summary>
        /// Uses its own pair, Text1622 and Text1623, rather than the Text1594/Text1595 pair of its
        /// neighbours.
        /// </summary>
        protected override string Parent() {
            return StringTable.Text1622();
        }

        protected override string SecondPromptText() {
            return StringTable.Text1623();
        }
    }

    internal class CurrencyUnitSelector : ExerciseFactory2 {
        public CurrencyUnitSelector() {
            name = StringTable.Text1624();
        }

        /// <summary>
        /// Accepts Active, Completed and Failed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new CurrencyFormatter();
                case Phase.Completed:
                    return new CurrencySuffixWords();
                case Phase.Failed:
                    return new CurrencyNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// These three add nothing to their exercise bases and are handed out by CentUnitSelector.
    /// </summary>
    internal class CurrencyCountWords : DifferenceTableExercise {
    }

    internal class CurrencyNounWords : TimedDifferenceExercise {
    }

    internal class CurrencySuffixForms : PairComparisonExercise {
    }

    internal class CentUnitSelector : AdvancedExerciseFactory {
        public CentUnitSelector() {
            name = StringTable.Text1625();
        }

        /// <summary>
        /// Accepts Failed, Exited and Resumed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new CurrencySuffixForms();
                case Phase.Exited:
                    return new CurrencyCountWords();
                case Phase.Resumed:
                    return new CurrencyNounWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Adds nothing to PairSumLevel, and CentSelector returns it for Phase.Exited.
    /// </summary>
    internal class CentCountWords : PairSumLevel {
    }

    internal class CentFormatter : PairPickLevel {
        /// <summary>
        /// The two numbers fill Text1603, the same template the sum texts above use.
        /// </summary>
        protected override string FormatPrompt(int p, int q) {
            return string.Format(StringTable.Text1603(), p, q);
        }
    }

    internal class CentNounWords : ChoicePickLevel {
    }

    internal class CentSelector : LevelFactory {
        public CentSelector() {
            name = StringTable.Text1626();
        }

        /// <summary>
        /// Accepts Exited, Resumed and Paused.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Exited:
                    return new CentCountWords();
                case Phase.Resumed:
                    return new CentNounWords();
                case Phase.Paused:
                    return new CentFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Uses four templates. The two-operand sum and difference reuse Text1603 and Text1604, the
    /// three-operand sum uses Text1627, and the three-operand difference uses Text1621, the entry
    /// CurrencyFormatter uses for three parts. For p = 9, q = 4, r = 2, each three-operand template
    /// gets 9, 4 and 2 in that order.
    /// </summary>
    internal class CentRangeFormatter : EquationLevel {
        protected override string FormatSum(int p, int q) {
            return string.Format(StringTable.Text1603(), p, q);
        }

        protected override string FormatDifference(int p, int q) {
            return string.Format(StringTable.Text1604(), p, q);
        }

        protected override string FormatSumChain(int p, int q, int r) {
            return string.Format(StringTable.Text1627(), p, q, r);
        }

        protected override string FormatDifferenceChain(int p, int q, int r) {
            return string.Format(StringTable.Text1621(), p, q, r);
        }
    }

    internal class FractionCountWords : MentalMathLevel {
    }

    internal class FractionNounForms : CompareLevel {
        /// <summary>
        /// Parent and RightLabel supply the shared label pair.
        /// </summary>
        protected override string Parent() {
            return StringTable.Text1594();
        }

        protected override string RightLabel() {
            return StringTable.Text1595();
        }
    }

    internal class FractionSelector : DifficultyFactory {
        public FractionSelector() {
            name = StringTable.Text1628();
        }

        /// <summary>
        /// Accepts Resumed, Paused and Failed, and the Paused item is CentRangeFormatter from
        /// above.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Resumed:
                    return new FractionCountWords();
                case Phase.Paused:
                    return new CentRangeFormatter();
                case Phase.Failed:
                    return new FractionNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// FractionSuffixWords and FractionFallbackWords add nothing to their bases.
    /// </summary>
    internal class FractionSuffixWords : SumQuestionLevel {
    }

    internal class FractionFallbackWords : MultiplicationTableQuiz {
    }

    internal class FractionNounSuffixForms : SumPairQuiz {
        /// <summary>
        /// Both operand labels are fixed entries, so no operand values are inserted.
        /// </summary>
        protected override string FirstOperandLabel() {
            return StringTable.Text1594();
        }

        protected override string SecondOperandLabel() {
            return StringTable.Text1595();
        }
    }

    /// <summary>
    /// FractionSelector, FractionUnitSelector and FractionSelectorB all take their name from the
    /// same entry, Text1628.
    /// </summary>
    internal class FractionUnitSelector : BasicQuizFactory {
        public FractionUnitSelector() {
            name = StringTable.Text1628();
        }

        /// <summary>
        /// Accepts Active, Completed and Exited.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new FractionSuffixWords();
                case Phase.Completed:
                    return new FractionNounSuffixForms();
                case Phase.Exited:
                    return new FractionFallbackWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// These two add nothing to their quiz bases.
    /// </summary>
    internal class FractionCountWordsB : SequenceQuiz {
    }

    internal class FractionSuffixWordsB : OperationTripleQuiz {
    }

    internal class FractionFormatter : SplitNumberQuiz {
        /// <summary>
        /// Text1629 receives p then q.
        /// </summary>
        protected override string FormatSplit(int p, int q) {
            return string.Format(StringTable.Text1629(), p, q);
        }
    }

    internal class FractionSelectorB : ExtendedQuizFactory {
        public FractionSelectorB() {
            name = StringTable.Text1628();
        }

        /// <summary>
        /// Accepts Active, Paused and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new FractionCountWordsB();
                case Phase.Paused:
                    return new FractionFormatter();
                case Phase.Completed:
                    return new FractionSuffixWordsB();
                default:
                    throw new LookupException(p);
            }
        }
    }
}
