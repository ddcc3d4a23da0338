/*
 * Builds more comparison and number puzzles: a word comparison of two numbers, a comparison of two
 * two-term sums, a sequence with one hidden number, and a number formatted by the formatter's
 * rootNode label whose numeric value must be picked. Each class's SetValue takes a level, runs the
 * matching generator and sets the result as the model; the TweenSettings-based puzzles also apply
 * Deck, Pool and ComputeWeight values and a level maximum. Answer lists hold one correct value
 * plus distinct distractors, and recent pairs, sequences or texts are kept so new draws avoid
 * them.
 */
using Game;
using Core2;
using NumberWords;
using Core;
using System;
using System.Collections.Generic;
using App.Strings;
using Choice = Core2.Choice;

namespace Puzzles
{
    /// <summary>
    /// Shows two different numbers from 10 to 100 joined by one of two words and asks which of two
    /// choices holds; the word and the correct choice are picked together so that the statement
    /// fits the numbers.
    /// </summary>
    class ComparisonPuzzle : ExerciseBase
    {
        protected const int BaseIndex = 0;

        protected const int MiddleIndex = 1;

        protected const int LastIndex = 2;

        /// <summary>
        /// Picks 0 or 1 per problem; 0 makes BaseIndex the correct choice value, 1 makes LastIndex.
        /// </summary>
        private WeightedSelector _orderSelector;

        /// <summary>
        /// Filled once in the static constructor: index 1 holds LQ and index 0 Lq.
        /// </summary>
        protected static readonly string[] comparisonWords;

        static ComparisonPuzzle()
        {
            comparisonWords = new string[2];
            comparisonWords[1] = StringTable.LQ();
            comparisonWords[0] = StringTable.Lq();
        }

        public ComparisonPuzzle()
        {
            Category = StringTable.Ys();
            Title2 = StringTable.YT();
            Pacer = new AdaptiveLevel(Stage, Tier);
            // The two choices added next carry the values BaseIndex (0) and LastIndex (2), and
            // GetRandomProblems writes the correct one into Duration.
            _orderSelector = new WeightedSelector(2);

            ((ChoiceGroup)this).Choices().Add(new Choice(ExpressionFormatter.GetInstance().betweenStart, BaseIndex));
            ((ChoiceGroup)this).Choices().Add(new Choice(ExpressionFormatter.GetInstance().betweenEnd, LastIndex));
        }

        /// <summary>
        /// The Ease and Delay set inside GetRandomProblems are replaced right after SetModel by a
        /// second Deck.Next() and by Pool.Pick(), so those values are the ones the model keeps.
        /// </summary>
        public override void SetValue(int tableNumber)
        {
            // The first SetModel call builds the problem and the tween settings are adjusted after
            // it; the second SetMaximum call at the end applies the level for tableNumber.
            SetModel(GetRandomProblems());

            ((Stopwatch<TweenSettings>)this).Model().Ease(Deck.Next());

            ((Stopwatch<TweenSettings>)this).Model().Delay(Pool.Pick());

            ((Stopwatch<TweenSettings>)this).Model().Scale(ComputeWeight(tableNumber));

            SetMaximum(ExerciseBase.Model(tableNumber));
        }

        /// <summary>
        /// Duration carries the correct choice's value, and the word depends on whether problem1 is
        /// larger and on the selector: 57 and 23 give LQ with Duration 0 or Lq with Duration 2,
        /// while 23 and 57 give Lq with Duration 0 or LQ with Duration 2.
        /// </summary>
        TweenSettings GetRandomProblems()
        {
            TweenSettings retVal = new TweenSettings();

            retVal.Ease(Deck.Next());

            retVal.Delay(RandomUtil.GetRandom().Next(0, 3));

            int problem1 = RandomUtil.GetRandom().Next(10, 101);

            int problem2;

            // problem2 is redrawn until it differs from problem1, so one number is always strictly
            // larger.
            do
            {
                problem2 = RandomUtil.GetRandom().Next(10, 101);
            } while (problem1 == problem2);

            bool boolean_0OR1 = _orderSelector.Pick() == 0;

            retVal.Duration(boolean_0OR1 ? BaseIndex : LastIndex);

            string correctAnimalName;

            if (problem1 > problem2)
            {
                correctAnimalName = boolean_0OR1 ? StringTable.LQ() : StringTable.Lq();
            }
            else
            {
                correctAnimalName = boolean_0OR1 ? StringTable.Lq() : StringTable.LQ();
            }

            retVal.Content(FormatQuestion(problem1, correctAnimalName, problem2));

            return retVal;
        }

