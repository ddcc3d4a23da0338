/*
 * Defines a second set of number-format exercises and the selectors that return them. Each
 * selector stores a StringTable name in its constructor. Its Resolve returns a new item for three
 * Phase values and throws LookupException for the rest. The item classes only override text hooks
 * of their bases, filling StringTable templates via string.Format, and several are empty
 * subclasses that take all text and behaviour from the base. The Text1594/Text1595 pair recurs
 * across many label hooks, so editing either entry changes all of them.
 */
namespace NumberFormsAlternate {
    using System;
    using Core;
    using Core2;
    using Quiz;
    using NumberWords;
    using Exercises3;
    using App.Strings;

    /// <summary>
    /// Three wordings of one range question, between p and q, below p and above p, each with its
    /// own template from Text1589 to Text1591.
    /// </summary>
    internal class CountFormsWithPlaces : IntervalQuiz {
        protected override string FormatBetween(int p, int q) {
            return string.Format(StringTable.Text1589(), p, q);
        }

        protected override string FormatBelow(int p) {
            return string.Format(StringTable.Text1590(), p);
        }

        protected override string FormatAbove(int p) {
            return string.Format(StringTable.Text1591(), p);
        }
    }

    internal class MasculineNounForms : OrderingQuiz {
        /// <summary>
        /// Only the two prompt texts change, and the ordering itself is left to OrderingQuiz.
        /// </summary>
        protected override string AscendingPrompt() {
            return StringTable.Text1592();
        }

        protected override string DescendingPrompt() {
            return StringTable.Text1593();
        }
    }

    internal class FeminineNounForms : ComparisonQuiz {
        /// <summary>
        /// Parent and ReversePrompt return the Text1594/Text1595 pair shared by many label hooks in
        /// this namespace.
        /// </summary>
        protected override string Parent() {
            return StringTable.Text1594();
        }

        protected override string ReversePrompt() {
            return StringTable.Text1595();
        }
    }

    internal class MasculineNounSelector : QuizFactory {
        public MasculineNounSelector() {
            name = StringTable.Text1596();
        }

        /// <summary>
        /// Accepts Paused, Exited and Failed, and any other phase throws LookupException.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new MasculineNounForms();
                case Phase.Exited:
                    return new CountFormsWithPlaces();
                case Phase.Failed:
                    return new FeminineNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// MasculineUnitWords and NeuterUnitWords add nothing to their lesson bases.
    /// </summary>
    internal class MasculineUnitWords : PlaceValueLesson {
    }

    internal class NeuterUnitForms : SeriesLesson {
        protected override string PrimaryLabel() {
            return StringTable.Text1594();
        }

        protected override string SecondaryLabel() {
            return StringTable.Text1595();
        }
    }

    internal class NeuterUnitWords : ProductGridLesson {
    }

    internal class ThousandUnitSelector : MeasurementLessonFactory {
        public ThousandUnitSelector() {
            name = StringTable.Text1597();
        }

        /// <summary>
        /// Accepts Active, Paused and Completed, and any other phase throws.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new MasculineUnitWords();
                case Phase.Paused:
                    return new NeuterUnitWords();
                case Phase.Completed:
                    return new NeuterUnitForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// These three are empty subclasses handed out by MillionUnitSelector below.
    /// </summary>
    internal class ThousandUnitWords : ThousandsLesson {
    }

    internal class ThousandCountWords : MultiplicationTrial {
    }

    internal class ThousandNounWords : ComparisonTrial {
    }

    internal class MillionUnitSelector : ScaleLessonFactory {
        public MillionUnitSelector() {
            name = StringTable.Text1598();
        }

