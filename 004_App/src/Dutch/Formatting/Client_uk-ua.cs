/*
 * Defines number-format exercise items and the selectors that hand them out. Each selector sets
 * its name from StringTable in its constructor. Its Resolve maps exactly three Phase values to a
 * newly built item and throws LookupException for every other phase. The items only override text
 * hooks of their bases, usually by filling a StringTable template through string.Format with the
 * numbers the base passes in, and several are empty subclasses that keep the base behaviour. Many
 * label hooks return the same two entries, Text1639 and Text1640, so editing either entry changes
 * every one of those labels at once.
 */
namespace Dutch.Formatting {
    using System;
    using Core;
    using Core2;
    using Quiz;
    using NumberWords;
    using Exercises3;
    using NumberFormsAlternate;
    using App.Strings;

    /// <summary>
    /// Every item this selector returns is a class declared in NumberWords.FormsB, and Active,
    /// Paused and Resumed are the only phases it accepts.
    /// </summary>
    internal class MeasureUnitSelector : ScaleLessonFactory {
        public MeasureUnitSelector() {
            name = StringTable.Text1643();
        }

        /// <summary>
        /// Each call builds a new instance rather than returning a cached one. A phase not listed
        /// falls to the default branch and throws LookupException carrying that phase.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new NumberWords.FormsB.DecimalSuffixWordsB();
                case Phase.Paused:
                    return new NumberWords.FormsB.DecimalSuffixWordsC();
                case Phase.Resumed:
                    return new NumberWords.FormsB.DecimalNounWordsB();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class MeasureFormatter : OrderingTrial {
        /// <summary>
        /// Indexed by the r argument of SetAnswerText. With seven entries, r must lie between 0 and
        /// 6 or the lookup throws IndexOutOfRangeException. The array is built once, when the type
        /// is first used.
        /// </summary>
        static readonly string[] PlaceNames = new[] {
            StringTable.Text163(), StringTable.Text1645(), StringTable.Text1646(), StringTable.Text1647(), StringTable.Text849(), StringTable.Text1648(), StringTable.Text1649()
        };

        /// <summary>
        /// The content is cast to ContentItem, so any other QuizContent type throws
        /// InvalidCastException. The template gets the place name first and q second: q = 5, r = 2
        /// becomes Format(Text1644, PlaceNames[2], 5), with q inserted as a plain integer.
        /// </summary>
        protected override void SetAnswerText(QuizContent p, int q, int r) {
            ((ContentItem)p).Content(string.Format(StringTable.Text1644(), PlaceNames[r], q));
        }
    }

    internal class MeasureNounForms : RoundingTrial {
        /// <summary>
        /// Supplies only the two labels, and all other behaviour comes from RoundingTrial. The same
        /// pair of entries feeds the label hooks of several classes below.
        /// </summary>
        protected override string GetFirstLabel() {
            return StringTable.Text1639();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1640();
        }
    }

    internal class MeasureAmountFormatter : CountingTrial {
        /// <summary>
        /// The value goes through RandomUtil.FormatDigits first, so the Text1650 template receives
        /// that string rather than the raw long.
        /// </summary>
        protected override string FormatValue(long p) {
            string q = RandomUtil.FormatDigits(p);
            return string.Format(StringTable.Text1650(), q);
        }
    }

    internal class MeasureSelector : TrialFactory {
        public MeasureSelector() {
            name = StringTable.Text1651();
        }

        /// <summary>
        /// Accepts Active, Paused and Completed, and every other phase throws. The three items it
        /// returns are declared just above.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new MeasureFormatter();
                case Phase.Paused:
                    return new MeasureAmountFormatter();
                case Phase.Completed:
                    return new MeasureNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class MeasureNounWords : DivisibilityTrial {
        protected override string GetFirstLabel() {
            return StringTable.Text1639();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1640();
        }
    }

    /// <summary>
    /// Adds nothing to ProductTrial, so its text and behaviour are the base class's own.
    /// </summary>
    internal class MeasureCountWords : ProductTrial {
    }

    internal class MeasureSuffixForms : ScaleTrial {
        protected override string GetFirstLabel() {
            return StringTable.Text1639();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1640();
        }
    }

    internal class MeasureUnitSelectorB : ReversedTrialFactory {
        public MeasureUnitSelectorB() {
            name = StringTable.Text1652();
        }