        /// <summary>
        /// problem1 is passed as greater and problem2 as lesser whatever their sizes; the MC
        /// template receives the first number, the word, then the second number.
        /// </summary>
        protected string FormatQuestion(int greater, string name, int lesser)
        {
            return string.Format(StringTable.MC(), greater, name, lesser);
        }
    }

    /// <summary>
    /// Shows two addition pairs and asks whether the first total is larger than, smaller than or
    /// equal to the second. The answer index is drawn first and both pairs are then built to fit
    /// it, using one of five generator slots and a history of recent pairs.
    /// </summary>
    class PairSumPuzzle : ExerciseBase
    {
        /// <summary>
        /// A pair of addends whose equality ignores order, so (3, 5) equals (5, 3).
        /// </summary>
        private struct NumberPair
        {
            public int First;
            public int Second;

            public override bool Equals(object obj)
            {
                if (!(obj is NumberPair))
                {
                    return false;
                }

                var toMatch = (NumberPair)obj;

                return (First == toMatch.First && Second == toMatch.Second) ||
                       (First == toMatch.Second && Second == toMatch.First);
            }

            /// <summary>
            /// Computes (527 + First) * 17 + Second; First 3 and Second 5 give 530 * 17 + 5 = 9015.
            /// </summary>
            public override int GetHashCode()
            {
                int hash = 31 * 17;
                hash += First;
                hash = (hash * 17) + Second;

                return hash;
            }

            public override string ToString()
            {
                return string.Format(StringTable.ve(), First, Second, ExpressionFormatter.GetInstance().plusSymbol);
            }
        }

        /// <summary>
        /// Each generator takes a sum type index and a base sum; GetSmallWorstCaseProblem and
        /// GetAverageGreaterProblem appear twice, so each occupies two of the five selector
        /// indices.
        /// </summary>
        private Func<int, int, NumberPair>[] problemList;
        private WeightedSelector _answerSelector;
        private WeightedSelector _generatorSelector;
        private WeightedSelector _spareSelector;

        /// <summary>
        /// Choice values: 0 larger, 1 smaller, 2 equal; they also serve as the type argument of
        /// GetTargetSum.
        /// </summary>
        private int largerSumIndex;
        private int smallerSumIndex;
        private int equalSumIndex;

        /// <summary>
        /// Recent pairs, constructed with 10; the generators add each accepted pair and avoid pairs
        /// that compare equal in either order.
        /// </summary>
        private BoundedList<NumberPair> _previousProblems;

