/*
 * Builds comparison puzzles from random numbers: each class picks a relation or a layout,
 * generates numbers that satisfy it, and formats them through string-table templates with the
 * ExpressionFormatter's plus, minus and blank symbols. SetValue is the entry point of each class;
 * its argument selects which generator runs, and the resulting problem is handed to SetModel. The
 * equation puzzles pair three answer items with three patterns from ActionPicker and tag each
 * problem with the pattern of its true relation, while SequencePuzzle builds a list of numeric
 * answers with one correct entry. Several classes keep recently shown problem text and regenerate
 * to avoid it.
 */
using System;
using System.Collections.Generic;
using Game;
using Core;
using Core2;
using NumberWords;
using App.Strings;

namespace Puzzles
{
    /// <summary>
    /// Shows two subtraction pairs whose differences differ and lets the chosen layout decide their
    /// order: within one instance, one layout always puts the pair with the smaller difference
    /// first and the other puts the larger first.
    /// </summary>
    internal class FractionComparisonPuzzle : TimedExerciseBase, ICounter
    {
        /// <summary>
        /// Layout for which CreateProblems puts the smaller-difference pair first; fixed in the
        /// constructor.
        /// </summary>
        private readonly Layout _structureEqualComparison;

        /// <summary>
        /// The other layout, for which the larger-difference pair comes first.
        /// </summary>
        private readonly Layout _structureUnEqualComparison;

        private BoundedList<DifferencePair> _previousProblems;

        private WeightedSelector _operationType;

        public FractionComparisonPuzzle()
        {
            Category = StringTable.Yw();
            Title4 = StringTable.YX();
            Pacer = new AdaptiveLevel(Stage, Tier);

            // A coin flip decides which layout puts the smaller difference first; the string given
            // to Hint in each branch is the one given to Explanation in the other.
            if (RandomUtil.NextBool())
            {
                this.Hint = StringTable.Lq();
                this.Explanation = StringTable.LQ();

                _structureEqualComparison = Layout.Wide;

                _structureUnEqualComparison = Layout.Stacked;
            }
            else
            {
                this.Hint = StringTable.LQ();
                this.Explanation = StringTable.Lq();

                _structureEqualComparison = Layout.Stacked;

                _structureUnEqualComparison = Layout.Wide;
            }

            // Picks 0 or 1 per problem; CreateProblems maps 0 to Wide and 1 to Stacked.
            _operationType = new WeightedSelector(2);

            _previousProblems = new BoundedList<DifferencePair>(10);
        }

        /// <summary>
        /// Applies TimedExerciseBase.Model(p) through the Question cast first, then passes
        /// CreateProblems as a factory into Model and sets the result.
        /// </summary>
        public override void SetValue(int p)
        {
            ((Question)this).Model(TimedExerciseBase.Model(p));
            this.SetModel(this.Model(new Func<Placement>(this.CreateProblems)));
        }

        private Placement CreateProblems()
        {
            Layout structureType = _operationType.Pick() == 0 ? Layout.Wide : Layout.Stacked;

            Placement retVal = new Placement();

            retVal.Position = structureType;

            DifferencePair result;

            DifferencePair check;

            // Redraws until the pairs differ and their Difference values differ as well, so the
            // comparison always has a strict answer; two distinct pairs with equal differences are
            // rejected too.
            do
            {
                result = DifferencePair.CreateRandom();

                check = DifferencePair.CreateRandom();
            } while (result.Equals(check) || result.Difference == check.Difference);

            // With _structureEqualComparison set to Wide, a Wide problem whose result has
            // Difference 3 and check Difference 5 formats result first; had the layout been
            // Stacked, check (5) would come first. The order follows the layout, not the order of
            // drawing.
            if ((result.Difference < check.Difference && structureType == _structureEqualComparison) ||
                (result.Difference > check.Difference && structureType == _structureUnEqualComparison))
            {
                retVal.Content(this.FormatComparison(result, check));
            }
            else
            {
                retVal.Content(this.FormatComparison(check, result));
            }

            return retVal;
        }