        /// <summary>
        /// Accepts Active, Paused and Resumed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new ThousandUnitWords();
                case Phase.Paused:
                    return new ThousandCountWords();
                case Phase.Resumed:
                    return new ThousandNounWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class MillionFormatter : OrderingTrial {
        /// <summary>
        /// The content is cast to ContentItem, so other QuizContent types throw
        /// InvalidCastException.
        /// </summary>
        protected override void SetAnswerText(QuizContent p, int q, int r) {
            // q is scaled by ten to the power r − 1, so r counts places from 1: q = 7, r = 3 gives
            // 100 × 7 = 700, and the template receives 7 then 700. The power is a double cast to
            // int before the multiply, so r = 0 gives a factor of 0.1 truncated to 0. Unlike
            // MeasureFormatter, no name array is indexed, so r is not bounded by an array here.
            int s = (int)Math.Pow(10, r - 1) * q;
            ((ContentItem)p).Content(string.Format(StringTable.Text1599(), q, s));
        }
    }

    internal class MillionNounForms : RoundingTrial {
        protected override string GetFirstLabel() {
            return StringTable.Text1594();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1595();
        }
    }

    internal class LongAmountFormatter : CountingTrial {
        protected override string FormatValue(long p) {
            // FormatDigits renders the long before it fills Text1600.
            string q = RandomUtil.FormatDigits(p);
            return string.Format(StringTable.Text1600(), q);
        }
    }

    internal class BillionUnitSelector : TrialFactory {
        public BillionUnitSelector() {
            name = StringTable.Text1601();
        }

        /// <summary>
        /// Accepts Active, Paused and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new MillionFormatter();
                case Phase.Paused:
                    return new LongAmountFormatter();
                case Phase.Completed:
                    return new MillionNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class BillionNounForms : DivisibilityTrial {
        protected override string GetFirstLabel() {
            return StringTable.Text1594();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1595();
        }
    }

    internal class BillionCountWords : ProductTrial {
    }

    internal class BillionNounSuffixForms : ScaleTrial {
        protected override string GetFirstLabel() {
            return StringTable.Text1594();
        }

        protected override string GetSecondLabel() {
            return StringTable.Text1595();
        }
    }

    internal class TrillionUnitSelector : ReversedTrialFactory {
        public TrillionUnitSelector() {
            name = StringTable.Text1602();
        }

        /// <summary>
        /// Accepts Resumed, Failed and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Resumed:
                    return new BillionCountWords();
                case Phase.Failed:
                    return new BillionNounSuffixForms();
                case Phase.Completed:
                    return new BillionNounForms();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class DecimalPlaceFormsA : AdditionTask {
        /// <summary>
        /// Text1603 for sums and Text1604 for differences are also used by several
        /// NumberWords.FormsB classes, so editing them changes those texts too.
        /// </summary>
        protected override string FormatSumText(int p, int q) {
            return string.Format(StringTable.Text1603(), p, q);
        }

        protected override string FormatDifferenceText(int p, int q) {
            return string.Format(StringTable.Text1604(), p, q);
        }
    }

    internal class TrillionCountWords : MixedArithmeticTask {
    }

    internal class TrillionNounForms : LargeNumberTask {
        protected override string Parent() {
            return StringTable.Text1594();
        }

        protected override string GetHint() {
            return StringTable.Text1595();
        }
    }

    internal class QuadrillionUnitSelector : ShuffledTrialFactory {
        public QuadrillionUnitSelector() {
            name = StringTable.Text1605();
        }

        /// <summary>
        /// Accepts Failed, Paused and Resumed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new TrillionNounForms();
                case Phase.Paused:
                    return new DecimalPlaceFormsA();
                case Phase.Resumed:
                    return new TrillionCountWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Adds nothing to SequenceTask, and TermUnitSelector returns it for Phase.Active.
    /// </summary>
    internal class DecimalAmountFormatter : SequenceTask {
    }

    internal class DecimalWordsFormatter : DigitCardTask {
        protected override string FormatPrompt() {
            return StringTable.Text1606();
        }

        /// <summary>
        /// p is inserted unchanged and q through RandomUtil.FormatDigits, both into Text1607.
        /// </summary>
        protected override string FormatAnswerText(int p, int q) {
            return string.Format(StringTable.Text1607(), p, RandomUtil.FormatDigits(q));
        }

        /// <summary>
        /// Card text is DigitCard.ToString, with no table entry.
        /// </summary>
        protected override string FormatCard(DigitCard p) {
            return p.ToString();
        }
    }