        /// <summary>
        /// Accepts Resumed, Failed and Completed, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Resumed:
                    return new MeasureCountWords();
                case Phase.Failed:
                    return new MeasureSuffixForms();
                case Phase.Completed:
                    return new MeasureNounWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class MeasureRangeFormatter : AdditionTask {
        /// <summary>
        /// Sum and difference receive the same two operands in the same order. Only the template
        /// differs: Text1653 here and Text1654 below.
        /// </summary>
        protected override string FormatSumText(int p, int q) {
            return string.Format(StringTable.Text1653(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q) {
            return string.Format(StringTable.Text1654(), p, q);
        }
    }

    internal class MeasureCountWordsB : MixedArithmeticTask {
    }

    internal class MeasureNounFormsB : LargeNumberTask {
        /// <summary>
        /// Returns the same Text1639/Text1640 pair as the label hooks elsewhere, here through the
        /// Parent and GetHint overrides.
        /// </summary>
        protected override string Parent() {
            return StringTable.Text1639();
        }

        protected override string GetHint() {
            return StringTable.Text1640();
        }
    }

    internal class MeasureSelectorB : ShuffledTrialFactory {
        public MeasureSelectorB() {
            name = StringTable.Text1655();
        }

        /// <summary>
        /// Accepts Failed, Paused and Resumed, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new MeasureNounFormsB();
                case Phase.Paused:
                    return new MeasureRangeFormatter();
                case Phase.Resumed:
                    return new MeasureCountWordsB();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Declared among the Measure classes but returned by SignedSelector for Phase.Active. It adds
    /// nothing to SequenceTask.
    /// </summary>
    internal class MeasureSuffixWords : SequenceTask {
    }

    internal class SignedAmountFormatter : DigitCardTask {
        protected override string FormatPrompt() {
            return StringTable.Text1656();
        }

        /// <summary>
        /// p is inserted unchanged, while q first goes through RandomUtil.FormatDigits. For p = 3,
        /// q = 40, Text1657 is filled with 3 and the string FormatDigits(40) returns.
        /// </summary>
        protected override string FormatAnswerText(int p, int q) {
            return string.Format(StringTable.Text1657(), p, RandomUtil.FormatDigits(q));
        }

        /// <summary>
        /// Card text is whatever DigitCard.ToString returns, and no table entry is involved.
        /// </summary>
        protected override string FormatCard(DigitCard p) {
            return p.ToString();
        }
    }

    internal class SignedTermWords : PlaceValueTask {
        /// <summary>
        /// The three places are formatted independently and fill Text1228 in argument order.
        /// SignedTermFormatter in NumberFormsAlternate uses the same template with a different
        /// per-place format.
        /// </summary>
        protected override string FormatPlaceText(PlaceDigit p, PlaceDigit q, PlaceDigit r) {
            return string.Format(StringTable.Text1228(), FormatPlace(p), FormatPlace(q), FormatPlace(r));
        }

        /// <summary>
        /// A digit of exactly 1 maps to one fixed entry per place. Every other value, 0 included,
        /// is written as the number followed by a place suffix: a Tens digit of 4 gives "4" +
        /// Text1660, while a Tens digit of 1 gives Text868 alone. Any DigitKind other than Units,
        /// Tens or Hundreds throws ArgumentOutOfRangeException.
        /// </summary>
        static string FormatPlace(PlaceDigit p) {
            switch (p.digitKind) {
                case DigitKind.Units:
                    if (p.digitValue != 1) return p.digitValue + StringTable.Text1658();
                    return StringTable.Text1659();
                case DigitKind.Tens:
                    if (p.digitValue != 1) return p.digitValue + StringTable.Text1660();
                    return StringTable.Text868();
                case DigitKind.Hundreds:
                    if (p.digitValue != 1) return p.digitValue + StringTable.Text1661();
                    return StringTable.Text886();
                default:
                    throw new ArgumentOutOfRangeException("p");
            }
        }
    }

    internal class SignedSelector : TaskFactory {
        public SignedSelector() {
            name = StringTable.Text1662();
        }

        /// <summary>
        /// Accepts Paused, Exited and Active, and the Active item is MeasureSuffixWords from above.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new SignedTermWords();
                case Phase.Exited:
                    return new SignedAmountFormatter();
                case Phase.Active:
                    return new MeasureSuffixWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class SignedCountWords : FactorPairTask {
        protected override string FormatFactorText(int p, int q) {
            return string.Format(StringTable.Text1663(), p, q);
        }
    }

    internal class SignedRangeFormatter : MultiplyChoiceQuiz {
        protected override string FormatQuestion(int p, int q, int r) {
            return string.Format(StringTable.Text1664(), p, q, r);
        }
    }

    internal class SignedNounForms : ProductQuiz {
        protected override string FormatQuestion(int p, int q, int r) {
            return string.Format(StringTable.Text1665(), p, q, r);
        }

        /// <summary>
        /// Overrides the question template plus the same intro/outro pair used as labels elsewhere
        /// in this namespace.
        /// </summary>
        protected override string GetIntro() {
            return StringTable.Text1639();
        }

        protected override string GetOutro() {
            return StringTable.Text1640();
        }
    }

    internal class SignedUnitSelector : SessionFactory {
        public SignedUnitSelector() {
            name = StringTable.Text1666();
        }

        /// <summary>
        /// Accepts Failed, Exited and Completed, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new SignedNounForms();
                case Phase.Exited:
                    return new SignedCountWords();
                case Phase.Completed:
                    return new SignedRangeFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class SignedSuffixWords : DivisionQuiz {
        /// <summary>
        /// Two-number questions: Text924 here and Text1667 below take p and q in order.
        /// </summary>
        protected override string FormatQuestion(int p, int q) {
            return string.Format(StringTable.Text924(), p, q);
        }
    }

    internal class SignedCountWordsB : MixedChoiceQuiz {
        protected override string FormatQuestion(int p, int q) {
            return string.Format(StringTable.Text1667(), p, q);
        }
    }

    internal class SignedNounFormsB : ProductQuizWithHints {
        /// <summary>
        /// Same shape as SignedNounForms, but on ProductQuizWithHints and with its own question
        /// template, Text1668.
        /// </summary>
        protected override string FormatQuestion(int p, int q, int r) {
            return string.Format(StringTable.Text1668(), p, q, r);
        }

        protected override string GetIntro() {
            return StringTable.Text1639();
        }

        protected override string GetOutro() {
            return StringTable.Text1640();
        }
    }

    internal class SignedSelectorB : ModeFactory {
        public SignedSelectorB() {
            name = StringTable.Text1669();
        }

        /// <summary>
        /// Accepts Failed, Paused and Active, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new SignedNounFormsB();
                case Phase.Paused:
                    return new SignedCountWordsB();
                case Phase.Active:
                    return new SignedSuffixWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// These three add nothing to their bases and are handed out by SignedUnitSelectorB below.
    /// </summary>
    internal class SignedSuffixForms : TripleSumQuiz {
    }

    internal class SignedSuffixWordsB : ThreeNumberQuiz {
    }

    internal class SignedNounWords : SumPuzzle {
    }

    internal class SignedUnitSelectorB : ExerciseFactory {
        public SignedUnitSelectorB() {
            name = StringTable.Text1670();
        }

        /// <summary>
        /// Accepts Completed, Resumed and Exited, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Completed:
                    return new SignedSuffixWordsB();
                case Phase.Resumed:
                    return new SignedNounWords();
                case Phase.Exited:
                    return new SignedSuffixForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class SignedRangeFormatterB : TimesTablePuzzle {
        /// <summary>
        /// Product and quotient take the same two operands. Only the template differs: Text1671
        /// versus Text1672.
        /// </summary>
        protected override string FormatProductText(int p, int q) {
            return string.Format(StringTable.Text1671(), p, q);
        }

        protected override string FormatQuotientText(int p, int q) {
            return string.Format(StringTable.Text1672(), p, q);
        }
    }

    internal class SignedNounSuffixForms : TimesTableHintPuzzle {
        /// <summary>
        /// The prompt and hint reuse the Text1639/Text1640 pair as plain entries, so no numbers are
        /// inserted into them.
        /// </summary>
        protected override string FormatPrompt() {
            return StringTable.Text1639();
        }

        protected override string FormatHintText() {
            return StringTable.Text1640();
        }
    }
}