        /// <summary>
        /// Fills the Yx template with both pairs' minuends and subtrahends in order, then the minus
        /// and blank symbols as the fifth and sixth arguments.
        /// </summary>
        protected string FormatComparison(DifferencePair statement, DifferencePair answer)
        {
            return string.Format(StringTable.Yx(), statement.Minuend, statement.Subtrahend, answer.Minuend, answer.Subtrahend,
                ExpressionFormatter.GetInstance().minusSymbol, ExpressionFormatter.GetInstance().blankSymbol);
        }
    }

    /// <summary>
    /// Asks for the relation between two numbers (level 0) or between a sum or difference and a
    /// third number (any other level). The problem's Action holds the pattern of the true relation,
    /// and the three items added in the constructor pair an answer string with each pattern.
    /// </summary>
    internal class EquationPuzzle : CoreNestedSelector, ICounter
    {
        private readonly Pattern _greaterPattern;
        private readonly Pattern _lessPattern;
        private readonly Pattern _equalPattern;
        private WeightedSelector _patternSelector;
        /// <summary>
        /// Text of the previous problem; null until the first SetValue, so the first problem is
        /// never rejected as a repeat.
        /// </summary>
        private string _lastProblem;

        public EquationPuzzle()
        {
            category = StringTable.YY();
            leafName = StringTable.Yy();
            minimum = 0;
            maximum = 1;
            // AdaptiveLevel receives maximum (1) first and minimum (0) second, the same argument
            // order the other classes here use with these fields.
            range = new AdaptiveLevel(maximum, minimum);

            // The three patterns are assigned as equal, less and greater in that order;
            // MixedEquationPuzzle assigns its own three in a different order.
            Pattern[] patterns = ActionPicker.PickPatterns(3);

            _equalPattern = patterns[0];
            _lessPattern = patterns[1];
            _greaterPattern = patterns[2];

            _patternSelector = new WeightedSelector(3);
            _lastProblem = null;

            // Each item links a string to one pattern: LQ to greater, Lq to less and LR to equal,
            // the same pairing MixedEquationPuzzle and PairSumPuzzle use.
            this.SetItems(new List<ActionItem>());

            this.Items().Add(new ActionItem(StringTable.LQ(), _greaterPattern));
            this.Items().Add(new ActionItem(StringTable.Lq(), _lessPattern));
            this.Items().Add(new ActionItem(StringTable.LR(), _equalPattern));
        }

        public override void SetValue(int p)
        {
            Func<ActionContent> create;

            // Level 0 uses two numbers; any other value, negative ones included, uses three.
            if (p == 0)
            {
                create = this.GetTwoNumberProblem;
            }
            else
            {
                create = this.GetThreeNumberProblem;
            }

            ActionContent problem;

            // Regenerates until the text differs from the previous problem's by ordinal
            // comparison; only the immediately preceding problem is checked, so a text can return
            // after one other.
            do
            {
                problem = create();
            } while (string.Equals(((ContentItem)problem).Content(), _lastProblem, StringComparison.Ordinal));

            _lastProblem = ((ContentItem)problem).Content();

            this.SetModel(problem);
        }

        private ActionContent GetTwoNumberProblem()
        {
            ActionContent retVal = new ActionContent();

            // Selector index 0 builds a greater problem, 1 a less problem and 2 an equal one;
            // GetThreeNumberProblem uses the same mapping.
            int operationType = _patternSelector.Pick();
            int first;
            int second;

            if (operationType == 0)
            {
                // Two distinct values from 1 to 10 (Next's upper bound is exclusive), swapped if
                // needed so first is larger; 3 and 8 become 8 and 3.
                do
                {
                    first = RandomUtil.GetRandom().Next(1, 11);
                    second = RandomUtil.GetRandom().Next(1, 11);
                } while (first == second);

                if (second > first)
                {
                    RandomUtil.Swap<int>(ref first, ref second);
                }

                retVal.Action(_greaterPattern);
            }
            else if (operationType == 1)
            {
                // Mirror of the greater case: after the swap first is the smaller value.
                do
                {
                    first = RandomUtil.GetRandom().Next(1, 11);
                    second = RandomUtil.GetRandom().Next(1, 11);
                } while (first == second);

                if (second < first)
                {
                    RandomUtil.Swap<int>(ref first, ref second);
                }

                retVal.Action(_lessPattern);
            }
            else
            {
                // Equal case: both operands are the same value from 1 to 10.
                first = RandomUtil.GetRandom().Next(1, 11);
                second = first;

                retVal.Action(_equalPattern);
            }

            retVal.Content(this.FormatDifferenceEquation(first, second));

            return retVal;
        }