        public PairSumPuzzle()
        {
            Category = StringTable.Yt();
            Title2 = StringTable.YU();
            Pacer = new AdaptiveLevel(Stage, Tier);

            this.largerSumIndex = 0;
            this.smallerSumIndex = 1;
            this.equalSumIndex = 2;

            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.LQ(), this.largerSumIndex));
            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.Lq(), this.smallerSumIndex));
            ((ChoiceGroup)this).Choices().Add(new Choice(StringTable.LR(), this.equalSumIndex));

            _answerSelector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);

            _previousProblems = new BoundedList<NumberPair>(10);

            problemList = new Func<int, int, NumberPair>[]
            {
                GetAverageSmallerProblem,
                GetSmallWorstCaseProblem,
                GetSmallWorstCaseProblem,
                GetAverageGreaterProblem,
                GetAverageGreaterProblem
            };

            _generatorSelector = new WeightedSelector(problemList.Length);
            _spareSelector = new WeightedSelector(problemList.Length);
        }

        public override void SetValue(int tableNumber)
        {
            // Clamps the level to 0 through 2 before it reaches Model and ComputeWeight; 5 becomes
            // 2 and -1 becomes 0.
            tableNumber = Math.Max(0, Math.Min(2, tableNumber));

            SetModel(GetRandomProblems());

            SetMaximum(ExerciseBase.Model(tableNumber));

            ((Stopwatch<TweenSettings>)this).Model().Scale(ComputeWeight(tableNumber));
        }

        private TweenSettings GetRandomProblems()
        {
            TweenSettings retVal = new TweenSettings();

            retVal.Ease(Deck.Next());
            retVal.Delay(Pool.Pick());
            // The correct answer is drawn first; the pairs below are built to make it true.
            retVal.Duration(_answerSelector.Pick());

            int problemSet = _generatorSelector.Pick();
            _spareSelector.Pick();

            // Base total from 30 to 90.
            int targetSum = RandomUtil.GetRandom().Next(30, 91);

            NumberPair problem;
            NumberPair problemBeside;

            // For a larger answer the first pair totals exactly targetSum and the second less (20
            // to targetSum - 1); for a smaller answer the roles swap; otherwise both total
            // targetSum. Both pairs come from the same generator slot. Only the equal and smaller
            // types are passed, so GetTargetSum's larger branch is not reached from here.
            if (retVal.Duration() == largerSumIndex)
            {
                problem = problemList[problemSet](equalSumIndex, targetSum);
                problemBeside = problemList[problemSet](smallerSumIndex, targetSum);
            }
            else if (retVal.Duration() == smallerSumIndex)
            {
                problem = problemList[problemSet](smallerSumIndex, targetSum);
                problemBeside = problemList[problemSet](equalSumIndex, targetSum);
            }
            else
            {
                problem = problemList[problemSet](equalSumIndex, targetSum);
                problemBeside = problemList[problemSet](equalSumIndex, targetSum);
            }

            retVal.Content(FormatPair(problem.First, problem.Second, problemBeside.First,
                problemBeside.Second));

            return retVal;
        }

        /// <summary>
        /// The smaller type gives a sum from 20 to sum - 1, the larger type one from sum to 100,
        /// and any other type the sum itself; sum 50 with the smaller type yields 20 to 49.
        /// </summary>
        private int GetTargetSum(int type, int sum)
        {
            if (type == smallerSumIndex)
            {
                return RandomUtil.GetRandom().Next(20, sum);
            }

            if (type == largerSumIndex)
            {
                return RandomUtil.GetRandom().Next(sum, 101);
            }

            return sum;
        }

        /// <summary>
        /// Stacks the two sums on separate lines with a middle line indented by half the longer
        /// sum's length rounded up, plus one. "34+12" (five characters with a one-character plus)
        /// gives ceil(2.5) + 1 = 4 spaces before the blank symbol.
        /// </summary>
        protected string FormatPair(int p, int q, int r, int s)
        {
            string problem1 = string.Concat(p, ExpressionFormatter.GetInstance().plusSymbol, q);
            string problem2 = string.Concat(r, ExpressionFormatter.GetInstance().plusSymbol, s);

            int numberOfSpaces = (int)Math.Ceiling(Math.Max(problem1.Length, problem2.Length) / 2d) + 1;

            string problemLine = new string(' ', numberOfSpaces) + ExpressionFormatter.GetInstance().blankSymbol;

            return problem1 + "\n" + problemLine + "\n" + problem2;
        }

        /// <summary>
        /// First addend from 1 to 9 with the rest in Second, redrawn while the pair is in history;
        /// this generator checks neither carry nor HasFreshPair. The pair is recorded before the
        /// optional swap, which is harmless since equality ignores order.
        /// </summary>
        NumberPair GetSmallWorstCaseProblem(int type, int problemToAdd)
        {
            int target = GetTargetSum(type, problemToAdd);

            NumberPair retVal = default(NumberPair);

            do
            {
                retVal.First = RandomUtil.GetRandom().Next(1, 10);
                retVal.Second = target - retVal.First;
            } while (_previousProblems.Contains(retVal));

            _previousProblems.Add(retVal);

            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap<int>(ref retVal.First, ref retVal.Second);
            }

            return retVal;
        }

        /// <summary>
        /// First addend from 10 to target - 1. HasFreshPair gets the same start, step 1 and last
        /// value target - 1, so it reports whether this loop can reach a pair outside history.
        /// </summary>
        NumberPair GetAverageSmallerProblem(int type, int problemToAdd)
        {
            int target = GetTargetSum(type, problemToAdd);

            bool hasFresh = HasFreshPair(target, 1, target - 1);

            NumberPair retVal = default(NumberPair);

            do
            {
                // This requires target > 10; all targets here are at least 20. A recent pair is
                // drawn again only while a fresh one remains.
                retVal.First = RandomUtil.GetRandom().Next(10, target);
                retVal.Second = target - retVal.First;
            } while ((hasFresh && _previousProblems.Contains(retVal)) || RandomUtil.HasCarry(retVal.First, retVal.Second));

            _previousProblems.Add(retVal);

            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap<int>(ref retVal.First, ref retVal.Second);
            }

            return retVal;
        }

        /// <summary>
        /// First addend is a multiple of 10 up to target / 10 * 10; target 47 gives 10, 20, 30 or
        /// 40 with Second 37, 27, 17 or 7. HasFreshPair scans the same values with step 10.
        /// </summary>
        NumberPair GetAverageGreaterProblem(int type, int problemToAdd)
        {
            int target = GetTargetSum(type, problemToAdd);

            int maxStatement = target / 10;

            bool hasFresh = HasFreshPair(target, 10, maxStatement * 10);

            NumberPair retVal = default(NumberPair);

            do
            {
                retVal.First = RandomUtil.GetRandom().Next(1, maxStatement + 1) * 10;
                retVal.Second = target - retVal.First;
            } while ((hasFresh && _previousProblems.Contains(retVal)) || RandomUtil.HasCarry(retVal.First, retVal.Second));

            _previousProblems.Add(retVal);

            if (RandomUtil.NextBool())
            {
                RandomUtil.Swap<int>(ref retVal.First, ref retVal.Second);
            }

            return retVal;
        }

        /// <summary>
        /// Whether a carry-free pair for target that is not in the history is left, the first
        /// number running from 10 to last in steps of step.
        /// </summary>
        private bool HasFreshPair(int target, int step, int last)
        {
            // Returns at the first acceptable candidate; when last is below 10 the loop does not
            // run and the result is false.
            for (int first = 10; first <= last; first += step)
            {
                NumberPair candidate = new NumberPair { First = first, Second = target - first };
                if (!_previousProblems.Contains(candidate) && !RandomUtil.HasCarry(candidate.First, candidate.Second))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Shows a sequence of numbers from 10 to 99 with one position hidden and offers the hidden
    /// value among nearby distractors; each level keeps only its own previous sequence, to avoid
    /// repeating it immediately.
    /// </summary>
    class NumberSetPuzzle : CoreBalloonSelector, ICounter
    {
        private const int MaxNumber = 100;

        /// <summary>
        /// One slot per level (0, 1, 2), each holding the last sequence that level produced; the
        /// slots start null.
        /// </summary>
        private int[][] _sequenceHistories;

        public NumberSetPuzzle()
        {
            category = StringTable.Yu();
            leafName = StringTable.YV();
            range = new AdaptiveLevel(maximum, minimum);

            _sequenceHistories = new int[3][];
        }

        public override void SetValue(int tableNumber)
        {
            if (tableNumber == 0)
            {
                this.SetModel(this.GetPlusLocal());
            }
            else if (tableNumber == 1)
            {
                this.SetModel(GetMinusLocal());
            }
            else
            {
                this.SetModel(GetPOMLocal());
            }
        }

        private QuizContent GetPlusLocal()
        {
            QuizContent retVal = new QuizContent();

            int[] sequence;

            do
            {
                // Regenerated while equal to this level's previous sequence.
                sequence = RandomUtil.RandomSequence(10, 99, 4, 6, 1, true);
            } while (RandomUtil.ArraysEqual<int>(_sequenceHistories[0], sequence));

            _sequenceHistories[0] = sequence;

            // Any position, first and last included, can be hidden; its value is the single
            // correct answer.
            int randomPos1 = RandomUtil.GetRandom().Next(0, sequence.Length);

            ((ContentItem)retVal).Content(RandomUtil.SequenceToString(sequence, randomPos1, StringTable.lo(), StringTable.Gk()));

            // 3 or 4 answers in total.
            int numberOfLights = RandomUtil.GetRandom().Next(3, 5);

            this.FillChoices(retVal, numberOfLights, sequence[randomPos1]);

            return retVal;
        }

        private QuizContent GetMinusLocal()
        {
            QuizContent retVal = new QuizContent();

            int numberOfLights;
            bool boolFirstNumberIsSmaller;

            int[] sequence;
            int problemSetType;

            do
            {
                // Answer count (3 to 5), direction and the fifth RandomSequence argument (2 or 3)
                // are all redrawn on each retry.
                numberOfLights = RandomUtil.GetRandom().Next(3, 6);

                boolFirstNumberIsSmaller = RandomUtil.NextBool();

                problemSetType = RandomUtil.GetRandom().Next(2, 4);

                sequence = RandomUtil.RandomSequence(10, 99, 5, 7, problemSetType, boolFirstNumberIsSmaller);
            } while (RandomUtil.ArraysEqual<int>(_sequenceHistories[1], sequence));

            _sequenceHistories[1] = sequence;

            int randomPos = RandomUtil.GetRandom().Next(0, sequence.Length);

            ((ContentItem)retVal).Content(RandomUtil.SequenceToString(sequence, randomPos, StringTable.lo(), StringTable.Gk()));

            this.FillChoices(retVal, numberOfLights, sequence[randomPos]);

            return retVal;
        }

        private QuizContent GetPOMLocal()
        {
            QuizContent retVal = new QuizContent();

            int numberOfLights;
            bool ascending;
            int[] sequence;

            do
            {
                // Here the value from 4 to 9 goes into RandomSequence's fifth argument, not into
                // the answer count, which is fixed at 5 below.
                numberOfLights = RandomUtil.GetRandom().Next(4, 10);

                ascending = RandomUtil.NextBool();

                sequence = RandomUtil.RandomSequence(10, 99, 5, 7, numberOfLights, ascending);
            } while (RandomUtil.ArraysEqual<int>(_sequenceHistories[2], sequence));

            _sequenceHistories[2] = sequence;

            int randomPos2 = RandomUtil.GetRandom().Next(0, sequence.Length);

            ((ContentItem)retVal).Content(RandomUtil.SequenceToString(sequence, randomPos2, StringTable.lo(), StringTable.Gk()));

            this.FillChoices(retVal, 5, sequence[randomPos2]);

            return retVal;
        }

        /// <summary>
        /// Places the correct numbers first, then fills each remaining slot by offsetting one of
        /// them by -5 to 4 (Next's upper bound is exclusive), rejecting results outside 0 to
        /// MaxNumber or already in an earlier slot; offset 0 repeats the correct value and is
        /// always rejected. A correct 42 yields distractors from 37 to 46. numberOfCheckable must
        /// be at least the number of correct values. After shuffling, an answer is marked correct
        /// when its value is one of correctNumbers.
        /// </summary>
        private void FillChoices(QuizContent problems, int numberOfCheckable, params int[] correctNumbers)
        {
            // Clears any existing answers before adding.
            problems.Content().Clear();

            int[] numbers = new int[numberOfCheckable];
            for (int number = 0; number < correctNumbers.Length; number++)
            {
                numbers[number] = correctNumbers[number];
            }

            for (int i = correctNumbers.Length; i < numberOfCheckable; i++)
            {
                int baseNumber = RandomUtil.RandomItem<int>(correctNumbers);
                int increment;
                int adjustment;
                do
                {
                    increment = RandomUtil.GetRandom().Next(-5, 5);
                    adjustment = baseNumber + increment;
                } while (adjustment < 0 || adjustment > MaxNumber ||
                         Array.IndexOf(numbers, adjustment, 0, i) != -1);

                numbers[i] = adjustment;
            }

            RandomUtil.Shuffle<int>(numbers);

            foreach (var item in numbers)
            {
                problems.Content().Add(new Answer(item.ToString(), Array.IndexOf(correctNumbers, item) != -1));
            }
        }
    }

    /// <summary>
    /// Shows a number formatted through the formatter's rootNode label and asks for its numeric
    /// value among 4 or 5 answers. Distractors are built first from the number's digits, then from
    /// numbers sharing its tens digit.
    /// </summary>
    class DigitPuzzle : CoreGridSelector, ICounter
    {
        private readonly INumericLabel _numberLabel;
        /// <summary>
        /// Last shown texts; constructed with 5.
        /// </summary>
        private BoundedList<string> _history;

        public DigitPuzzle()
        {
            category = StringTable.Yv();
            leafName = StringTable.YW();

            range = new AdaptiveLevel(maximum, minimum);

            _history = new BoundedList<string>(5);
            _numberLabel = ExpressionFormatter.GetInstance().rootNode;
        }

        /// <summary>
        /// Level 0 asks for 1 to 9, level 1 for 10 to 19 and any other level for 20 to 99.
        /// </summary>
        public override void SetValue(int tableNumber)
        {
            Func<QuizContent> temp;

            if (tableNumber == 0)
            {
                temp = this.GetLowProblem;
            }
            else if (tableNumber == 1)
            {
                temp = this.GetMiddleProblem;
            }
            else
            {
                temp = this.GetHighProblem;
            }

            this.SetModel(RandomUtil.RetryWhile<QuizContent>(temp, this.IsRepeated, 20));
            // The shown text is recorded after SetModel so that later calls avoid it.
            _history.Add(((ContentItem)((Stopwatch<QuizContent>)this).Model()).Content());
        }

        private QuizContent GetLowProblem()
        {
            QuizContent retVal = new QuizContent();

            this.AddProblem(retVal, 1, 10);

            return retVal;
        }

        private QuizContent GetMiddleProblem()
        {
            QuizContent retVal = new QuizContent();

            this.AddProblem(retVal, 10, 20);

            return retVal;
        }

        private QuizContent GetHighProblem()
        {
            QuizContent retVal = new QuizContent();

            this.AddProblem(retVal, 20, 100);

            return retVal;
        }

        /// <summary>
        /// endNumber is exclusive throughout: the drawn value and every later range check stay
        /// below it. For two-digit values digitSum[0] is the tens digit and digitSum[1] the ones
        /// digit.
        /// </summary>
        private void AddProblem(QuizContent problems, int startNumber, int endNumber /*(exclusive)*/)
        {
            int requestedDigitSum = RandomUtil.GetRandom().Next(startNumber, endNumber);
            string sixDigitResult = _numberLabel.Format(requestedDigitSum);

            ((ContentItem)problems).Content(ExpressionFormatter.GetInstance().FormatText(sixDigitResult));

            problems.Content().Add(new Answer(requestedDigitSum.ToString(), true));

            int[] digitSum = RandomUtil.ToDigits((long)requestedDigitSum);

            // Total number of answers, the correct one included: 4 or 5.
            int clicksPerProblem = RandomUtil.GetRandom().Next(4, 6);
            List<int> usedNumbers = new List<int>(clicksPerProblem);
            usedNumbers.Add(requestedDigitSum);

            // Multiples of 10 from 30 to 90 get 10 plus the tens digit (60 gives 16); values 11 to
            // 19 get the ones digit times ten (13 gives 30). Neither value is checked against the
            // level range.
            if (requestedDigitSum > 20 && requestedDigitSum % 10 == 0)
            {
                int temp1 = 10 + digitSum[0];
                usedNumbers.Add(temp1);

                problems.Content().Add(new Answer(temp1.ToString(), false));
            }
            else if (requestedDigitSum > 10 && requestedDigitSum < 20)
            {
                int temp2 = digitSum[1] * 10;
                usedNumbers.Add(temp2);

                problems.Content().Add(new Answer(temp2.ToString(), false));
            }

            if (requestedDigitSum >= 20)
            {
                // For 47 the candidates are 17, 74 and 40. Each is added as a wrong answer only if
                // it lies in the level range and is not already used.
                int[] sequence0 = {10 + digitSum[1], digitSum[1] * 10 + digitSum[0], digitSum[0] * 10};
                RandomUtil.Shuffle<int>(sequence0);

                // Stops early once the answer count is reached.
                for (int i = 0; i < sequence0.Length && usedNumbers.Count != clicksPerProblem; i++)
                {
                    if (sequence0[i] >= startNumber && sequence0[i] < endNumber &&
                        sequence0[i] != requestedDigitSum && !usedNumbers.Contains(sequence0[i]))
                    {
                        usedNumbers.Add(sequence0[i]);
                        problems.Content().Add(new Answer(sequence0[i].ToString(), false));
                    }
                }
            }

            // Fills the remaining answers with numbers sharing the tens digit (40 to 49 for 47)
            // when the value is at least 10 and endNumber is above 10, otherwise with 0 to 9.
            // Draws outside the level range or already used are skipped, so level 0 never offers
            // 0.
            while (clicksPerProblem - problems.Content().Count > 0)
            {
                int resultOne;
                int resultTwo;

                if (10 < endNumber && requestedDigitSum >= 10)
                {
                    resultOne = RandomUtil.GetRandom().Next(0, 10);
                    resultTwo = digitSum[0] * 10 + resultOne;
                }
                else
                {
                    resultTwo = RandomUtil.GetRandom().Next(0, 10);
                }

                if (resultTwo < startNumber || resultTwo >= endNumber || usedNumbers.Contains(resultTwo))
                {
                    continue;
                }

                usedNumbers.Add(resultTwo);
                problems.Content().Add(new Answer(resultTwo.ToString(), false));
            }

            // Shuffling last moves the correct answer, which was added first, to a random place.
            RandomUtil.Shuffle<Answer>(problems.Content());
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