    internal class SignedTermFormatter : PlaceValueTask {
        protected override string FormatPlaceText(PlaceDigit p, PlaceDigit q, PlaceDigit r) {
            // Uses the same Text1228 template as SignedTermWords in Dutch.Formatting, but with a
            // different per-place format.
            return string.Format(StringTable.Text1228(), FormatPlace(p), FormatPlace(q), FormatPlace(r));
        }

        /// <summary>
        /// Writes a fixed prefix per place followed by the digit, with no special case for 1: a
        /// Tens digit of 1 gives Text1609 + "1", and a Hundreds digit of 3 gives Text1610 + "3".
        /// Any other DigitKind throws ArgumentOutOfRangeException.
        /// </summary>
        string FormatPlace(PlaceDigit p) {
            switch (p.digitKind) {
                case DigitKind.Units:
                    return StringTable.Text1608() + p.digitValue;
                case DigitKind.Tens:
                    return StringTable.Text1609() + p.digitValue;
                case DigitKind.Hundreds:
                    return StringTable.Text1610() + p.digitValue;
                default:
                    throw new ArgumentOutOfRangeException("p");
            }
        }
    }

    internal class TermUnitSelector : TaskFactory {
        public TermUnitSelector() {
            name = StringTable.Text1611();
        }

        /// <summary>
        /// Accepts Paused, Exited and Active.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new SignedTermFormatter();
                case Phase.Exited:
                    return new DecimalWordsFormatter();
                case Phase.Active:
                    return new DecimalAmountFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// TermCountWords does not override FormatFactorText and TermNounWords does not override
    /// FormatQuestion. Both therefore use their bases' wording, unlike SignedCountWords and
    /// SignedRangeFormatter in Dutch.Formatting.
    /// </summary>
    internal class TermCountWords : FactorPairTask {
    }

    internal class TermNounWords : MultiplyChoiceQuiz {
    }

    internal class TermNounForms : ProductQuiz {
        /// <summary>
        /// Only the intro and outro are replaced, and the question text comes from ProductQuiz.
        /// </summary>
        protected override string GetIntro() {
            return StringTable.Text1594();
        }

        protected override string GetOutro() {
            return StringTable.Text1595();
        }
    }

    internal class TermSuffixSelector : SessionFactory {
        public TermSuffixSelector() {
            name = StringTable.Text1612();
        }

        /// <summary>
        /// Accepts Failed, Exited and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new TermNounForms();
                case Phase.Exited:
                    return new TermCountWords();
                case Phase.Completed:
                    return new TermNounWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// Adds nothing to DivisionQuiz, and RangeUnitSelector returns it for Phase.Active.
    /// </summary>
    internal class TermSuffixWords : DivisionQuiz {
    }

    internal class RangeFormatter : MixedChoiceQuiz {
        /// <summary>
        /// Text1613 is also the quotient template of ScaleFormatterA and ScaleFormatterB.
        /// </summary>
        protected override string FormatQuestion(int p, int q) {
            return string.Format(StringTable.Text1613(), p, q);
        }
    }

    internal class RangeNounForms : ProductQuizWithHints {
        /// <summary>
        /// Replaces the intro and outro only, and the question text comes from
        /// ProductQuizWithHints.
        /// </summary>
        protected override string GetIntro() {
            return StringTable.Text1594();
        }

        protected override string GetOutro() {
            return StringTable.Text1595();
        }
    }

    internal class RangeUnitSelector : ModeFactory {
        public RangeUnitSelector() {
            name = StringTable.Text1614();
        }

        /// <summary>
        /// Accepts Failed, Paused and Active.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Failed:
                    return new RangeNounForms();
                case Phase.Paused:
                    return new RangeFormatter();
                case Phase.Active:
                    return new TermSuffixWords();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// RangeCountWords, RangeNounWords and RangeSuffixWords add nothing to their bases and are
    /// handed out by ScaleUnitSelector in NumberWords.FormsB, not by a selector in this namespace.
    /// </summary>
    internal class RangeCountWords : TripleSumQuiz {
    }

    internal class RangeNounWords : ThreeNumberQuiz {
    }

    internal class RangeSuffixWords : SumPuzzle {
    }
}