        protected string FormatDifferenceEquation(int value1, int value2)
        {
            return string.Format(StringTable.Uq(), value1, value2, ExpressionFormatter.GetInstance().blankSymbol);
        }

        private ActionContent GetThreeNumberProblem()
        {
            ActionContent retVal = new ActionContent();

            int operationType = _patternSelector.Pick();
            int value1;
            int value2;
            int value3;

            // A coin flip chooses a sum form (plus symbol) or a difference form (minus symbol);
            // both fill the YZ template with the same argument order.
            if (RandomUtil.NextBool())
            {
                if (operationType == 0)
                {
                    // sum runs from 2 to 8 so Next(1, sum) always has a value; value1 and value2
                    // are each at least 1 and add to sum, and value3 lies below sum. For sum 6,
                    // value1 2 gives value2 4 and value3 from 1 to 5.
                    int sum = RandomUtil.GetRandom().Next(2, 9);
                    value1 = RandomUtil.GetRandom().Next(1, sum);
                    value2 = sum - value1;
                    value3 = RandomUtil.GetRandom().Next(1, sum);

                    retVal.Action(_greaterPattern);
                }
                else if (operationType == 1)
                {
                    int sum = RandomUtil.GetRandom().Next(2, 9);
                    value1 = RandomUtil.GetRandom().Next(1, sum);
                    value2 = sum - value1;
                    // value3 lies from sum + 1 to 10, so it exceeds the sum; with sum at most 8
                    // this range is never empty.
                    value3 = RandomUtil.GetRandom().Next(sum + 1, 11);

                    retVal.Action(_lessPattern);
                }
                else
                {
                    int sum = RandomUtil.GetRandom().Next(2, 9);
                    value1 = RandomUtil.GetRandom().Next(1, sum);
                    value2 = sum - value1;
                    value3 = sum;

                    retVal.Action(_equalPattern);
                }

                retVal.Content(this.FormatSumEquation(value1, value2, value3));
            }
            else
            {
                if (operationType == 0)
                {
                    // difference starts at 2 because value3 must lie strictly below it, and
                    // Next(1, 1) would return 1. value1 from difference + 1 to 10 keeps value2 at
                    // least 1; for difference 4 and value1 9, value2 is 5 and value3 runs from 1
                    // to 3.
                    int difference = RandomUtil.GetRandom().Next(2, 9);
                    value1 = RandomUtil.GetRandom().Next(difference + 1, 11);
                    value2 = value1 - difference;
                    value3 = RandomUtil.GetRandom().Next(1, difference);

                    retVal.Action(_greaterPattern);
                }
                else if (operationType == 1)
                {
                    int difference = RandomUtil.GetRandom().Next(1, 9);
                    value1 = RandomUtil.GetRandom().Next(difference + 1, 11);
                    value2 = value1 - difference;
                    // value3 lies above the difference; difference may be 1 here because the range
                    // difference + 1 to 10 is never empty.
                    value3 = RandomUtil.GetRandom().Next(difference + 1, 11);

                    retVal.Action(_lessPattern);
                }
                else
                {
                    // value1 from 3 to 10 and value2 below it, so value3 = value1 - value2 is at
                    // least 1.
                    value1 = RandomUtil.GetRandom().Next(3, 11);
                    value2 = RandomUtil.GetRandom().Next(1, value1);
                    value3 = value1 - value2;

                    retVal.Action(_equalPattern);
                }

                retVal.Content(this.FormatSumEquationAlt(value1, value2, value3));
            }

            return retVal;
        }

        /// <summary>
        /// Passes the three values, then the plus and blank symbols; FormatSumEquationAlt differs
        /// only in passing the minus symbol.
        /// </summary>
        protected string FormatSumEquation(int value1, int value2, int value3)
        {
            return string.Format(StringTable.YZ(), value1, value2, value3, ExpressionFormatter.GetInstance().plusSymbol,
                ExpressionFormatter.GetInstance().blankSymbol);
        }

