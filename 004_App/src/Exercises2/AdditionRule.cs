/*
 * Generates randomized addition and subtraction prompts for several exercise sheets and quizzes by
 * formatting drawn numbers into StringTable templates. Each class's SetValue picks a generator
 * from its argument or its own state, builds a model (TweenSettings, Placement, QuizContent or
 * ChoiceAnswer), sets its text and hands it to SetModel. Many generators test each new prompt
 * against a BoundedList history of recent prompts, either through RandomUtil.RetryWhile or their
 * own loop. WeightedSelector picks which choice or target a prompt uses. Quiz generators add the
 * correct answer first, then distinct nearby distractors, then shuffle the answer list.
 */
using App.Strings;
using Core;
using Core2;
using Game;
using NumberWords;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Exercises2
{
    /// <summary>
    /// Each prompt uses two numbers, and the picked choice value (TOTAL or GAP) is stored in the
    /// task's Duration; the generators read it back to decide whether those two numbers are equal
    /// (0) or distinct.
    /// </summary>
    class MixedArithmeticSheet : ExerciseBase, ICounter
    {
        const int TOTAL = 0;
        const int GAP = 2;

        WeightedSelector selector;
        ShuffledCycle<Difficulty> modes;
        BoundedList<string> history;
        /// <summary>
        /// Maps a selector index to the choice value stored on a task, so TOTAL yields Duration 0
        /// and GAP yields Duration 2.
        /// </summary>
        int[] choiceValues;

        public MixedArithmeticSheet()
        {
            Category = StringTable.wt();
            Title2 = StringTable.wu();
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.gC(), TOTAL));
            ((ChoiceGroup)this).Choices().Add(new Core2.Choice(StringTable.gc(), GAP));
            Pacer = new AdaptiveLevel(Stage, Tier);

            history = new BoundedList<string>(10);
            selector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);
            // These are indexed by selector.Pick(), so the order must match the order the choices
            // were added to Choices() above.
            choiceValues = new[] { TOTAL, GAP };
            modes = new ShuffledCycle<Difficulty>(new Difficulty[0]);
        }

        public override void SetValue(int t)
        {
            // t selects the generator: 0 (TOTAL) gives single-digit tasks, 1 gives tasks with
            // numbers up to 19, 2 (the same value as GAP) gives paired-total tasks with a maximum
            // of 3, and any other value falls back to the large task.
            switch (t)
            {
                case TOTAL: ((ChoiceGroup)this).SetMaximum(4f); SetModel(CreateSmallTask()); break;
                case 1: SetModel(CreateLargeTask()); ((ChoiceGroup)this).SetMaximum(4f); break;
                case 2: SetModel(CreatePairTask()); ((ChoiceGroup)this).SetMaximum(3f); break;
                default: SetModel(CreateLargeTask()); ((ChoiceGroup)this).SetMaximum(4f); break;
            }

            // Only on the first call after construction is the model just set scaled by 0.5;
            // clearing FirstRun keeps later tasks at their own scale.
            if (FirstRun) { FirstRun = false; ((Stopwatch<TweenSettings>)this).Model().Scale(0.5f); }
        }

        /// <summary>
        /// Builds a prompt with two totals from Next(12, 20), each shown either as two addends or
        /// as a subtraction, depending on the mode drawn from modes.
        /// </summary>
        TweenSettings CreatePairTask()
        {
            var type = modes.Next();
            var text = CreateTask(6f);

            // The generator's text is tested against history, and RetryWhile receives that test
            // together with the count 20.
            RandomUtil.RetryWhile(() =>
            {
                int firstTotal, secondTotal;

                // Duration 0 means the TOTAL choice was picked, so both parts share one total;
                // otherwise the do-while redraws the second total until it differs from the first.
                if (text.Duration() == 0)
                {
                    firstTotal = secondTotal = RandomUtil.GetRandom().Next(12, 20);
                }
                else
                {
                    firstTotal = RandomUtil.GetRandom().Next(12, 20);
                    do { secondTotal = RandomUtil.GetRandom().Next(12, 20); } while (firstTotal == secondTotal);
                }

                // Easy splits each total into two addends: total 15 with addend 6 gives the pair 6
                // and 9.
                if (type == Difficulty.Easy)
                {
                    var firstAddend = RandomUtil.GetRandom().Next(1, firstTotal);
                    var firstComplement = firstTotal - firstAddend;
                    var secondAddend = RandomUtil.GetRandom().Next(1, secondTotal);
                    var secondComplement = secondTotal - secondAddend;
                    text.Content(string.Format(StringTable.ZB(), firstAddend, firstComplement, secondAddend, secondComplement));
                }
                else
                {
                    // Hard turns each total into a subtraction: total 14 with complement 3 gives
                    // 17 and 3, whose difference is the total again.
                    var firstComplement = RandomUtil.GetRandom().Next(1, 10);
                    var firstAddend = firstTotal + firstComplement;
                    var secondComplement = RandomUtil.GetRandom().Next(1, 10);
                    var secondAddend = secondTotal + secondComplement;
                    text.Content(string.Format(StringTable.Zb(), firstAddend, firstComplement, secondAddend, secondComplement));
                }

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            return text;
        }

        /// <summary>
        /// Same scheme as the pair task, but with a single number split or extended, followed by a
        /// second number drawn from Next(2, 20) and shown as drawn.
        /// </summary>
        TweenSettings CreateLargeTask()
        {
            var type = modes.Next();
            var text = CreateTask(7f);

            RandomUtil.RetryWhile(() =>
            {
                int first, second;

                if (text.Duration() == 0)
                {
                    first = second = RandomUtil.GetRandom().Next(2, 20);
                }
                else
                {
                    first = RandomUtil.GetRandom().Next(2, 20);
                    do { second = RandomUtil.GetRandom().Next(2, 20); } while (first == second);
                }

                // Easy splits first into part and rest: first 8 with part 3 leaves rest 5, so part
                // + rest gives first.
                if (type == Difficulty.Easy)
                {
                    var part = RandomUtil.GetRandom().Next(1, first);
                    var rest = first - part;
                    text.Content(string.Format(StringTable.MN(), part, rest, second));
                }
                else
                {
                    // Math.Min sets the upper bound to 2 when first is 2 and to 3 otherwise; with
                    // first 8 and rest 2, part is 10, so part minus rest gives first back.
                    var rest = RandomUtil.GetRandom().Next(1, Math.Min(first, 3));
                    var part = rest + first;
                    text.Content(string.Format(StringTable.Mn(), part, rest, second));
                }

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            return text;
        }

        /// <summary>
        /// Same steps as CreateLargeTask, but numbers come from Next(2, 10) and the task scale is
        /// 10.
        /// </summary>
        TweenSettings CreateSmallTask()
        {
            var type = modes.Next();
            var text = CreateTask(10f);

            RandomUtil.RetryWhile(() =>
            {
                int first, second;

                if (text.Duration() == 0)
                {
                    first = second = RandomUtil.GetRandom().Next(2, 10);
                }
                else
                {
                    first = RandomUtil.GetRandom().Next(2, 10);
                    do { second = RandomUtil.GetRandom().Next(2, 10); } while (first == second);
                }

                if (type == Difficulty.Easy)
                {
                    var part = RandomUtil.GetRandom().Next(1, first);
                    var rest = first - part;
                    text.Content(string.Format(StringTable.MN(), part, rest, second));
                }
                else
                {
                    var rest = RandomUtil.GetRandom().Next(1, Math.Min(first, 3));
                    var part = rest + first;
                    text.Content(string.Format(StringTable.Mn(), part, rest, second));
                }

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            return text;
        }

        /// <summary>
        /// Creates the shared task settings: the given scale, an ease from Deck, a delay from Pool
        /// and the picked choice value that the generators test for equal or distinct numbers.
        /// </summary>
        TweenSettings CreateTask(float scale)
        {
            var text = new TweenSettings();
            text.Scale(scale);
            text.Ease(Deck.Next());
            text.Delay(Pool.Pick());
            text.Duration(choiceValues[selector.Pick()]);

            return text;
        }

        enum Difficulty { Easy, Hard }
    }

    /// <summary>
    /// Timed sheet whose prompts are a total, its difference from a first number, and a second
    /// number; the question's parent layout decides whether first and second are equal.
    /// </summary>
    class SingleOperationSheet : TimedExerciseBase
    {
        const Layout TYPE = Layout.Wide;
        readonly BoundedList<string> history;

        public SingleOperationSheet()
        {
            Category = StringTable.wt();
            Title4 = StringTable.wV();
            Pacer = new AdaptiveLevel(2, 1);

            history = new BoundedList<string>(10);

            Hint = StringTable.gC();
            Explanation = StringTable.gc();
        }

        public override void SetValue(int t)
        {
            ((Question)this).Model(TimedExerciseBase.Model(Pacer.GetLevel()));
            var text = new Placement();
            text.Position = ((Question)this).Parent();

            RandomUtil.RetryWhile(() =>
            {
                int first, second;

                // When the parent layout is Wide the two numbers are equal; otherwise the second
                // is redrawn until it differs from the first.
                if (text.Position == TYPE)
                {
                    first = second = RandomUtil.GetRandom().Next(5, 15);
                }
                else
                {
                    first = RandomUtil.GetRandom().Next(5, 15);
                    do { second = RandomUtil.GetRandom().Next(5, 15); } while (first == second);
                }

                // Math.Max keeps total at least 10 and at least first, so difference is never
                // negative: first 12 with total 17 gives 5, and first 7 still draws a total from
                // 10 upward.
                var total = RandomUtil.GetRandom().Next(Math.Max(10, first), 20);
                var difference = total - first;
                text.Content(string.Format(StringTable.ZC(), total, difference, second));

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            // Only the finally used text is recorded, so the ten-entry history holds the prompts
            // that later draws are tested against.
            history.Add(((ContentItem)text).Content());
            SetModel(text);
        }
    }

    /// <summary>
    /// Multiple-choice sheet built on the terms n1, n1 and n2, asking for their sum, the three
    /// terms themselves, or a pair of them.
    /// </summary>
    class MultiTermSheet : CoreGridSelector, ICounter
    {
        public MultiTermSheet()
        {
            category = StringTable.wS();
            leafName = StringTable.wv();
            range = new AdaptiveLevel(maximum, minimum);
        }

        public override void SetValue(int t)
        {
            // 0 asks for a pair, 1 for the three terms, and any other value for the sum.
            switch (t)
            {
                case 0: SetModel(CreatePairTask()); break;
                case 1: SetModel(CreateTermsTask()); break;
                default: SetModel(CreateSumTask()); break;
            }
        }

        /// <summary>
        /// Asks for n1 + n1 + n2, with n2 drawn below both 4 and n1: n1 5 and n2 3 give sum 13.
        /// </summary>
        QuizContent CreateSumTask()
        {
            var n1 = RandomUtil.GetRandom().Next(2, 10);
            var n2 = RandomUtil.GetRandom().Next(1, Math.Min(4, n1));
            var sum = n1 + n1 + n2;

            var text = new QuizContent();
            ((ContentItem)text).Content(string.Format(StringTable.gM(), n1, n1, n2));

            // count is the number of answers including the correct one, so the loop adds count - 1
            // distractors.
            int count = RandomUtil.GetRandom().Next(4, 6);

            text.Content().Add(CreateAnswer(true, sum));
            var results = new List<int> { sum };

            for (int x = count - 1; x > 0; x--)
            {
                int result;

                do
                {
                    // Each distractor lies a few units above or below sum; results already holds
                    // sum, so repeats and the correct value are rejected.
                    result = sum + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                }
                while (results.Contains(result));

                results.Add(result);
                text.Content().Add(CreateAnswer(false, result));
            }

            RandomUtil.Shuffle(text.Content());

            return text;
        }

        /// <summary>
        /// The prompt shows n1 + n2 and n1; the right answer is the triple n1, n1, n2, while
        /// distractors are triples times, times, correct with other totals.
        /// </summary>
        QuizContent CreateTermsTask()
        {
            var n1 = RandomUtil.GetRandom().Next(2, 10);
            var n2 = RandomUtil.GetRandom().Next(1, Math.Min(4, n1));
            var sum1 = n1 + n2;
            var sum2 = n1 + n1 + n2;

            var text = new QuizContent();
            ((ContentItem)text).Content(string.Format(StringTable.wW(), sum1, n1));

            int count = RandomUtil.GetRandom().Next(4, 6);

            text.Content().Add(CreateAnswer(true, new[] { n1, n1, n2 }));
            // results starts with sum2, the total of the correct triple, so no distractor triple
            // adds up to that same total.
            var results = new List<int> { sum2 };

            for (int x = count - 1; x > 0; x--)
            {
                int result, times, correct;

                // Draws are rejected when their total is already used or when either term would be
                // zero or negative.
                do
                {
                    result = sum2 + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                    // correct takes the parity of result (1 or 3 when odd, 2 or 4 when even), so
                    // result - correct is even and times + times + correct equals result exactly:
                    // result 13 with correct 3 gives times 5 and the triple 5, 5, 3.
                    correct = RandomUtil.NextBool() ? 2 - result % 2 : 4 - result % 2;
                    times = (result - correct) / 2;
                }
                while (results.Contains(result) || times <= 0 || correct <= 0);

                results.Add(result);
                text.Content().Add(CreateAnswer(false, times, times, correct));
            }

            RandomUtil.Shuffle(text.Content());

            return text;
        }

        /// <summary>
        /// The correct pair n1 and n1 + n2 adds up to sum2; each distractor pair times and times +
        /// correct adds up to its own result, which differs from sum2 and from every other
        /// distractor.
        /// </summary>
        QuizContent CreatePairTask()
        {
            var n1 = RandomUtil.GetRandom().Next(2, 10);
            var n2 = RandomUtil.GetRandom().Next(1, Math.Min(4, n1));
            var sum1 = n1 + n2;
            var sum2 = n1 + n1 + n2;

            var text = new QuizContent();
            ((ContentItem)text).Content(string.Format(StringTable.ww(), n1, n1, n2));

            int count = RandomUtil.GetRandom().Next(4, 6);

            text.Content().Add(CreateAnswer(true, n1, sum1));
            var results = new List<int> { sum2 };

            for (int x = count - 1; x > 0; x--)
            {
                int result, times, correct;

                do
                {
                    result = sum2 + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 4);
                    correct = RandomUtil.NextBool() ? 2 - result % 2 : 4 - result % 2;
                    times = (result - correct) / 2;
                }
                while (results.Contains(result) || times <= 0 || correct <= 0);

                results.Add(result);
                text.Content().Add(CreateAnswer(false, times, times + correct));
            }

            RandomUtil.Shuffle(text.Content());

            return text;
        }

        /// <summary>
        /// Joins the numbers with the StringTable.HP separator into one answer label and marks it
        /// right or wrong.
        /// </summary>
        Answer CreateAnswer(bool right, params int[] args)
            => new Answer
            (
                string.Join(StringTable.HP(), args.Select(n => n.ToString()).ToArray()),
                right
            );
    }

    /// <summary>
    /// Multiple-choice quiz with five distinct target totals as choices; each prompt shows three
    /// shuffled numbers, two that make 10 and the rest of the picked target.
    /// </summary>
    class ComplementQuiz : CoreBasketSelector
    {
        int[] targets;
        BoundedList<NumberTriple> history;
        WeightedSelector selector;

        public ComplementQuiz()
        {
            category = StringTable.wS();
            leafName = StringTable.wX();

            SetCorrectIndex(7);
            targets = new int[5];

            // Draws five distinct targets from Next(12, 21); Array.IndexOf searches only entries 0
            // to i - 1, and on a repeat i steps back so the slot is redrawn. Choices are added
            // only for accepted targets, so choice index and target index match.
            for (int i = 0;i < targets.Length;i++)
            {
                targets[i] = RandomUtil.GetRandom().Next(12, 21);
                if (Array.IndexOf(targets, targets[i], 0, i) != -1) i--;
                else this.Choices().Add(new Core.Choice(targets[i].ToString()));
            }

            selector = new WeightedSelector(targets.Length);
            history = new BoundedList<NumberTriple>(Count());
        }

        public override void SetValue(int t)
        {
            var text = new ChoiceAnswer();
            // The answer's index is the picked target, so Index() below reads that index back.
            text.Index(selector.Pick());

            var triple = new NumberTriple();
            var target = targets[text.Index()];
            // x counts draws: the do-while stops on a triple not in history or after its 31st
            // draw, and the last triple is used even if it repeats.
            int x = 0;

            do
            {
                // Left and Right always make 10 and Total is the rest of the target: target 16
                // with Left 3 gives 3, 7 and 6.
                triple.Left = RandomUtil.GetRandom().Next(1, 10);
                triple.Right = 10 - triple.Left;
                triple.Total = target - 10;
            }
            while (++x <= 30 && history.Contains(triple));

            // History keeps the triple in its fixed roles; only the copy that is displayed is
            // shuffled.
            history.Add(triple);
            triple = triple.Shuffle();
            text.Content(string.Format(StringTable.lV(), triple.Left, triple.Right, triple.Total));

            SetModel(text);
        }

        /// <summary>
        /// Triple of numbers whose Equals and GetHashCode compare all three fields, so two triples
        /// with the same numbers in the same roles count as equal.
        /// </summary>
        struct NumberTriple
        {
            public int Left, Right, Total;

            public override bool Equals(object o)
            {
                NumberTriple other = (NumberTriple)o;
                return Left == other.Left && Right == other.Right && Total == other.Total;
            }

            public NumberTriple Shuffle()
            {
                var array = new[] { Left, Right, Total };
                RandomUtil.Shuffle(array);

                return new NumberTriple { Left = array[0], Right = array[1], Total = array[2] };
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Combines the fields with the 17 and 31 multiply-add pattern inside
                    // unchecked, so overflow wraps instead of throwing.
                    int hash = 17;
                    hash = hash * 31 + Left;
                    hash = hash * 31 + Right;
                    hash = hash * 31 + Total;
                    return hash;
                }
            }
        }
    }

    /// <summary>
    /// Sheet of addition and subtraction equations in which a placeholder letter stands for one of
    /// three fixed values that serve as the choices.
    /// </summary>
    class LetterEquationSheet : ExerciseBase
    {
        enum Placement { LetterFirst, LetterMiddle, LetterLast }

        WeightedSelector selector;
        BoundedList<string> history;
        readonly int[] values;
        ShuffledCycle<Placement> placements;
        WeightedSelector letterSelector;

        public LetterEquationSheet()
        {
            Category = StringTable.wx();
            Title2 = StringTable.wY();

            values = new int[3];
            // Draws three distinct values from Next(2, 10); a repeat steps i back. The zero-filled
            // slots never clash with a draw because draws start at 2. Each accepted value becomes
            // a choice carrying its index.
            for (int i = 0; i < values.Length; i++)
            {
                var temp = RandomUtil.GetRandom().Next(2, 10);

                if (values.Contains(temp)) { i--; continue; }
                else
                {
                    values[i] = temp;
                    ((ChoiceGroup)this).Choices().Add(new Core2.Choice(values[i].ToString(), i));
                }
            }

            letterSelector = new WeightedSelector(RandomUtil.Placeholders.Length);
            Pacer = new AdaptiveLevel(2, 1);
            history = new BoundedList<string>(10);
            selector = new WeightedSelector(((ChoiceGroup)this).Choices().Count);
            FirstRun = true;
            placements = new ShuffledCycle<Placement>(new Placement[0]);
        }

        public override void SetValue(int t)
        {
            SetMaximum(ExerciseBase.Model(Pacer.GetLevel()));
            var type = placements.Next();
            var text = new TweenSettings();
            // Duration holds the picked index into values, read back below to fetch left.
            text.Duration(selector.Pick());
            text.Ease(Deck.Next());
            text.Delay(Pool.Pick());
            text.Scale(ComputeWeight(Pacer.GetLevel()));

            var left = values[text.Duration()];
            var letter = RandomUtil.Placeholders[letterSelector.Pick()];

            // The letter stands for left; sum's lower bound left + 1 keeps right at least 1: left
            // 4 with sum 9 gives letter, 5, 9.
            if (type == Placement.LetterFirst)
            {
                var sum = RandomUtil.GetRandom().Next(left + 1, 11);
                var right = sum - left;
                text.Content(string.Format(StringTable.MN(), letter, right, sum));
            }
            else if (type == Placement.LetterMiddle)
            {
                // Same numbers as above, but the letter takes the second slot and right comes
                // first.
                var sum = RandomUtil.GetRandom().Next(left + 1, 11);
                var right = sum - left;
                text.Content(string.Format(StringTable.MN(), right, letter, sum));
            }
            else
            {
                // Next(1, left) is valid because left is at least 2; left 7 with right 3 gives 4,
                // formatted as 3, 4, letter, so the letter again stands for left.
                var right = RandomUtil.GetRandom().Next(1, left);
                var sum = left - right;
                text.Content(string.Format(StringTable.MN(), right, sum, letter));
            }

            SetModel(text);
        }
    }

    /// <summary>
    /// Multiple-choice sheet in which the letter hides one addend of a sum; the arrangement decides
    /// which addend is hidden, and that hidden number is the correct answer.
    /// </summary>
    class DecompositionSheet : CoreBalloonSelector, ICounter
    {
        enum Arrangement { Standard, Reversed }

        BoundedList<string> history;
        ShuffledCycle<Arrangement> arrangements;
        WeightedSelector letterSelector;

        public DecompositionSheet()
        {
            category = StringTable.wx();
            leafName = StringTable.wy();
            range = new AdaptiveLevel(maximum, minimum);

            history = new BoundedList<string>(7);
            arrangements = new ShuffledCycle<Arrangement>(new Arrangement[0]);
            letterSelector = new WeightedSelector(RandomUtil.Placeholders.Length);
        }

        public override void SetValue(int t)
        {
            switch (t)
            {
                // 0 uses sums below 10, 1 and any other value use sums crossing ten, and 2 uses
                // teen sums.
                case 0: SetModel(CreateSmallSumTask()); break;
                case 1: SetModel(CreateTenBridgeTask()); break;
                case 2: SetModel(CreateTeenTask()); break;
                default: SetModel(CreateTenBridgeTask()); break;
            }
        }

        QuizContent CreateSmallSumTask()
        {
            var type = arrangements.Next();
            var text = new QuizContent();
            // left, right and combine are captured by the generator and reassigned on each run
            // together with the text, so combine stays matched to the last generated prompt.
            var left = 0;
            var right = 0;
            var combine = type == Arrangement.Standard ? left : right;
            var letter = RandomUtil.Placeholders[letterSelector.Pick()];

            RandomUtil.RetryWhile(() =>
            {
                // sum from 2 to 9 is split into left of at least 1 and right = sum - left.
                var sum = RandomUtil.GetRandom().Next(2, 10);

                left = RandomUtil.GetRandom().Next(1, sum);
                right = sum - left;
                // Standard hides left behind the letter and Reversed hides right; combine is the
                // hidden number.
                combine = type == Arrangement.Standard ? left : right;
                ((ContentItem)text).Content(type == Arrangement.Standard ? string.Format(StringTable.ZA(), letter, right, sum) : string.Format(StringTable.ZA(), left, letter, sum));

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            history.Add(((ContentItem)text).Content());

            var count = RandomUtil.GetRandom().Next(3, 5);
            FillAnswers(count, combine, 1, 10, text.Content());

            return text;
        }

        QuizContent CreateTenBridgeTask()
        {
            var type = arrangements.Next();
            var text = new QuizContent();
            var left = 0;
            var right = 0;
            var combine = type == Arrangement.Standard ? left : right;
            var letter = RandomUtil.Placeholders[letterSelector.Pick()];

            RandomUtil.RetryWhile(() =>
            {
                left = RandomUtil.GetRandom().Next(1, 10);
                // right starts at 10 - left, so left + right is at least 10: left 4 gives right
                // from 6 upward and sums from 10.
                right = RandomUtil.GetRandom().Next(10 - left, 10);
                var sum = left + right;
                combine = type == Arrangement.Standard ? left : right;
                ((ContentItem)text).Content(type == Arrangement.Standard ? string.Format(StringTable.ZA(), letter, right, sum) : string.Format(StringTable.ZA(), left, letter, sum));

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            history.Add(((ContentItem)text).Content());

            var count = RandomUtil.GetRandom().Next(4, 6);
            FillAnswers(count, combine, 1, 10, text.Content());

            return text;
        }

        QuizContent CreateTeenTask()
        {
            var type = arrangements.Next();
            var text = new QuizContent();
            var left = 0;
            var right = 0;
            var combine = type == Arrangement.Standard ? left : right;
            var letter = RandomUtil.Placeholders[letterSelector.Pick()];

            RandomUtil.RetryWhile(() =>
            {
                var sum = RandomUtil.GetRandom().Next(11, 20);
                // left is at least 10 and below sum, so right is at least 1: sum 15 with left 12
                // gives right 3. The answer bound of 20 covers hidden left values above 10.
                left = RandomUtil.GetRandom().Next(10, sum);
                right = sum - left;
                combine = type == Arrangement.Standard ? left : right;
                ((ContentItem)text).Content(type == Arrangement.Standard ? string.Format(StringTable.ZA(), letter, right, sum) : string.Format(StringTable.ZA(), left, letter, sum));

                return ((ContentItem)text).Content();
            },
            str => history.Contains(str), 20);

            history.Add(((ContentItem)text).Content());

            var count = RandomUtil.GetRandom().Next(4, 6);
            FillAnswers(count, combine, 1, 20, text.Content());

            return text;
        }

        /// <summary>
        /// nums[0] holds the correct value; the loop fills slots 1 to amount - 1 with values a few
        /// units from combine that lie within min and bound and are not yet in nums. Answers are
        /// added in that order with only the first marked right, then the list is shuffled.
        /// </summary>
        void FillAnswers(int amount, int combine, int min, int bound, IList<Answer> list)
        {
            var nums = new int[amount];
            nums[0] = combine;

            for (int x = amount - 1, y = 1; x > 0; --x, ++y)
            {
                int result;

                do
                {
                    result = combine + RandomUtil.NextSign() * RandomUtil.GetRandom().Next(1, 5);
                }
                while (result < min || result > bound || nums.Contains(result));

                nums[y] = result;
            }

            for (int x = 0; x < nums.Length; x++)
            {
                list.Add(new Answer(nums[x].ToString(), x == 0));
            }

            RandomUtil.Shuffle(list);
        }
    }
}
