/*
 * Defines decimal-problem, fraction, quiz and lesson items and three selectors that return them.
 * Each selector sets its name from StringTable and, in Resolve, maps three Phase values to a new
 * item and throws LookupException for the rest. The items only override text hooks with
 * StringTable templates or labels, or add nothing at all. The last three classes are not returned
 * by any selector here, and MeasureUnitSelector in Dutch.Formatting creates them.
 */
namespace NumberWords.FormsB {
    using Core;
    using Core2;
    using Quiz;
    using NumberWords;
    using Exercises3;
    using App.Strings;

    internal class DecimalPairFormatter : CoinProblemGenerator {
        /// <summary>
        /// No IFormatProvider is passed, so string.Format renders the decimals with the current
        /// culture. p, q and r fill Text1630 in order.
        /// </summary>
        protected override string FormatProblem(decimal p, decimal q, int r) {
            return string.Format(StringTable.Text1630(), p, q, r);
        }
    }

    internal class DecimalFormatter : PercentageQuiz {
        /// <summary>
        /// The two decimals placed into Text1631 get the same current-culture formatting.
        /// </summary>
        protected override string FormatValues(decimal p, decimal q) {
            return string.Format(StringTable.Text1631(), p, q);
        }
    }

    internal class IntegerPairFormatter : FractionQuiz {
        /// <summary>
        /// p and q fill Text1632 in argument order.
        /// </summary>
        protected override string FormatFraction(int p, int q) {
            return string.Format(StringTable.Text1632(), p, q);
        }
    }

    internal class DecimalUnitSelector : ProblemFactory {
        public DecimalUnitSelector() {
            name = StringTable.Text1633();
        }

        /// <summary>
        /// Accepts Paused, Resumed and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new DecimalFormatter();
                case Phase.Resumed:
                    return new IntegerPairFormatter();
                case Phase.Completed:
                    return new DecimalPairFormatter();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class DecimalPlaceFormsB : IntervalQuiz {
        /// <summary>
        /// Between, below and above wordings use Text1634 to Text1636, parallel to
        /// CountFormsWithPlaces in NumberFormsAlternate.
        /// </summary>
        protected override string FormatBetween(int p, int q) {
            return string.Format(StringTable.Text1634(), p, q);
        }

        protected override string FormatBelow(int p) {
            return string.Format(StringTable.Text1635(), p);
        }

        protected override string FormatAbove(int p) {
            return string.Format(StringTable.Text1636(), p);
        }
    }

    internal class DecimalNounFormsA : OrderingQuiz {
        protected override string AscendingPrompt() {
            return StringTable.Text1637();
        }

        protected override string DescendingPrompt() {
            return StringTable.Text1638();
        }
    }

    internal class DecimalNounFormsB : ComparisonQuiz {
        /// <summary>
        /// Uses the Text1639/Text1640 pair shared with the Dutch.Formatting label hooks.
        /// </summary>
        protected override string Parent() {
            return StringTable.Text1639();
        }

        protected override string ReversePrompt() {
            return StringTable.Text1640();
        }
    }

    internal class DecimalSelectorB : QuizFactory {
        public DecimalSelectorB() {
            name = StringTable.Text1641();
        }

        /// <summary>
        /// Accepts Paused, Exited and Failed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Paused:
                    return new DecimalNounFormsA();
                case Phase.Exited:
                    return new DecimalPlaceFormsB();
                case Phase.Failed:
                    return new DecimalNounFormsB();
                default:
                    throw new LookupException(p);
            }
        }
    }

    internal class DecimalCountWords : PlaceValueLesson {
    }

    internal class DecimalNounWordsA : SeriesLesson {
        protected override string PrimaryLabel() {
            return StringTable.Text1639();
        }

        protected override string SecondaryLabel() {
            return StringTable.Text1640();
        }
    }

    internal class DecimalSuffixWordsA : ProductGridLesson {
    }

    internal class DecimalUnitSelectorB : MeasurementLessonFactory {
        public DecimalUnitSelectorB() {
            name = StringTable.Text1642();
        }

        /// <summary>
        /// Accepts Active, Paused and Completed.
        /// </summary>
        public override ITimedItem Resolve(Phase p) {
            switch (p) {
                case Phase.Active:
                    return new DecimalCountWords();
                case Phase.Paused:
                    return new DecimalSuffixWordsA();
                case Phase.Completed:
                    return new DecimalNounWordsA();
                default:
                    throw new LookupException(p);
            }
        }
    }

    /// <summary>
    /// DecimalSuffixWordsB, DecimalSuffixWordsC and DecimalNounWordsB add nothing to their bases.
    /// </summary>
    internal class DecimalSuffixWordsB : ThousandsLesson {
    }

    internal class DecimalSuffixWordsC : MultiplicationTrial {
    }

    internal class DecimalNounWordsB : ComparisonTrial {
    }
}