        protected string FormatSumEquationAlt(int value1, int value2, int value3)
        {
            return string.Format(StringTable.YZ(), value1, value2, value3, ExpressionFormatter.GetInstance().minusSymbol,
                ExpressionFormatter.GetInstance().blankSymbol);
        }
    }

    /// <summary>
    /// Like EquationPuzzle but with three levels: two three-number variants with different ranges
    /// and a four-number form comparing two sums. Each shown problem's text goes into _history,
    /// which the three-number builders check when regenerating.
    /// </summary>
    class MixedEquationPuzzle: CoreNestedSelector, ICounter
    {
        private readonly Pattern _lessPattern;

        private readonly Pattern _greaterPattern;

        private readonly Pattern _equalPattern;

        private WeightedSelector _operationType;

        /// <summary>
        /// Texts of recently shown problems, filled in SetValue; constructed with 10.
        /// </summary>
        private BoundedList<string> _history;

        public MixedEquationPuzzle()
        {
            category = StringTable.Yz();

            leafName = StringTable.yA();

            Pattern[] temp = ActionPicker.PickPatterns(3);

            _lessPattern = temp[0];

            _greaterPattern = temp[1];

            _equalPattern = temp[2];

            // Level bounds come from HighestLevel() and InitialLevel() rather than from the
            // maximum and minimum fields.
            range = new AdaptiveLevel(this.HighestLevel(), this.InitialLevel());

            ((Stopwatch<ActionContent>)this).SetTargetCount(10);

            this.SetItems(new List<ActionItem>());

            this.Items().Add(new ActionItem(StringTable.LQ(), _greaterPattern));

            this.Items().Add(new ActionItem(StringTable.Lq(), _lessPattern));

            this.Items().Add(new ActionItem(StringTable.LR(), _equalPattern));

            _operationType = new WeightedSelector(3);

            _history = new BoundedList<string>(10);
        }

        /// <summary>
        /// Index 0 maps to greater, 1 to less and any other value to equal.
        /// </summary>
        private Pattern PickPattern()
        {
            int operationType = _operationType.Pick();

            if (operationType == 0)
            {
                return _greaterPattern;
            }

            if (operationType == 1)
            {
                return _lessPattern;
            }

            return _equalPattern;
        }

        /// <summary>
        /// The builder holds the problem and this owner so that its Generate and IsUsedProblem can
        /// be passed to RetryWhile as delegates. The Action is set once before any retry, so every
        /// regeneration keeps the same relation. RetryWhile's return value is ignored because
        /// Generate fills and returns temp.problem itself.
        /// </summary>
        private ActionContent GetFirstVariant()
        {
            FirstVariantBuilder temp = new FirstVariantBuilder();

            temp.owner = this;

            temp.problem = new ActionContent();

            temp.problem.Action(this.PickPattern());

            RandomUtil.RetryWhile<ActionContent>(new Func<ActionContent>(temp.Generate),
                new Func<ActionContent, bool>(temp.IsUsedProblem), 20);

            return temp.problem;
        }

        /// <summary>
        /// Same flow as GetFirstVariant, using SecondVariantBuilder's larger ranges.
        /// </summary>
        private ActionContent GetSecondVariant()
        {
            SecondVariantBuilder temp = new SecondVariantBuilder();

            temp.owner = this;

            temp.problem = new ActionContent();

            temp.problem.Action(this.PickPattern());

            RandomUtil.RetryWhile<ActionContent>(new Func<ActionContent>(temp.Generate),
                new Func<ActionContent, bool>(temp.IsUsedProblem), 20);

            return temp.problem;
        }

        private ActionContent GetFourNumberProblem()
        {
            // This level does not consult _history while generating; both sides are two-term sums.
            ActionContent retVal = new ActionContent();

            retVal.Action(this.PickPattern());

            // The left total maxRange (4 to 20) exceeds the right total minRange1 (3 to maxRange -
            // 1); every term is at least 1 because each side's first term stays below its total.
            // maxRange 12 and minRange1 7 can give 5 + 7 against 3 + 4.
            if (retVal.Content() == _greaterPattern)
            {
                int maxRange = RandomUtil.GetRandom().Next(4, 21);

                int minRange1 = RandomUtil.GetRandom().Next(3, maxRange);

                int value11 = RandomUtil.GetRandom().Next(2, maxRange);

                int value21 = maxRange - value11;

                int value12 = RandomUtil.GetRandom().Next(2, minRange1);

                int value22 = minRange1 - value12;

                retVal.Content(this.FormatFourNumbers(value11, value21, value12, value22));
            }
            else if (retVal.Content() == _lessPattern)
            {
                // minRange1 stops at 18 so maxRange can still be drawn above it; here the left
                // side totals minRange1 and the right side maxRange.
                int minRange1 = RandomUtil.GetRandom().Next(3, 19);

                int maxRange = RandomUtil.GetRandom().Next(minRange1 + 1, 21);

                int value11 = RandomUtil.GetRandom().Next(2, minRange1);

                int value21 = minRange1 - value11;

                int value12 = RandomUtil.GetRandom().Next(2, maxRange);

                int value22 = maxRange - value12;

                retVal.Content(this.FormatFourNumbers(value11, value21, value12, value22));
            }
            else
            {
                // Both sides total maxRange, each split at its own random point, so the two sides
                // may show the same terms.
                int maxRange = RandomUtil.GetRandom().Next(3, 21);

                int value11 = RandomUtil.GetRandom().Next(2, maxRange);

                int value21 = maxRange - value11;

                int value12 = RandomUtil.GetRandom().Next(2, maxRange);

                int value22 = maxRange - value12;

                retVal.Content(this.FormatFourNumbers(value11, value21, value12, value22));
            }

            return retVal;
        }

        /// <summary>
        /// Levels 0 and 1 use the builders; any other value uses the four-number form.
        /// </summary>
        public override void SetValue(int p)
        {
            if (p == 0)
            {
                this.SetModel(this.GetFirstVariant());
            }
            else if (p == 1)
            {
                this.SetModel(this.GetSecondVariant());
            }
            else
            {
                this.SetModel(this.GetFourNumberProblem());
            }

            // Recording after SetModel puts the text of every level, four-number problems
            // included, into the history the builders check.
            _history.Add(((ContentItem)((Stopwatch<ActionContent>)this).Model()).Content());
        }

        /// <summary>
        /// Fills VX with three values, then the plus and blank symbols; the builders pass the two
        /// addends first and the compared number last.
        /// </summary>
        [MethodMarker]
        protected string FormatThreeNumbers(int value1, int value2, int value3)
        {
            return string.Format(StringTable.VX(), value1, value2, value3, ExpressionFormatter.GetInstance().plusSymbol,
                ExpressionFormatter.GetInstance().blankSymbol);
        }

        /// <summary>
        /// Fills Yx with both sides' addends and the plus symbol; FractionComparisonPuzzle fills
        /// the same template with the minus symbol.
        /// </summary>
        [MethodMarker]
        protected string FormatFourNumbers(int value11, int value21, int value12, int value22)
        {
            return string.Format(StringTable.Yx(), value11, value21, value12, value22, ExpressionFormatter.GetInstance().plusSymbol,
                ExpressionFormatter.GetInstance().blankSymbol);
        }

        /// <summary>
        /// Holds what one retry sequence needs: the shared problem, whose Action is already set,
        /// and the owning puzzle for its patterns, formatters and history. Generate overwrites the
        /// problem's text on each call and returns the same object.
        /// </summary>
        private sealed class FirstVariantBuilder
        {
            public ActionContent problem;

            public MixedEquationPuzzle owner;

            internal ActionContent Generate()
            {
                if (problem.Content() == owner._greaterPattern)
                {
                    // maxRange from 2 to 10 is the sum value21 + value31, and value11 lies below
                    // it, so the sum is greater. maxRange 7 with value21 3 gives value31 4 and
                    // value11 from 1 to 6.
                    int maxRange = RandomUtil.GetRandom().Next(2, 11);

                    int value11 = RandomUtil.GetRandom().Next(1, maxRange);

                    int value21 = RandomUtil.GetRandom().Next(1, maxRange);

                    int value31 = maxRange - value21;

                    problem.Content(owner.FormatThreeNumbers(value21, value31, value11));
                }
                else if (problem.Content() == owner._lessPattern)
                {
                    // The sum minRange (2 to 8) is compared with maxRange, drawn above it up to
                    // 10.
                    int minRange = RandomUtil.GetRandom().Next(2, 9);

                    int maxRange = RandomUtil.GetRandom().Next(minRange + 1, 11);

                    int value12 = RandomUtil.GetRandom().Next(1, minRange);

                    int value22 = minRange - value12;

                    problem.Content(owner.FormatThreeNumbers(value12, value22, maxRange));
                }
                else
                {
                    // The third number equals the sum of the first two.
                    int maxRange = RandomUtil.GetRandom().Next(2, 11);

                    int value13 = maxRange;

                    int value23 = RandomUtil.GetRandom().Next(1, maxRange);

                    int value33 = maxRange - value23;

                    problem.Content(owner.FormatThreeNumbers(value23, value33, value13));
                }

                return problem;
            }

            /// <summary>
            /// True when the candidate's text is among the recent texts in the owner's _history.
            /// </summary>
            internal bool IsUsedProblem(ActionContent candidate)
            {
                return owner._history.Contains(((ContentItem)candidate).Content());
            }
        }

        /// <summary>
        /// Same structure as FirstVariantBuilder with totals up to 20 and first addends from 2; the
        /// remainder addend can still be 1.
        /// </summary>
        private sealed class SecondVariantBuilder
        {
            public ActionContent problem;

            public MixedEquationPuzzle owner;

            internal ActionContent Generate()
            {
                if (problem.Content() == owner._greaterPattern)
                {
                    // maxRange starts at 3 so Next(2, maxRange) has a value; maxRange 15 with
                    // value21 9 gives value31 6 and value11 from 1 to 14.
                    int maxRange = RandomUtil.GetRandom().Next(3, 21);

                    int value11 = RandomUtil.GetRandom().Next(1, maxRange);

                    int value21 = RandomUtil.GetRandom().Next(2, maxRange);

                    int value31 = maxRange - value21;

                    problem.Content(owner.FormatThreeNumbers(value21, value31, value11));
                }
                else if (problem.Content() == owner._lessPattern)
                {
                    // minRange stops at 18 so maxRange, drawn from minRange + 1 to 20, always has
                    // a value.
                    int minRange = RandomUtil.GetRandom().Next(3, 19);

                    int maxRange = RandomUtil.GetRandom().Next(minRange + 1, 21);

                    int value12 = RandomUtil.GetRandom().Next(2, minRange);

                    int value22 = minRange - value12;

                    problem.Content(owner.FormatThreeNumbers(value12, value22, maxRange));
                }
                else
                {
                    int maxRange = RandomUtil.GetRandom().Next(3, 21);

                    int value13 = maxRange;

                    int value23 = RandomUtil.GetRandom().Next(2, maxRange);

                    int value33 = maxRange - value23;

                    problem.Content(owner.FormatThreeNumbers(value23, value33, value13));
                }

                return problem;
            }

            internal bool IsUsedProblem(ActionContent candidate)
            {
                return owner._history.Contains(((ContentItem)candidate).Content());
            }
        }
    }

    /// <summary>
    /// Shows the two ends of a three-number sequence and asks for the middle value from a list of
    /// answers; the level picks one of three generators, and recent texts are kept so RetryWhile
    /// can be asked to avoid them.
    /// </summary>
    class SequencePuzzle : CoreGridSelector, ICounter
    {
        /// <summary>
        /// Last shown texts; constructed with 5.
        /// </summary>
        private BoundedList<string> _history;

        public SequencePuzzle()
        {
            category = StringTable.ya();
            leafName = StringTable.yB();

            range = new AdaptiveLevel(maximum, minimum);

            _history = new BoundedList<string>(5);
        }

        public override void SetValue(int tableNumber)
        {
            Func<QuizContent> temp;

            if (tableNumber == 0)
            {
                temp = this.GetAscendingProblem;
            }
            else if (tableNumber == 1)
            {
                temp = this.GetDescendingProblem;
            }
            else
            {
                temp = this.GetSkipProblem;
            }

            // RetryWhile gets the level's generator, IsRepeated and 20; the text recorded
            // afterwards comes from the model just set.
            this.SetModel(RandomUtil.RetryWhile<QuizContent>(temp,
                new Func<QuizContent, bool>(this.IsRepeated), 20));

            _history.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent GetAscendingProblem()
        {
            QuizContent retVal = new QuizContent();
            // Only the first and third values are shown; operations[1] is the correct answer. The
            // ends, ordered into min and max, become the bounds that FillChoices keeps its
            // distractors outside of.
            int[] operations = RandomUtil.RandomSequence(1, 10, 3, 3, 1, true);

            ((ContentItem)retVal).Content(ExpressionFormatter.GetInstance().FormatNotEqual(operations[0], operations[2]));

            int min = Math.Min(operations[0], operations[2]);
            int max = Math.Max(operations[0], operations[2]);

            this.FillChoices(retVal, 3, 5, operations[1], min, max);

            return retVal;
        }

        private QuizContent GetDescendingProblem()
        {
            QuizContent retVal = new QuizContent();

            int[] operations = RandomUtil.RandomSequence(1, 10, 3, 3, 1, false);
            ((ContentItem)retVal).Content(ExpressionFormatter.GetInstance().FormatNotEqual(operations[0], operations[2]));

            int min = Math.Min(operations[0], operations[2]);
            int max = Math.Max(operations[0], operations[2]);

            this.FillChoices(retVal, 3, 5, operations[1], min, max);

            return retVal;
        }

        private QuizContent GetSkipProblem()
        {
            QuizContent retVal = new QuizContent();
            // Differs from the other two generators in the fifth RandomSequence argument (2 here)
            // and in offering 4 or 5 answers instead of 3 to 5.
            int[] operations = RandomUtil.RandomSequence(1, 10, 3, 3, 2, false);

            ((ContentItem)retVal).Content(ExpressionFormatter.GetInstance().FormatNotEqual(operations[0], operations[2]));

            int min = Math.Min(operations[0], operations[2]);
            int max = Math.Max(operations[0], operations[2]);

            this.FillChoices(retVal, 4, 5, operations[1], min, max);

            return retVal;
        }

        /// <summary>
        /// Builds between min and max answers inclusive, with the correct one at a random index.
        /// Each distractor is drawn from 1 to skipNumberOne or from skipNumberTwo to 10, must not
        /// lie strictly between the two, and must not repeat an earlier value or the correct one,
        /// which is seeded into numbers first. Ends 3 and 5 with answer 4 give distractors from 1
        /// to 3 and from 5 to 10.
        /// </summary>
        private void FillChoices(QuizContent problems, int min, int max, int resultRights, int skipNumberOne, int skipNumberTwo)
        {
            int answersCount = RandomUtil.GetRandom().Next(min, max + 1);

            int correct = RandomUtil.GetRandom().Next(0, answersCount);

            List<int> numbers = new List<int>(answersCount);

            numbers.Add(resultRights);

            for (int i = 0; i < answersCount; i++)
            {
                Answer czn = new Answer();

                if (i == correct)
                {
                    czn.Text(resultRights.ToString());
                    czn.IsCorrect(true);
                }
                else
                {
                    int adjustment;
                    do
                    {
                        if (RandomUtil.NextBool())
                        {
                            adjustment = RandomUtil.GetRandom().Next(1, skipNumberOne + 1);
                        }
                        else
                        {
                            adjustment = RandomUtil.GetRandom().Next(skipNumberTwo, 11);
                        }
                    } while (numbers.Contains(adjustment) ||
                             (adjustment > skipNumberOne && adjustment < skipNumberTwo));

                    czn.Text(adjustment.ToString());
                    czn.IsCorrect(false);

                    numbers.Add(adjustment);
                }

                problems.Content().Add(czn);
            }
        }

        /// <summary>
        /// True when the text is among the last texts in _history.
        /// </summary>
        private bool IsRepeated(QuizContent problems)
        {
            return _history.Contains(((ContentItem)problems).Content());
        }
    }
}
